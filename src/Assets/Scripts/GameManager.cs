/*
 * Drives the timed gameplay scene. Start sets up ads, the environment materials, the skybox and
 * weather objects, and the audio state. It also hides tagged props and moves the selected vehicle
 * to a random start point. Update polls flags in the shared StaticVariables that other code
 * raises. On a fall it shows the fail screen, and on a finished level the success screen; both
 * freeze time, play an ad and add coins to the saved "Coins" value. The remaining public methods
 * are UI button handlers for pause, resume, sound, steering mode, rewarded ads and scene changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {

	public Text CrashText;
	public Text CoinText;
	public Text CoinTextComplete;
	public Text CheckPointText;
	public Text CloserViewText;
	public Material[] Skyboxes;
	public Material[] EnvMaterial;
	/// <summary>
	/// Working copy of MainEnvironment's material array, filled in Start before EnvironmentChange
	/// edits it.
	/// </summary>
	Material[] mats;
	public GameObject[] Levels;
	/// <summary>
	/// Entries 0 to 4 need an Image and a Button, because disabling only hides and blocks them.
	/// Entries from index 5 on are switched off as whole objects.
	/// </summary>
	public GameObject[] GameControls;
	/// <summary>
	/// Needs at least four entries, since RandomStartPos picks an index from 0 to 3.
	/// </summary>
	public GameObject[] LevelPositions;
	public GameObject FailScreen;
	public GameObject SuccessScreen;
	public GameObject PauseScreen;
	public GameObject Sound;
	public GameObject Loading;
	AudioSource audio;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public GameObject[] RainSnowlist;
	GameObject[] trees;
	public GameObject[] PetrolCanes;
	public GameObject RccCanvas;
	public GameObject RccCamera;

	public Sprite Steering;
	public Sprite Rightleft;
	public Sprite Tilt;
	public GameObject ControlBtn;
	public GameObject RewardAdScreen;
	public GameObject TargetPanel;
	public GameObject MainEnvironment;
	/// <summary>
	/// Steering-mode cycle position for changeControl, always 0, 1 or 2.
	/// </summary>
	int control;
    // Use this for initialization
    void Start()
    {
        StaticVariables.TimeMode = false;
		StaticVariables.FreeMode = false;
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID"); //ADMOB -------------------------------
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();

		// mats must be captured here, before EnvironmentChange writes into it.
		mats = MainEnvironment.GetComponent<Renderer> ().materials;
		EnvironmentChange ();
		// In the desert environment (2), every object tagged "tree" is deactivated.
		if (StaticVariables.EnvSelection == 2) 
		{
			trees = GameObject.FindGameObjectsWithTag ("tree");
			for (int i = 0; i < trees.Length; i++) 
			{
				trees [i].SetActive (false);
			}
		}
		
		PetrolCanes = GameObject.FindGameObjectsWithTag("petrol");
		for (int j = 0; j < PetrolCanes.Length; j++) {
			// Each petrol object's parent is deactivated, so the parent is hidden along with its
			// children.
			PetrolCanes [j].transform.parent.gameObject.SetActive (false);
		}
		control = 0;
		Time.timeScale = 1;
		StaticVariables.reset ();
		RainSnowSelection ();
		
		audio = RccCamera.GetComponent<AudioSource > ();
		// The global AudioListener pause follows the saved mute flag, so a muted player hears
		// nothing from any source in this scene.
		if(StaticVariables.audioMute == true) 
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
		// Runs last, after the vehicle list on the camera is in place and SelectionIndex names the
		// chosen car.
		RandomStartPos ();
    }

    // Update is called once per frame
    void Update()
    {

		// Refreshed every frame, because the count is changed elsewhere through StaticVariables.
		CloserViewText.text = StaticVariables.CloserViewCount.ToString();

		//check if GameOverFall bool active  
        if (StaticVariables.GameOverFall && !StaticVariables.isGameOver)
        {
			// Setting isGameOver makes this branch run once per game over, even though
			// GameOverFall stays true.
			StaticVariables.isGameOver = true;
			audio.mute = true;
			Time.timeScale = 0;
			FailScreen.SetActive(true);
            // Ad order: a Unity Ads video if one is ready, otherwise an AdMob interstitial if one
            // is loaded, otherwise nothing.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show("video");
            }
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
            }
            else
            {
            }

			float missedCoins = PlayerPrefs.GetFloat("Coins");
			// Coins earned on a fail are score times 10 plus distance times 2. For example, score
			// 3 and distance 50 add 30 + 100 = 130 to the stored total.
			missedCoins = missedCoins + (StaticVariables.Score * 10) + (StaticVariables.distance * 2);
			PlayerPrefs.SetFloat("Coins", missedCoins);

			if (StaticVariables.SteerControlActive == true) 
			{
				// Turns off steering-wheel input while the fail screen is up.
				GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			}
		}
        if (StaticVariables.isLevelCompleted)
        {
            // Clearing the flag at once keeps the success rewards from being added again on the
            // next frame.
            StaticVariables.isLevelCompleted = false;
            Time.timeScale = 0;
            GameControlsDisable();
			SuccessScreen.SetActive (true);
			audio.mute = true;
			if (StaticVariables.SteerControlActive == true) 
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			}
			if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show("video");
            }
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
            }
            else
            {
            }
			float missedCoins = PlayerPrefs.GetFloat("Coins");
			// Reward is 10 per second of difference between TotalTime and targetTime plus 100 per
			// gate. For example, a difference of 20 and 3 gates gives 200 + 300 = 500 coins.
			missedCoins = missedCoins + ((StaticVariables.TotalTime - StaticVariables.targetTime) * 10) + StaticVariables.PassThroughCount*100;
			PlayerPrefs.SetFloat("Coins", missedCoins);

			// Shows the new saved total rounded to a whole number.
			CoinTextComplete.text = Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString();
		}

    }
	/// <summary>
	/// Activates Levels[levelId - 1] and sets that level's crash allowance, gate count and target
	/// time. TotalTime starts equal to the target. For example, levelId 4 activates Levels[3] with
	/// 120 seconds, 2 crashes and 8 gates. A levelId outside 1 to 20 matches no case and changes
	/// nothing.
	/// </summary>
	public void LevelIntialize()
	{
		//Total Crashes Parameter for entire level
		//Total Pass Through Gates Count
		switch (StaticVariables.levelId) 
		{
			case 1:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 4;
				StaticVariables.PassThroughCount = 3;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 2:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 4;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 3:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 4;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 4:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.targetTime = 120;
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 5:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 6:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 6;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 7:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.targetTime = 120;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 8:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 11;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 9:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 10:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 11:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 14;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 12:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 14;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;

			case 13:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 9;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;

			case 14:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 2;
				StaticVariables.PassThroughCount = 8;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;

			case 15:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 17;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 16:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 18;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 17:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 14;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 18:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 12;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;

			case 19:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 3;
				StaticVariables.PassThroughCount = 20;
				StaticVariables.targetTime = 180;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				break;
			case 20:
				Levels [StaticVariables.levelId - 1].SetActive (true);
				StaticVariables.NoOfCrashes = 1;
				StaticVariables.PassThroughCount = 20;
				StaticVariables.targetTime = 100;
				StaticVariables.TotalTime = StaticVariables.targetTime;
				// Level 20 is the tightest: 1 crash, 20 gates and 100 seconds.
				break;
		}
	}
	/// <summary>
	/// The split at index 5 must match GameControlsEnable, or controls would not come back the way
	/// they were hidden.
	/// </summary>
	public void GameControlsDisable()
	{
        for (int i = 0; i < GameControls.Length; i++)
        {
			if (i < 5) 
			{
				GameControls [i].GetComponent<Image> ().enabled = false; 
				GameControls [i].GetComponent<Button> ().interactable = false;
			} 
			else 
			{
				GameControls[i].SetActive(false); 
			}
        }
	}

	public void GameControlsEnable()
	{
		for (int i = 0; i < GameControls.Length; i++) 
		{
			if (i < 5) 
			{
				GameControls [i].GetComponent<Image> ().enabled = true; 
				GameControls [i].GetComponent<Button> ().interactable = true;
			} 
			else 
			{
				GameControls[i].SetActive(true); 
			}
		}
	}
	public void PauseGame()
	{
		PauseScreen.SetActive (true);
		Time.timeScale = 0;
		// Only this camera source is muted; the global listener pause is left as it is.
		audio.mute = true;
		if (StaticVariables.SteerControlActive == true) 
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
		}
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show("video");
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        else
        {
        }
	}
	public void ResumeGame()
	{
		PauseScreen.SetActive (false);
		Time.timeScale = 1;
		// Turns controls back on even after a plain pause, so they are usable after a rewarded-ad
		// screen too.
		GameControlsEnable ();
		if (StaticVariables.SteerControlActive == true) 
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
		}
		// Restores the mute state to the player's stored choice instead of always unmuting.
		audio.mute = StaticVariables.audioMute;
	}
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Next()
	{
		Application.LoadLevel("LevelSelection");

	}
	public void Home()
	{
		Application.LoadLevel("MainMenu");
	}

	public void SoundBtn()
	{
		// Unmuting also clears the global listener pause set in Start. Muting only mutes this
		// source and leaves the listener pause unchanged.
		if(StaticVariables.audioMute == true)
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			AudioListener.pause = false;
			Sound.GetComponent<Image>().sprite = SoundOn;
		}
		else
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image>().sprite = SoundOff;
		}
	}

	//ChangeControls
	public void changeControl()
	{
		// Cycles 0 to 1 to 2 and back to 0. Mode 0 selects steering-wheel input, mode 1 selects
		// accelerometer steering, and mode 2 turns both off. SteerControlActive is true only in
		// mode 0, which is what pause and fail handling check.
		if(control == 0)
		{
			ControlBtn.GetComponent<Image>().sprite = Tilt;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			StaticVariables.SteerControlActive = true;
		}
		else if(control == 1)
		{
			ControlBtn.GetComponent<Image>().sprite = Rightleft;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
			StaticVariables.SteerControlActive = false;
		}
		else
		{
			ControlBtn.GetComponent<Image>().sprite = Steering;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			StaticVariables.SteerControlActive = false;
		}
		// Wraps back to 0 after mode 2, so each press moves to the next mode.
		control++;
		if(control == 3)
		{
			control = 0;
		}
	}

	public void RateUS()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.parkingsim3d");
	}

	//Rewarded
	public void RewardedAdShow()
	{
		// Freezes play and hides controls while the rewarded-ad choice is on screen.
		Time.timeScale = 0;
		RewardAdScreen.SetActive (true);
		GameControlsDisable ();
	}
	public void RewardedAdNO()
	{
		Time.timeScale = 1;
		RewardAdScreen.SetActive (false);
		// Declining raises GameOverFall, so on the next Update the normal fail branch runs once,
		// rewards coins and freezes time again.
		StaticVariables.GameOverFall = true;
	}
	public void RewardedAdYes()
	{
		Time.timeScale = 1;
		RewardAdScreen.SetActive (false);
		// Needs an AdManager component on this same object.
		gameObject.GetComponent<AdManager>().ShowAd();
		GameControlsEnable ();
	}

	public void TargetPanelON()
	{
		Time.timeScale = 0;
		TargetPanel.SetActive (true);
	}
	public void TargetYes()
	{
		Time.timeScale = 1;
		TargetPanel.SetActive (false);
	}

	public void RainSnowSelection()
	{
		// The Player object needs at least eight children; children 6 and 7 are stored in
		// RainSnowlist slots 0 and 1.
		RainSnowlist[0] = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (6).gameObject;
		RainSnowlist [1] = GameObject.FindGameObjectWithTag ("Player").transform.GetChild (7).gameObject;
		int skyboxno;
		if(StaticVariables.EnvSelection == 2)
		{
			// The integer Random.Range excludes its maximum, so in the desert skyboxno is always
			// 0. The other environments pick 0 or 1, which needs at least two skyboxes.
			skyboxno = UnityEngine.Random.Range(0,1);
		}
		else
		{
			skyboxno = UnityEngine.Random.Range(0,2);
		}
		RenderSettings.skybox = Skyboxes [skyboxno];
	}

	public void EnvironmentChange()
	{
		// Environment 2 fills material slots 0 to 4 with EnvMaterial[0], and environment 3 fills
		// them with EnvMaterial[1]. Any other value keeps the original materials. The renderer
		// needs at least five slots.
		if(StaticVariables.EnvSelection == 2)
		{
			for (int i = 0; i < 5; i++) 
			{
				mats [i] = EnvMaterial [0];
			}
		}
		if(StaticVariables.EnvSelection == 3)
		{
			for (int i = 0; i < 5; i++) 
			{
				mats [i] = EnvMaterial [1];
			}
		}
		MainEnvironment.GetComponent<Renderer> ().materials = mats;
	}
	public void RandomStartPos()
	{
		// Picks an integer from 0 to 3 and copies that start point's position and rotation onto
		// the selected vehicle.
		int r = UnityEngine.Random.Range (0, 4);
		RccCamera.GetComponent<RCCCarCamera> ().Vehicles [StaticVariables.SelectionIndex].transform.position = LevelPositions[r].transform.position;
		RccCamera.GetComponent<RCCCarCamera> ().Vehicles [StaticVariables.SelectionIndex].transform.rotation = LevelPositions[r].transform.rotation;
	}
}
