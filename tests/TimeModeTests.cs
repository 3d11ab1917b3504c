/*
 * Exercises the time-mode game manager through whole scene loads: each test loads the TimeMode
 * scene, drives the player or the shared static state, steps frames, and checks the manager's
 * screens, the HUD texts, the static counters and the saved PlayerPrefs. Level choice and prefs
 * live in StaticVariables and PlayerPrefs, so tests set them before Load, and several tests reload
 * the scene partway through to check a second level or case.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class TimeModeTests : GameTest
{
	/// <summary>
	/// Looked up again on every access, so after a reload it reaches the new scene's manager rather
	/// than one captured earlier.
	/// </summary>
	GameManagerTimeMode Game => Get<GameManagerTimeMode>("GameManager");

	[Fact]
	public void Job10_TimeModeStart_SetsTheLevelTypesItsTargetAndPlacesTheCar()
	{
		Load("TimeMode", 0.05f);
		GameManagerTimeMode game = Game;
		Assert.Equal(120, StaticVariables.TotalTime);
		Assert.Equal(2000, game.levelDistance);
		Assert.True(game.Levels[0].activeSelf);
		// After the first 0.05 s step only the opening letters are shown. The full sentence is
		// there by 1.9 s later, and the OK button appears one frame after that.
		Assert.Equal("Co", TextOf("instruction_text"));
		Scenes.Run(1.9f, 0.05f);
		Assert.Equal("Cover 2000 Meters distance in given Time", TextOf("instruction_text"));
		Assert.False(game.ok_btn.activeSelf);
		Host.Frame(0.05f);
		Assert.True(game.ok_btn.activeSelf);
		// The car must sit exactly on one of the level's start positions, and the skybox must be
		// one of the manager's set.
		Assert.Contains(game.LevelPositions, p => p.transform.position.Equals(Player.transform.position));
		Assert.Contains(RenderSettings.skybox, game.Skyboxes);

		// Levels 11 to 20 show the targets in the manager's fields; the target panel leaves the timer alone.
		StaticVariables.levelId = 11;
		Load("TimeMode", 0.05f);
		Scenes.Run(4.5f, 0.05f);
		// Matched character for character, double spaces included.
		Assert.Equal("Cover 10000 Meters distance  Score 600 in given Time and Pass from 10 Cars closely ", TextOf("instruction_text"));
		float timeLeft = StaticVariables.targetTime;
		Game.TargetPanelON();
		Assert.Equal(timeLeft, StaticVariables.targetTime);
	}

	[Fact]
	public void LevelTargets_LevelTwoNeedsScoreAndClosePassesBesidesDistance()
	{
		StaticVariables.levelId = 2;
		Load("TimeMode");
		GameManagerTimeMode game = Game;
		Assert.True(game.Levels[1].activeSelf);
		Player.transform.Translate(0, 0, 2300);
		StaticVariables.Score = 50;
		// With distance and score already set, one close pass is not enough. A second close pass
		// completes the level within the next frame.
		StaticVariables.CloserViewCount = 1;
		Scenes.Run(0.3f);
		Assert.False(game.SuccessScreen.activeSelf);
		StaticVariables.CloserViewCount = 2;
		Host.Frame(0.1f);
		Assert.True(game.SuccessScreen.activeSelf);
	}

	[Fact]
	public void Job11_Timer_CountsDownAsMinutesAndSeconds()
	{
		Load("TimeMode", 0.5f);
		Host.Frame(0.5f);
		// Load's 0.5 s step plus this 0.5 s frame take one second off the 120, leaving 119, shown
		// as two-digit minutes and seconds.
		Assert.Equal(119, StaticVariables.targetTime);
		Assert.Equal("01:59", TextOf("TimeText"));
	}

	[Fact]
	public void Job12_DistanceAndCoins_ShowTheDistanceAndCountATouchedCoin()
	{
		Load("TimeMode");
		Scenes.Run(1.1f);
		Player.transform.Translate(0, 0, 50);
		Host.Frame(0.1f);
		foreach (string text in new[] { "distanceText", "distanceTextFail", "distancetextComplete" })
			Assert.Equal("50 m", TextOf(text));
		GameObject coin = GameObject.FindGameObjectsWithTag("Item")[0];
		Move(Player, coin.transform.position.x, coin.transform.position.z - 2.4f);
		Host.Frame(0.1f);
		// One coin is worth 5 points, shown in all three score texts. The touched coin is removed,
		// and a CoinEffect object appears.
		Assert.Equal(5, StaticVariables.Score);
		foreach (string text in new[] { "ScoreText", "ScoreTextFail", "ScoreTextComplete" })
			Assert.Equal("5", TextOf(text));
		Assert.DoesNotContain(coin, GameObject.FindGameObjectsWithTag("Item"));
		Assert.NotNull(GameObject.Find("CoinEffect"));
	}

	[Fact]
	public void Job13_LevelComplete_ShowsSuccessUnlocksTheNextLevelAndPaysCoinsOnce()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 1);
		Load("TimeMode");
		GameManagerTimeMode game = Game;
		Player.transform.Translate(0, 0, 2000);
		Scenes.Run(0.5f);
		Assert.True(game.SuccessScreen.activeSelf);
		// Completion pauses time, disables the first control and hides the sixth, and raises
		// UnlockedLevels from 1 to 2.
		Assert.Equal(0, Time.timeScale);
		Assert.False(game.GameControls[0].GetComponent<Button>().interactable);
		Assert.False(game.GameControls[5].activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		// 0.2 s of the 120 had gone when the manager saw the distance: 10 coins a second saved.
		Assert.Equal(2, PlayerPrefs.GetFloat("Coins"), 3);

		// Level 11: the timer runs and the level completes once its targets are reached.
		StaticVariables.levelId = 11;
		Load("TimeMode");
		Scenes.Run(1);
		// After one second, level 11's timer is expected near 179, so it starts from 180.
		Assert.Equal(179, StaticVariables.targetTime, 1);
		Assert.False(Game.SuccessScreen.activeSelf);
		Player.transform.Translate(0, 0, 10000);
		StaticVariables.Score = 600;
		StaticVariables.CloserViewCount = 10;
		Scenes.Run(0.3f);
		Assert.True(Game.SuccessScreen.activeSelf);

		// Level 11's 14 gates paid 1400 coins; the next level 1 pays only its time again.
		StaticVariables.levelId = 1;
		float coins = PlayerPrefs.GetFloat("Coins");
		Load("TimeMode");
		Player.transform.Translate(0, 0, 2000);
		Scenes.Run(0.5f);
		// A bound of 10 allows about one second's pay at 10 coins a second, so any amount carried
		// over from level 11 would fail it.
		Assert.InRange(PlayerPrefs.GetFloat("Coins") - coins, 0, 10);
	}

	[Fact]
	public void Job14_TimeOut_OffersTheRewardAndNoEndsTheRun()
	{
		Load("TimeMode");
		GameManagerTimeMode game = Game;
		// The almost spent timer runs out within 0.2 s, and the reward offer pauses the game.
		StaticVariables.targetTime = 0.05f;
		Scenes.Run(0.2f);
		Assert.True(game.RewardAdScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Declining closes the offer, and the fail screen shows on the next frame.
		game.RewardedAdNO();
		Host.Frame(0.1f);
		Assert.False(game.RewardAdScreen.activeSelf);
		Assert.True(game.FailScreen.activeSelf);
	}

	[Fact]
	public void Reward_AFinishedAdGivesThirtySeconds_NoAdOrASkippedOneEndsTheRun()
	{
		Load("TimeMode");
		StaticVariables.targetTime = 0;
		Host.Frame(0.1f);
		// An ad is available only after MakeReadyForTest. With no argument, the ad finishes, 30
		// seconds are added, and 29 remain one second later.
		Advertisement.MakeReadyForTest();
		Game.RewardedAdYes();
		Scenes.Run(1);
		Assert.Equal(29, StaticVariables.targetTime, 3);
		Assert.False(Game.FailScreen.activeSelf);
		Assert.True(Game.GameControls[0].GetComponent<Button>().interactable);

		// With no ad made ready, accepting goes straight to the fail screen.
		Load("TimeMode");
		Game.RewardedAdYes();
		Host.Frame(0.1f);
		Assert.True(Game.FailScreen.activeSelf);

		Load("TimeMode");
		// A skipped ad counts the same as no ad.
		Advertisement.MakeReadyForTest(ShowResult.Skipped);
		Game.RewardedAdYes();
		Host.Frame(0.1f);
		Assert.True(Game.FailScreen.activeSelf);
	}

	[Fact]
	public void Job15_GameOver_ShowsFailStopsTimeMutesAndPaysCoinsOnce()
	{
		Load("TimeMode");
		Player.transform.Translate(0, 0, 100);
		StaticVariables.Score = 7;
		Host.Frame(0.1f);
		Game.RewardedAdNO();
		Scenes.Run(0.3f);
		Assert.True(Game.FailScreen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<AudioSource>("RccCamera").mute);
		Assert.Equal("7", TextOf("ScoreTextFail"));
		Assert.Equal("100 m", TextOf("distanceTextFail"));
		// Coins pay 10 per score point and 2 per metre: 7 × 10 + 100 × 2 = 270.
		Assert.Equal(7 * 10 + 100 * 2, PlayerPrefs.GetFloat("Coins"));
	}

	[Fact]
	public void Job16_Fuel_DropsEveryFiveSecondsOfTheTimerAndAPetrolCanRefills()
	{
		Load("TimeMode", 0.5f);
		Image fuel = Get<Image>("FuelBar");
		// Each drop is 0.026 (0.974 to 0.948), and it comes only after five more seconds of the
		// timer.
		Assert.Equal(0.974f, fuel.fillAmount, 4);
		Scenes.Run(4, 0.5f);
		Assert.Equal(0.974f, fuel.fillAmount, 4);
		Scenes.Run(1, 0.5f);
		Assert.Equal(0.948f, fuel.fillAmount, 4);
		GameObject petrol = GameObject.FindGameObjectWithTag("petrol");
		Move(Player, petrol.transform.position.x, petrol.transform.position.z);
		Host.Frame(0.5f);
		// The petrol can lifts the bar to 0.994 and disables its parent object.
		Assert.Equal(0.994f, fuel.fillAmount, 4);
		Assert.False(petrol.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void Fuel_AnEmptyBarEndsTheRun()
	{
		Load("TimeMode", 0.5f);
		Get<Image>("FuelBar").fillAmount = 0.02f;
		Scenes.Run(4.5f, 0.5f);
		Assert.False(Game.FailScreen.activeSelf);
		Scenes.Run(1, 0.5f);
		// Subtracting 0.026 from 0.02 would go below zero, but the bar is expected to rest at
		// exactly 0, and the run then fails.
		Assert.Equal(0, Get<Image>("FuelBar").fillAmount);
		Assert.True(Game.FailScreen.activeSelf);
	}
}
