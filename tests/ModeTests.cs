/*
 * Checks the in-game buttons of all three modes, then free mode's and endless mode's own rules.
 * The mode loops reach the manager through GameTest's dynamic Manager, so the same calls bind at
 * run time to three different manager types. A method one of them lacks fails only when that call
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests : GameTest
{
	[Fact]
	public void Job21_InGameMenus_PauseResumeControlsTargetsAndSceneButtons()
	{
		foreach (string mode in new[] { "TimeMode", "FreeMode", "EndlessMode" })
		{
			Load(mode);
			dynamic game = Manager;
			game.PauseGame();
			Assert.True(game.PauseScreen.activeSelf);
			Assert.Equal(0, Time.timeScale);
			game.ResumeGame();
			Assert.False(game.PauseScreen.activeSelf);
			Assert.Equal(1, Time.timeScale);

			RCCCarControllerV2 controller = Player.GetComponent<RCCCarControllerV2>();
			Image button = game.ControlBtn.GetComponent<Image>();
			// changeControl cycles three states. The sprite names are the names Scenes.Art gave.
			// Two flags on the car controller follow: wheel on only with "Tilt", accelerometer on
			// only with "Rightleft", and both off back at "Steering".
			foreach ((string sprite, bool wheel, bool tilt) in new[] { ("Tilt", true, false), ("Rightleft", false, true), ("Steering", false, false) })
			{
				game.changeControl();
				Assert.Equal(sprite, button.sprite.name);
				Assert.Equal(wheel, controller.steeringWheelControl);
				Assert.Equal(tilt, controller.useAccelerometerForSteer);
			}

			// The target panel stops time (timeScale 0) until TargetYes closes it.
			game.TargetPanelON();
			Assert.True(game.TargetPanel.activeSelf);
			Assert.Equal(0, Time.timeScale);
			game.TargetYes();
			Assert.False(game.TargetPanel.activeSelf);
			Assert.Equal(1, Time.timeScale);

			GameObject before = GameObject.Find("GameManager");
			// Restart reloads the same mode, so a new GameManager object must replace the old one.
			// Next then goes to LevelSelection in every mode.
			game.RestartGame();
			Assert.Equal(mode, Scene);
			Assert.NotSame(before, GameObject.Find("GameManager"));
			Manager.Next();
			Assert.Equal("LevelSelection", Scene);
			Load(mode);
			Manager.Home();
			Assert.Equal("MainMenu", Scene);
		}

		// FreeModeScript has its own pause, restart and home. Its pause also pauses the
		// AudioListener.
		Load("FreeMode");
		FreeModeScript free = Get<FreeModeScript>("GameManager");
		free.PauseGame();
		Assert.True(free.PauseScreen.activeSelf);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, Time.timeScale);
		free.ResumeGame();
		Assert.False(free.PauseScreen.activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
		free.RestartGame();
		Assert.Equal("FreeMode", Scene);
		free.Home();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Job22_FreeMode_NoPetrolCoinsMagnetsOrFuelLoss()
	{
		// audioMute is set before loading, so the camera must start muted. Over six seconds no
		// Item or Magnet may appear, and the fuel bar stays full at 1.
		StaticVariables.audioMute = true;
		Load("FreeMode");
		Assert.True(StaticVariables.FreeMode);
		Assert.True(Get<AudioSource>("RccCamera").mute);
		Assert.Contains(Get<GameManagerFreeMode>("GameManager").LevelPositions, p => p.transform.position.Equals(Player.transform.position));
		Assert.All(GameObject.FindGameObjectsWithTag("petrol"), p => Assert.True(p.transform.position.z > 100));
		Scenes.Run(6);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Magnet"));
		Assert.Equal(1, Get<Image>("FuelBar").fillAmount);

		// Levels 11 to 20 take their targets from the manager's fields; the panel and the check change nothing else.
		GameManagerFreeMode game = Get<GameManagerFreeMode>("GameManager");
		// Level 11 gets its targets from levelDistance 10000 and LevelPoints 600, which Scenes
		// wires. The preset targetTime of 50 must survive both calls. Reaching exactly 10000 m and
		// 600 points is enough to complete.
		StaticVariables.levelId = 11;
		StaticVariables.targetTime = 50;
		game.TargetPanelON();
		Assert.Equal("Cover 10000 Meters distance and Score 600 in given Time", game.TargetText.text);
		Assert.Equal(50, StaticVariables.targetTime);
		StaticVariables.distance = 10000;
		StaticVariables.Score = 600;
		game.LevelCompleteConditions();
		Assert.True(StaticVariables.isLevelCompleted);
		Assert.Equal(50, StaticVariables.targetTime);
	}

	[Fact]
	public void Job23_EndlessMode_FuelOutFailsACrashOffersTheRewardAndLevelsInitialize()
	{
		// After the car is moved 50 m, a fuel bar at 0.02 must run out and fail within 2.2 s. The
		// stored coins are 50 × 2 = 100.
		Load("EndlessMode");
		GameManager game = Get<GameManager>("GameManager");
		Assert.All(GameObject.FindGameObjectsWithTag("petrol"), p => Assert.True(p.transform.position.z > 100));
		Player.transform.Translate(0, 0, 50);
		Get<Image>("FuelBar").fillAmount = 0.02f;
		Scenes.Run(2.2f);
		Assert.True(game.FailScreen.activeSelf);
		Assert.Equal(50 * 2, PlayerPrefs.GetFloat("Coins"));

		Load("EndlessMode");
		game = Get<GameManager>("GameManager");
		// A crash offers the reward ad: the screen shows, time stops and the car's collider is
		// turned off.
		Player.GetComponent<CarCollisionManagerTimeMode>().CarCollisionFail();
		Assert.True(game.RewardAdScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Player.GetComponent<BoxCollider>().enabled);

		// Level 4 activates Levels[3] (index levelId − 1) and sets 2 crashes, 8 pass-throughs and
		// a 120 s target.
		StaticVariables.levelId = 4;
		game.LevelIntialize();
		Assert.True(game.Levels[3].activeSelf);
		Assert.Equal(2, StaticVariables.NoOfCrashes);
		Assert.Equal(8, StaticVariables.PassThroughCount);
		Assert.Equal(120, StaticVariables.targetTime);
		StaticVariables.levelId = 6;
		game.LevelIntialize();
		Assert.True(game.Levels[5].activeSelf);

		// One frame after the completed flag, the success screen shows the stored coins rounded.
		StaticVariables.isLevelCompleted = true;
		Host.Frame(0.1f);
		Assert.True(game.SuccessScreen.activeSelf);
		Assert.Equal(Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString(), game.CoinTextComplete.text);
	}
}
