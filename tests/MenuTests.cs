/*
 * Drives the menu scenes the way a player's taps would: each test calls the scripts' button
 * methods directly. It advances time with Scenes.Run or Host.Frame at 0.1 s a frame. It then
 * checks the active scene's name, StaticVariables, PlayerPrefs and the hidden screens that Scenes
 * wires. Each test starts from the fresh state that GameTest's constructor sets up, so one test's
 * mute, level or PlayerPrefs never reach the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void EveryScene_LoadsThroughLoadLevelAndPlaysItsFirstFrames()
	{
		// Indices 0 to 7 follow the order of Scenes.Register, so the last one loaded is
		// EndlessMode. Each scene plays five frames so its Start and first Updates run.
		for (int i = 0; i < 8; i++)
		{
			Application.LoadLevel(i);
			Assert.Equal(i, Application.loadedLevel);
			Scenes.Run(0.5f);
		}
		Assert.Equal("EndlessMode", Scene);
	}

	[Fact]
	public void Job01_Splash_StartsAdsAndLoadsTheMainMenuAfterTwoSeconds()
	{
		Application.LoadLevel(0);
		// 19 frames of 0.1 s leave the splash in place. The 20th frame, at 2.0 s, switches to the
		// main menu. The ad initialisation logs the game id it is given to standard error, which
		// GameTest keeps in Log.
		Scenes.Run(1.9f);
		Assert.True(StaticVariables.SplashBool);
		Assert.Contains("UNITY_ADS_GAME_ID", Log.ToString());
		Assert.Equal("Splash", Scene);
		Scenes.Run(0.1f);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Job02_MainMenuLoadingScreen_ShowsAfterTheSplashAndHidesAfterFourSeconds()
	{
		// Set as if the player came from the splash. The load frame plus 3.8 s keeps the loading
		// screen up at 3.9 s. It must be hidden by 4.0 s.
		StaticVariables.SplashBool = true;
		Load("MainMenu");
		GameObject loading = Get<MainMenuScript>("MainMenu").LoadingScreen;
		Scenes.Run(3.8f);
		Assert.True(loading.activeSelf);
		Scenes.Run(0.1f);
		Assert.False(loading.activeSelf);
	}

	[Fact]
	public void Job03_Sound_MutesAndUnmutesInTurnAndTheNextSceneFollows()
	{
		Load("MainMenu");
		MainMenuScript menu = Get<MainMenuScript>("MainMenu");
		Image sound = menu.Sound.GetComponent<Image>();
		// Three presses go mute, unmute and mute again. The third leaves the game muted before
		// Play, so the next scene's own AudioSource must start muted.
		menu.SoundBtn();
		Assert.True(Get<AudioSource>("MainMenu").mute);
		Assert.Equal(menu.SoundOff, sound.sprite);
		menu.SoundBtn();
		Assert.False(Get<AudioSource>("MainMenu").mute);
		Assert.Equal(menu.SoundOn, sound.sprite);
		menu.SoundBtn();
		menu.Play();
		Host.Frame(0.1f);
		Assert.True(Get<AudioSource>("EnvironmentSelection").mute);
		foreach (string mode in new[] { "TimeMode", "FreeMode", "EndlessMode" })
		{
			Load(mode);
			dynamic game = Manager;
			Assert.True(Get<AudioSource>("RccCamera").mute);
			// In each mode the camera starts muted. The first press unmutes it, and the second
			// mutes it and sets audioMute. Pause and Resume must then keep the mute.
			game.SoundBtn();
			Assert.False(Get<AudioSource>("RccCamera").mute);
			Assert.False(AudioListener.pause);
			Assert.Equal(game.SoundOn, game.Sound.GetComponent<Image>().sprite);
			game.SoundBtn();
			Assert.True(StaticVariables.audioMute);
			Assert.Equal(game.SoundOff, game.Sound.GetComponent<Image>().sprite);
			game.PauseGame();
			game.ResumeGame();
			Assert.True(Get<AudioSource>("RccCamera").mute);
		}
	}

	[Fact]
	public void Job04_ExitDialog_ShowsHidesAndQuits()
	{
		Load("MainMenu");
		MainMenuScript menu = Get<MainMenuScript>("MainMenu");
		menu.ExitBtn();
		Assert.True(menu.ExitDialog.activeSelf);
		menu.NoBtn();
		Assert.False(menu.ExitDialog.activeSelf);
		menu.YesBtn();
		// Host.QuitRequested records the quit request that YesBtn makes.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void Job05_Links_OpenTheirAddresses()
	{
		Load("MainMenu");
		MainMenuScript menu = Get<MainMenuScript>("MainMenu");
		menu.MoreApps();
		menu.RateUS();
		menu.PakHillTruck();
		foreach (string mode in new[] { "TimeMode", "FreeMode", "EndlessMode" })
		{
			Load(mode);
			Manager.RateUS();
		}
		// Each expected log line ends in a newline, so an address can't pass by being only the
		// start of a longer one.
		foreach (string address in new[] { "developer?id=Example+Studio", "details?id=com.example.trafficracer3d", "details?id=com.example.hilltrucksim&hl=en",
			"details?id=com.galvolix.driving.driver.parking.superdrparking.sim3d", "details?id=com.example.game", "details?id=com.example.parkingsim3d" })
			Assert.Contains("OpenURL https://play.google.com/store/apps/" + address + "\n", Log.ToString());
	}

	[Fact]
	public void Job06_Play_LoadsEnvironmentSelection()
	{
		Load("MainMenu");
		Get<MainMenuScript>("MainMenu").Play();
		Assert.Equal("EnvironmentSelection", Scene);
	}

	[Fact]
	public void Job07_EnvironmentSelection_SetsTheEnvironmentThatTheGameScenesShow()
	{
		Load("EnvironmentSelection");
		// Mountain sets 1, Forest 3 and Desert 2. Each button also moves on to ModeSelection, so
		// BackBtn returns before the next choice.
		Get<EnvironmentSelection>("EnvironmentSelection").MountainButton();
		Assert.Equal(1, StaticVariables.EnvSelection);
		Assert.Equal("ModeSelection", Scene);
		Get<ModeSelection>("ModeSelection").BackBtn();
		Get<EnvironmentSelection>("EnvironmentSelection").ForestButton();
		Assert.Equal(3, StaticVariables.EnvSelection);
		Load("FreeMode");
		GameManagerFreeMode free = Get<GameManagerFreeMode>("GameManager");
		// With Forest, every road material must be FreeModeScript.EnvMaterials[2], every terrain
		// material EnvMaterial[1], and both trees must stay.
		Assert.All(Get<Renderer>("Road").materials, m => Assert.Equal(Get<FreeModeScript>("GameManager").EnvMaterials[2], m));
		Assert.All(Get<Renderer>("Environment").materials, m => Assert.Equal(free.EnvMaterial[1], m));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("tree").Length);

		Load("EnvironmentSelection");
		Get<EnvironmentSelection>("EnvironmentSelection").DesertButton();
		Assert.Equal(2, StaticVariables.EnvSelection);
		Load("TimeMode");
		// With Desert, the trees are gone and the terrain uses EnvMaterial[0].
		Assert.Empty(GameObject.FindGameObjectsWithTag("tree"));
		Assert.All(Get<Renderer>("Environment").materials, m => Assert.Equal(Get<GameManagerTimeMode>("GameManager").EnvMaterial[0], m));
		// Walks Home, Play and Back with no Load in between, so each button must switch scenes on
		// its own.
		Get<GameManagerTimeMode>("GameManager").Home();
		Get<MainMenuScript>("MainMenu").Play();
		Get<EnvironmentSelection>("EnvironmentSelection").BackBtn();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Job08_ModeSelection_LoadsTheChosenMode()
	{
		Load("ModeSelection");
		// TimeMode goes straight to level choice. Free and Endless first show loadingIMG and
		// switch only at 4.0 s: 3.9 s still shows ModeSelection.
		Get<ModeSelection>("ModeSelection").TimeModeButton();
		Assert.Equal("LevelSelection", Scene);
		foreach (string mode in new[] { "FreeMode", "EndlessMode" })
		{
			Load("ModeSelection");
			ModeSelection selection = Get<ModeSelection>("ModeSelection");
			if (mode == "FreeMode")
				selection.FreeModeButton();
			else
				selection.EndlessModeButton();
			Assert.True(selection.loadingIMG.activeSelf);
			Scenes.Run(3.9f);
			Assert.Equal("ModeSelection", Scene);
			Scenes.Run(0.1f);
			Assert.Equal(mode, Scene);
		}
		Load("ModeSelection");
		Get<ModeSelection>("ModeSelection").BackBtn();
		Assert.Equal("EnvironmentSelection", Scene);
	}

	[Fact]
	public void Job09_LevelSelection_UnlocksTheFirstLevelAndLoadsAnUnlockedOne()
	{
		// PlayerPrefs start empty, so Start must store UnlockedLevels as 1. It then opens lock 0
		// and enables button 0, while lock 1 stays shown and button 1 disabled.
		Load("LevelSelection");
		LevelSelection levels = Get<LevelSelection>("LevelSelection");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.False(levels.Locks[0].activeSelf);
		Assert.True(levels.Locks[1].activeSelf);
		Assert.True(levels.LevelButtons[0].GetComponent<Button>().enabled);
		Assert.False(levels.LevelButtons[1].GetComponent<Button>().enabled);
		levels.LevelOne();
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.True(levels.loadingIMG.activeSelf);
		// 40 frames of 0.1 s reach the 4 s switch to TimeMode.
		Scenes.Run(4);
		Assert.Equal("TimeMode", Scene);
		Load("LevelSelection");
		Get<LevelSelection>("LevelSelection").backbtnfun();
		Assert.Equal("ModeSelection", Scene);
	}

	[Fact]
	public void LevelSelection_ALockedLevelDoesNothing_AnUnlockedOneSetsItsLevel()
	{
		// With two levels unlocked, level three is locked. After 4 s the scene, the hidden loading
		// image and levelId (its first value, 1) are all unchanged. Level two then sets levelId
		// and SelectedLevel to 2.
		PlayerPrefs.SetInt("UnlockedLevels", 2);
		Load("LevelSelection");
		LevelSelection levels = Get<LevelSelection>("LevelSelection");
		levels.LevelThree();
		Scenes.Run(4);
		Assert.Equal("LevelSelection", Scene);
		Assert.False(levels.loadingIMG.activeSelf);
		Assert.Equal(1, StaticVariables.levelId);
		levels.LevelTwo();
		Assert.Equal(2, StaticVariables.levelId);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
	}
}
