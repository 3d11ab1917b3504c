/*
 * Runs one time-limited driving level. Start sets up ads, sky, environment, audio and the chosen
 * level from the shared StaticVariables state, then types the level's goal text onto the screen.
 * Each frame, Update checks the goal. On a fall or a success it freezes time, shows the matching
 * screen, plays an ad if one is ready and adds coins in PlayerPrefs. When the clock first runs
 * out, a reward-ad offer pauses play, and declining it sets the fall flag so the next Update takes
 * the fail path. The other public methods are UI button handlers for pause, sound, steering mode,
 * the target panel and scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class GameManagerTimeMode : MonoBehaviour {

	/// <summary>
	/// RccCamera also supplies the AudioSource that is muted on pause, fail and success, and the
	/// Vehicles list whose selected car RandomStartPos moves.
	/// </summary>
	public GameObject FailScreen,SuccessScreen,PauseScreen,Sound,Loading,RccCanvas,RccCamera,ControlBtn,RewardAdScreen,TargetPanel;
	public GameObject MainEnvironment;
	/// <summary>
	/// Indexed by levelId - 1, so element 0 belongs to level 1.
	/// </summary>
	public GameObject[] Levels;
	/// <summary>
	/// When disabled, the first five entries are only hidden and made unclickable, while the rest
	/// are deactivated outright (see GameControlsDisable).
	/// </summary>
	public GameObject[] GameControls;
	/// <summary>
	/// RandomStartPos picks one of the first four entries, so at least four are needed.
	/// </summary>
	public GameObject[] LevelPositions;
	/// <summary>
	/// Slots 0 and 1 are overwritten in RainSnowSelection with children of the Player object, so
	/// the array needs at least two slots.
	/// </summary>
	public GameObject[] RainSnowlist;
	public Sprite SoundOn,SoundOff,Steering,Rightleft, Tilt;

	AudioSource audio;

	//Text
	public Text CrashText;
	public Text CoinText;
	public Text CoinTextComplete;
	public Text CheckPointText;
	public Text TargetText;
	public Text CloserViewText;
	public GameObject ok_btn;
	//value 
	public int levelDistance;
	public int LevelPoints;
	public int closerPassed;

	/// <summary>
	/// RainSnowSelection picks index 0 or 1, so at least two skyboxes are needed.
	/// </summary>
	public Material[] Skyboxes;
	public Material[] EnvMaterial;
	/// <summary>
	/// Copy of MainEnvironment's material array. Editing its elements does not change the renderer,
	/// so EnvironmentChange assigns the whole array back.
	/// </summary>
	Material[] mats;
	GameObject[] trees;

	/// <summary>
	/// Text that showString types out. TargetTextDisplay replaces it for levels 1 to 20 before
	/// typing starts.
	/// </summary>
	string targetString = "Sam"; 
	string shownString;
	/// <summary>
	/// Number of characters of targetString typed so far.
	/// </summary>
	int shownLength;
	/// <summary>
	/// Steering mode index, cycled 0, 1, 2 by changeControl.
	/// </summary>
	int control;

	void Start ()
	{	StaticVariables.TimeMode = true;
		ok_btn.SetActive (false);
		// Reset before typing so the text starts from its first character. TargetTextDisplay has
		// to run before showString, or the default text is typed instead.
		shownLength = 0;
		TargetTextDisplay ();
		showString ();

		StaticVariables.FreeMode = false;//for free mode
		admob.Admob.Instance ().initAdmob ("ADMOB_BANNER_UNIT_ID", "ADMOB_INTERSTITIAL_UNIT_ID");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		admob.Admob.Instance ().loadInterstitial ();

		control = 0;
		// Time.timeScale is global and survives scene loads. A restart from a paused, failed or
		// finished level, which all set it to 0, would otherwise stay frozen.
		Time.timeScale = 1;
		StaticVariables.reset ();
		RainSnowSelection ();

		// Renderer.materials returns a copy, which EnvironmentChange edits and writes back.
		mats = MainEnvironment.GetComponent<Renderer> ().materials;
		EnvironmentChange ();

		if (StaticVariables.EnvSelection == 2)
		{
			// Hides every active object tagged tree at this moment. Objects spawned later are not
			// affected.
			trees = GameObject.FindGameObjectsWithTag ("tree");
			for(int i = 0; i < trees.Length; i = i+1)
			{
				trees[i].SetActive (false);
			}
		}

		audio = RccCamera.GetComponent<AudioSource> ();

		// Applies the mute choice stored from earlier scenes to both the camera's audio source and
		// the global AudioListener.
		if(StaticVariables.audioMute)
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
			AudioListener.pause = true;
		}
		else
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			AudioListener.pause = false;
		}
		// Sets the start position, countdown and goals last. From the first Update on,
		// LevelCompleteConditions reads these goals.
		LevelIntialize ();
	}


	void Update () 
	{	CloserViewText.text = StaticVariables.CloserViewCount.ToString();
		// TimeRewardedCheck is cleared here, so the reward-ad screen opens once when the clock
		// reaches 0 and not again until the flag is set elsewhere.
		if (StaticVariables.targetTime <= 0 && StaticVariables.TimeRewardedCheck) {
			StaticVariables.TimeRewardedCheck = false;
			RewardedAdShow ();
		}
		// Once SuccessScreen is showing, goal checks stop, so isLevelCompleted cannot be set again
		// and the success block runs only once.
		if (StaticVariables.NoOfCrashes >= 0 && !SuccessScreen.activeSelf) {
			LevelCompleteConditions ();
		}
		// win and Lose conditions

		if(StaticVariables.GameOverFall && !StaticVariables.isGameOver) 
		{			StaticVariables.isGameOver = true;
			audio.mute = true;
			Time.timeScale = 0;
			FailScreen.SetActive (true);
			// Tries a Unity Ads video first and falls back to an AdMob interstitial. If neither is
			// ready, nothing is shown.
			if (Advertisement.IsReady ()) {
				Advertisement.Show ("video");
			} else if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
			} else {
			}
			float tempCoins = PlayerPrefs.GetFloat ("Coins");
			// Fail reward is Score times 10 plus distance times 2. For example, Score 30 and
			// distance 1500 give 300 + 3000 = 3300 coins.
			tempCoins += StaticVariables.Score*10 + StaticVariables.distance *2;
			PlayerPrefs.SetFloat ("Coins", tempCoins);

			if (StaticVariables.SteerControlActive) {
				// Turns off wheel steering on the player car while the fail screen is up.
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			}
		}


		if(StaticVariables.isLevelCompleted) 
		{
			// Cleared on entry, so the success steps, unlock and coin reward run a single time.
			StaticVariables.isLevelCompleted = false;
			Time.timeScale = 0;
			GameControlsDisable ();
			SuccessScreen.SetActive(true);

			audio.mute = true;
			if (StaticVariables.SteerControlActive) {
				GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			}

			if (Advertisement.IsReady ())
			{
				Advertisement.Show ("video");
			}
			else if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
			} 
			else 
			{
			}



			// Unlocks the next level only when this level is the highest one unlocked, so
			// replaying an earlier level unlocks nothing. For example, UnlockedLevels 4 with
			// levelId 4 becomes 5.
			if(PlayerPrefs.GetInt("UnlockedLevels")==StaticVariables.levelId)
			{
				PlayerPrefs.SetInt("UnlockedLevels",PlayerPrefs.GetInt("UnlockedLevels")+1);
			}



			float tempCoins = PlayerPrefs.GetFloat ("Coins");
			// Success reward is elapsed time times 10 plus PassThroughCount times 100. For
			// example, TotalTime 120 with targetTime down to 45 gives 75 * 10 = 750, and 2 passes
			// add 200, for 950.
			tempCoins += (StaticVariables.TotalTime - StaticVariables.targetTime) *10 + StaticVariables.PassThroughCount *100;
			PlayerPrefs.SetFloat ("Coins", tempCoins);
		}
	}

	/// <summary>
	/// Typewriter effect: each call adds one character and schedules the next call 0.05 s later
	/// through Invoke. Invoke follows scaled time, so typing halts while timeScale is 0. The OK
	/// button appears only once the whole string is visible.
	/// </summary>
	void showString()
	{if (shownLength < targetString.Length) {
			shownLength=shownLength+1;
			shownString = targetString.Substring (0, shownLength);
			Invoke ("showString", 0.05f);
		} 
		else {
			ok_btn.SetActive (true);
		}
		// Looks up the label by name on every step, so the scene needs an object named
		// instruction_text with a Text component.
		GameObject.Find ("instruction_text").GetComponent<Text> ().text = shownString;
	}


	/// <summary>
	/// Sets isLevelCompleted when the current level's thresholds are met. Level 1 needs only
	/// distance, while levels 2 to 20 also need Score and CloserViewCount. Any other levelId never
	/// completes here. This method only sets the flag; Update does the freezing and rewards.
	/// </summary>
	public void LevelCompleteConditions()
	{
		switch (StaticVariables.levelId) {
		case 1:
			if (StaticVariables.distance >= levelDistance) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 2:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 3:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 4:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 5:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 6:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 7:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 8:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 9:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 10:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 11:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 12:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 13:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 14:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 15:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 16:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 17:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 18:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 19:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		case 20:
			if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints && StaticVariables.CloserViewCount >= closerPassed) {
				StaticVariables.isLevelCompleted = true;
			}
			break;
		}
	}

	/// <summary>
	/// Moves the car to a random start, then sets targetTime and the goals for levelId, and most
	/// cases also activate Levels[levelId - 1]. TotalTime keeps the starting time so that Update
	/// can compute elapsed time on success. Levels 11 to 20 set crash and pass-through counts
	/// rather than distance goals.
	/// </summary>
	public void LevelIntialize()
	{
		RandomStartPos ();
		switch (StaticVariables.levelId) {
		case 1:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 120.0f;
			levelDistance=2000;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 2:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 120.0f;
			levelDistance=2300;
			LevelPoints = 50;
			closerPassed = 2;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 3:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 180.0f;
			levelDistance=2500;
			LevelPoints = 80;
			closerPassed = 4;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 4:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 180.0f;
			levelDistance=2800;
			LevelPoints = 100;
			closerPassed = 5;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 5:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 240.0f;
			levelDistance=3000;
			LevelPoints = 120;
			closerPassed = 5;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 6:
			StaticVariables.targetTime = 240.0f;
			levelDistance=3500;
			LevelPoints = 150;
			closerPassed = 6;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 7:
			StaticVariables.targetTime = 240.0f;
			levelDistance=4000;
			LevelPoints = 200;
			closerPassed = 7;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 8:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 300.0f;
			levelDistance=5000;
			LevelPoints = 300;
			closerPassed = 8;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 9:
			StaticVariables.targetTime = 300.0f;
			 levelDistance= 7000;
			LevelPoints = 400;
			closerPassed = 9;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 10:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.targetTime = 320.0f;
			levelDistance=10000;
			LevelPoints = 600;
			closerPassed = 10;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 11:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 14;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 12:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 14;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 13:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 2;
			StaticVariables.PassThroughCount = 9;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 14:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 2;
			StaticVariables.PassThroughCount = 8;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 15:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 17;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 16:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 18;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 17:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 14;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 18:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 12;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 19:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 3;
			StaticVariables.PassThroughCount = 20;
			StaticVariables.targetTime = 180.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		case 20:
			Levels[StaticVariables.levelId-1].SetActive (true);
			StaticVariables.NoOfCrashes = 1;
			StaticVariables.PassThroughCount = 20;
			StaticVariables.targetTime = 100.0f;
			StaticVariables.TotalTime = StaticVariables.targetTime;
			break;
		}
	}

	/// <summary>
	/// Builds the goal text for levelId. Levels 11 to 20 compose it from the current levelDistance,
	/// LevelPoints and closerPassed fields. These still hold their Inspector values because Start
	/// calls this before LevelIntialize.
	/// </summary>
	public void TargetTextDisplay()
	{
		switch (StaticVariables.levelId) {
		case 1:
			targetString = "Cover 2000 Meters distance in given Time";
			break;
		case 2:
			targetString = "Cover 2300 Meters distance  Score 50 in given Time and Pass from 2 Cars closely";
			break;
		case 3:
			targetString = "Cover 2500 Meters distance  Score 80 in given Time and Pass from 4 Cars closely ";
			break;
		case 4:
			targetString = "Cover 2800 Meters distance  Score 100 in given Time and Pass from 5 Cars closely ";
			break;
		case 5:
			targetString = "Cover 3000 Meters distance  Score 120 in given Time and Pass from 5 Cars closely ";
			break;
		case 6:
			targetString = "Cover 3500 Meters distance  Score 150 in given Time and Pass from 6 Cars closely ";
			break;
		case 7:
			targetString = "Cover 4000 Meters distance  Score 200 in given Time and Pass from 7 Cars closely ";
			break;
		case 8:
			targetString = "Cover 5000 Meters distance  Score 300 in given Time and Pass from 8 Cars closely ";
			break;
		case 9:
			targetString = "Cover 7000 Meters distance  Score 400 in given Time and Pass from 9 Cars closely ";
			break;
		case 10:
			targetString = "Cover 10000 Meters distance Score 600 in given Time and Pass from 10 Cars closely ";
			break;
		case 11:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 12:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 13:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 14:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 15:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 16:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 17:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 18:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 19:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		case 20:
			targetString = "Cover " + levelDistance + " Meters distance  Score " + LevelPoints + " in given Time and Pass from " + closerPassed + " Cars closely ";
			break;
		}
	}



	/// <summary>
	/// Indices below 5 keep their GameObject active but hide the Image and block clicks, so those
	/// entries need Image and Button components. Higher indices are deactivated.
	/// </summary>
	public void GameControlsDisable()
	{
		for (int i = 0; i < GameControls.Length; i=i+1) {
			if (i < 5) {
				GameControls [i].GetComponent<Image> ().enabled = false;
				GameControls [i].GetComponent<Button> ().interactable = false;

			} else {
				GameControls [i].SetActive (false);

			}
		}
	}
	/// <summary>
	/// Reverses GameControlsDisable index for index.
	/// </summary>
	public void GameControlsEnable()
	{
		for (int i = 0; i < GameControls.Length; i=i+1) {
			if (i < 5) {
				GameControls [i].GetComponent<Image> ().enabled = true;
				GameControls [i].GetComponent<Button> ().interactable = true;

			} else {
				GameControls [i].SetActive (true);

			}
		}
	}

	/// <summary>
	/// Freezes time and mutes the camera audio. The steering wheel is switched off here, and
	/// ResumeGame turns it back on only if SteerControlActive is set.
	/// </summary>
	public void PauseGame()
	{
		PauseScreen.SetActive (true);
		Time.timeScale = 0;
		audio.mute = true;

		if (StaticVariables.SteerControlActive) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}
		if (Advertisement.IsReady ())
		{
			Advertisement.Show ("video");
		}
		else if (admob.Admob.Instance ().isInterstitialReady ()) {
			admob.Admob.Instance ().showInterstitial ();
		} 
		else 
		{
		}
	}


	/// <summary>
	/// Restores time and re-enables every game control. Audio mute goes back to the player's stored
	/// choice rather than being unmuted.
	/// </summary>
	public void ResumeGame()
	{
		PauseScreen.SetActive (false);
		Time.timeScale = 1;
		GameControlsEnable ();
		audio.mute = StaticVariables.audioMute;
		if (StaticVariables.SteerControlActive) {
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		}
	}

	public void RestartGame()
	{
		// Reloads the current scene, after which Start resets the time scale and state.
		Application.LoadLevel (Application.loadedLevel);
	}


	public void Next()
	{
		Application.LoadLevel ("LevelSelection");
	}

	public void Home()
	{
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Toggles the stored mute flag. Unmuting also unpauses AudioListener, which Start pauses when
	/// the flag is set. Muting only mutes the camera source and swaps the icon.
	/// </summary>
	public void SoundBtn()
	{
		if (StaticVariables.audioMute) 
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			AudioListener.pause = false;
			Sound.GetComponent<Image> ().sprite = SoundOn;

		} 
		else 
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image> ().sprite = SoundOff;
		}

	}

	/// <summary>
	/// Cycles steering: 0 turns on the wheel, 1 uses accelerometer tilt, and 2 turns both off. The
	/// icon shown is the one for the mode the next press selects, so choosing the wheel shows Tilt.
	/// SteerControlActive tells the pause, fail and success handlers whether to toggle the wheel.
	/// </summary>
	public void changeControl()
	{
		if (control == 0) {
			ControlBtn.GetComponent<Image> ().sprite = Tilt; 

			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			StaticVariables.SteerControlActive = true;
		} else if (control == 1) {
			ControlBtn.GetComponent<Image> ().sprite = Rightleft; 

			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
			StaticVariables.SteerControlActive = false;
		}  
		else {
			ControlBtn.GetComponent<Image> ().sprite = Steering;

			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			StaticVariables.SteerControlActive = false;
		}
		// Wraps after 2, so the next press starts the cycle again at the wheel.
		control++;
		if (control == 3) {
			control = 0;
		}
	}

	public void RateUS()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.galvolix.driving.driver.parking.superdrparking.sim3d");
	}

	/// <summary>
	/// Freezes play, shows the reward-ad offer and disables the controls. Update calls this once
	/// when the countdown reaches 0.
	/// </summary>
	public void RewardedAdShow()
	{
		Time.timeScale = 0;
		RewardAdScreen.SetActive (true);
		GameControlsDisable ();
	}
	/// <summary>
	/// Declining restores timeScale but sets GameOverFall, so the next Update takes the fail path,
	/// which freezes time again.
	/// </summary>
	public void RewardedAdNO()
	{
		Time.timeScale = 1;
		RewardAdScreen.SetActive (false);
		StaticVariables.GameOverFall = true;

	}
	/// <summary>
	/// Accepting resumes play and hands off to the AdManager on this same GameObject. What reward
	/// follows is decided there.
	/// </summary>
	public void RewardedAdYes()
	{
		Time.timeScale = 1;
		RewardAdScreen.SetActive (false);
		gameObject.GetComponent<AdManager> ().ShowAd ();
		GameControlsEnable ();

	}
	public void TargetPanelON()
	{
		// Pauses play and rebuilds the goal text; TargetYes resumes.
		Time.timeScale = 0;
		TargetPanel.SetActive (true);
		TargetTextDisplay ();
	}
	public void TargetPanelNewON()
	{
	}
	public void TargetYes()
	{
		Time.timeScale = 1;
		TargetPanel.SetActive (false);
	}

	/// <summary>
	/// Fills RainSnowlist from the Player's children at indices 6 and 7, so the player's child
	/// order matters. Integer Random.Range excludes its maximum, so environment 2 always gets
	/// skybox 0 and other environments get 0 or 1.
	/// </summary>
	public void RainSnowSelection()
	{
		RainSnowlist[0] = GameObject.FindGameObjectWithTag("Player").transform.GetChild (6).gameObject;
		RainSnowlist[1] = GameObject.FindGameObjectWithTag("Player").transform.GetChild (7).gameObject;

		int skyboxIndex;
		if (StaticVariables.EnvSelection != 2) 
		{
			skyboxIndex = UnityEngine.Random.Range(0, 2);
		}
		else
		{
			skyboxIndex = UnityEngine.Random.Range(0, 1);
		}

		RenderSettings.skybox = Skyboxes[skyboxIndex];
	}

	/// <summary>
	/// Environments 2 and 3 replace the first five material slots with EnvMaterial 0 or 1. Other
	/// values write back the copies unchanged. For environments 2 and 3 the renderer must have at
	/// least five materials.
	/// </summary>
	public void EnvironmentChange()	
	{
		if (StaticVariables.EnvSelection == 2) 
		{
			mats[0] = mats[1] = mats[2] = mats[3] = mats[4] = EnvMaterial[0];
		}
		if (StaticVariables.EnvSelection == 3) 
		{
			mats[0] = mats[1] = mats[2] = mats[3] = mats[4] =  EnvMaterial[1];
		}

		MainEnvironment.GetComponent<Renderer> ().materials = mats;
	}

	public void RandomStartPos()
	{
		// Integer Random.Range(0, 4) yields 0 to 3.
		int rand = UnityEngine.Random.Range (0, 4);

		// Moves the car at SelectionIndex in the camera's Vehicles list to the chosen start
		// point's position and rotation.
		RccCamera.GetComponent<RCCCarCamera> ().Vehicles [StaticVariables.SelectionIndex].transform.position = LevelPositions[rand].transform.position;
		RccCamera.GetComponent<RCCCarCamera> ().Vehicles [StaticVariables.SelectionIndex].transform.rotation = LevelPositions[rand].transform.rotation;
	}
}
