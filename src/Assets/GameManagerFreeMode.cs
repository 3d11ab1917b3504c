/*
 * Runs one free-mode driving scene: on start it sets up ads, hides petrol pickups, picks a random
 * skybox, reskins the environment, restores the saved mute state and drops the selected vehicle at
 * a random start point. Level targets (time, distance, score, crash and pass-through counts) are
 * written by LevelIntialize into StaticVariables and into levelDistance and LevelPoints, which
 * LevelCompleteConditions and TargetTextDisplay later read. Most of the rest are UI button
 * handlers. Pausing panels set Time.timeScale to 0 and their closing handlers set it back to 1, so
 * each panel opened this way must be closed through its matching handler.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;
using UnityEngine.Advertisements;

public class GameManagerFreeMode : MonoBehaviour
{
    /// <summary>
    /// Scene objects wired in the inspector; RccCamera must carry an AudioSource and an
    /// RCCCarCamera, and MainEnvironment a Renderer, because Start and RandomStartPos fetch those
    /// components without null checks.
    /// </summary>
    public GameObject FailScreen, SuccessScreen, PauseScreen, Sound, Loading ,RccCanvas, RccCamera,ControlBtn, RewardAdScreen, TargetPanel, MainEnvironment;
    /// <summary>
    /// PetrolCanes is replaced in Start by a tag search, so anything assigned in the inspector is
    /// discarded; LevelPositions needs at least four entries and RainSnowlist at least two.
    /// </summary>
    public GameObject[] Levels, GameControls, LevelPositions, RainSnowlist, PetrolCanes;

    /// <summary>
    /// The camera's AudioSource, cached in Start and toggled by SoundBtn.
    /// </summary>
    private AudioSource audio;

    public Sprite SoundOn, SoundOff, Steering, Rightleft, Tilt;
    public Text CrashText, CoinText, CoinTextComplete, CheckPointText, TargetText;

    /// <summary>
    /// Public, so they start with inspector values; LevelIntialize overwrites them only for levels
    /// 1 to 10, and level 1 sets only levelDistance.
    /// </summary>
    public int levelDistance, LevelPoints;

    public Material[] Skyboxes, EnvMaterial;
    /// <summary>
    /// Working copy of the environment renderer's material array, filled in Start before
    /// EnvironmentChange edits it.
    /// </summary>
    Material[] mats;
    GameObject[] trees;

    /// <summary>
    /// Index of the current steering mode for changeControl, cycling 0, 1, 2 and back to 0.
    /// </summary>
    int control;

    
    private void Awake()
    {
        // Awake runs before any Start in the scene, so this flag is already set when other
        // components start and read it.
        StaticVariables.FreeMode = true;
    }


    // Use this for initialization
    void Start()
    {
        //Load Banner Ad
        Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        // Banner is anchored at the top-left corner with no offset.
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT, 0, "defaultBanner");
        //Load Interstitial Ad
        Admob.Instance().loadInterstitial();

        // Petrol cans are found by tag, and each one's parent is deactivated. Every tagged object
        // must therefore have a parent, or transform.parent is null and Start throws before the
        // rest of the setup runs.
        PetrolCanes = GameObject.FindGameObjectsWithTag("petrol");
        for (int i = 0; i < PetrolCanes.Length; ++i)
        {
            PetrolCanes[i].transform.parent.gameObject.SetActive(false);
        }

        // Resets the steering cycle, so the first changeControl press selects the steering-wheel
        // mode.
        control = 0;

        

        //Time to real time
        Time.timeScale = 1;
        // Time.timeScale is global and survives scene loads, so it is forced back to 1 in case the
        // previous scene was left paused.
        StaticVariables.reset();

        // Rain and snow are set up before the environment change, and the skybox is chosen from
        // EnvSelection.
        RainSnowSelection();

        //Change Environment
        mats = MainEnvironment.GetComponent<Renderer>().materials;
        // The renderer's materials getter returns an array copy, so it must be read into mats
        // first. EnvironmentChange edits that copy and assigns it back; without this read, mats is
        // null there.
        EnvironmentChange();
        
        //change tree's
        if (StaticVariables.EnvSelection == 2)
        {
            // Trees are hidden only in environment 2, which is the same case where
            // EnvironmentChange applies EnvMaterial[0].
            trees = GameObject.FindGameObjectsWithTag("tree");
            for (int i = 0; i < trees.Length; ++i)
            {
                trees[i].SetActive(false);
            }
        }

        //Audio
        audio = RccCamera.GetComponent<AudioSource>();
        // The saved mute flag is applied to both the camera source and the global AudioListener.
        // The writes back to StaticVariables only restate the value just read.
        if (StaticVariables.audioMute)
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

        // Runs last, after the camera component is available, so the chosen vehicle is moved once
        // the rest of the setup is done.
        RandomStartPos();

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only sets isLevelCompleted to true and never clears it, so callers see completion once the
    /// thresholds are met. Level 1 checks distance alone, while levels 2 to 20 need distance and
    /// score together. Ids outside 1 to 20 do nothing.
    /// </summary>
    public void LevelCompleteConditions()
    {
        switch (StaticVariables.levelId)
        {
            case 1:
                if (StaticVariables.distance >= levelDistance)
                {
                    StaticVariables.isLevelCompleted = true;

                }
                break;
            case 2:
                // Both conditions are inclusive. For example, on level 3 (4000 and 200), distance
                // 4100 with score 150 fails, while 4000 with 200 passes.
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score>=LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                 }
                break;
            case 3:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score>=LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 4:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score>=LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 5:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 6:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 7:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 8:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 9:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 10:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 11:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 12:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 13:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 14:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 15:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 16:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 17:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 18:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 19:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
            case 20:
                if (StaticVariables.distance >= levelDistance && StaticVariables.Score >= LevelPoints)
                {
                    StaticVariables.isLevelCompleted = true;
                }
                break;
        }
    }

    //Each level Init
    public void LevelIntialize()
    {
        // Levels is indexed from zero, so level id N activates Levels[N-1]. For example, id 8
        // activates Levels[7], and Levels must be at least as long as the highest id used.
        // TotalTime is copied from targetTime after targetTime is set in each case, so both begin
        // equal.
        switch (StaticVariables.levelId)
        {
            case 1: //Level 1
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 120;
                levelDistance = 2000;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 2:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 120;
                levelDistance = 3000;
                LevelPoints = 100;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 3 ://Level 3
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 180;
                levelDistance = 4000;
                LevelPoints = 200;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 4:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 180;
                levelDistance = 5000;
                LevelPoints = 300;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 5:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 240; 
                levelDistance = 7000;
                LevelPoints = 500;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 6:// Level 6
                StaticVariables.targetTime = 240;
                levelDistance = 8000;
                LevelPoints = 600;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 7://Level 7
                StaticVariables.targetTime = 240;
                levelDistance = 9000;
                LevelPoints = 700;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 8: //Level 8
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 300;
                levelDistance = 11000;
                LevelPoints = 1000;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 9://Level 9
                StaticVariables.targetTime = 300;
                levelDistance = 12000;
                LevelPoints = 1200;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 10://Level 10
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 320;
                levelDistance = 15000;
                LevelPoints = 1500;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 11:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                // Levels 11 to 20 set crash and pass-through limits instead of distance and score,
                // leaving levelDistance and LevelPoints at whatever values they already hold.
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 14;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 12:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 14;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 13:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 2;
                StaticVariables.PassThroughCount = 9;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 14:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 2;
                StaticVariables.PassThroughCount = 8;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 15:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 17;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 16:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 18;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 17:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 14;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 18:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 12;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 19:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 3;
                StaticVariables.PassThroughCount = 20;
                StaticVariables.targetTime = 180;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
            case 20:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.NoOfCrashes = 1;
                StaticVariables.PassThroughCount = 20;
                StaticVariables.targetTime = 100;
                StaticVariables.TotalTime = StaticVariables.targetTime;
                break;
        }
    }

    /// <summary>
    /// For levels 1 to 10 the numbers are literal text that mirrors the values in LevelIntialize,
    /// so a change to a target there has to be repeated here. Levels 11 to 20 build the text from
    /// levelDistance and LevelPoints at call time.
    /// </summary>
    public void TargetTextDisplay()
    {
        switch (StaticVariables.levelId)
        {
            case 1:
                TargetText.text = "Cover 2000 Meters distance in given Time";
                break;
            case 2:
                TargetText.text = "Cover 3000 Meters distance and Score 100 in given Time";
                break;
            case 3:
                TargetText.text = "Cover 4000 Meters distance and Score 200 in given Time";
                break;
            case 4:
                TargetText.text = "Cover 5000 Meters distance and Score 300 in given Time";
                break;
            case 5:
                TargetText.text = "Cover 7000 Meters distance and Score 500 in given Time";
                break;
            case 6:
                TargetText.text = "Cover 8000 Meters distance and Score 600 in given Time";
                break;
            case 7:
                TargetText.text = "Cover 9000 Meters distance and Score 700 in given Time";
                break;
            case 8:
                TargetText.text = "Cover 11000 Meters distance and Score 1000 in given Time";
                break;
            case 9:
                TargetText.text = "Cover 12000 Meters distance and Score 1200 in given Time";
                break;
            case 10:
                TargetText.text = "Cover 15000 Meters distance and Score 1500 in given Time";
                break;
            case 11:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 12:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 13:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 14:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 15:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 16:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 17:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 18:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 19:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
            case 20:
                TargetText.text = "Cover " + levelDistance + " Meters distance and Score " + LevelPoints + " in given Time";
                break;
        }
    }


    /// <summary>
    /// The first five entries are kept in place but made invisible and unclickable, so they must
    /// each carry an Image and a Button. Entries from index 5 on are deactivated entirely;
    /// GameControlsEnable reverses both.
    /// </summary>
    public void GameControlsDisable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 5)
            {
                GameControls[i].GetComponent<Image>().enabled = false;
                GameControls[i].GetComponent<Button>().interactable = false;
            }

            else
                GameControls[i].SetActive(false);
        }
    }
    public void GameControlsEnable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 5)
            {
                GameControls[i].GetComponent<Image>().enabled = true;
                GameControls[i].GetComponent<Button>().interactable = true;
            }

            else
                GameControls[i].SetActive(true);
        }
    }

    /// <summary>
    /// Freezes the game, turns off steering-wheel input if that mode is on, then shows at most one
    /// ad. A Unity Ads video is tried first, and the AdMob interstitial is shown only when no video
    /// is ready.
    /// </summary>
    public void PauseGame()
    {
        
        PauseScreen.SetActive(true);
        Time.timeScale = 0;

        if (StaticVariables.SteerControlActive)
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;

        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
            return;
        }

        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
            return;
        }
    }
    /// <summary>
    /// Restores time and controls, and turns steering-wheel input back on only if that mode was
    /// active, undoing what PauseGame switched off.
    /// </summary>
    public void ResumeGame()
    {
        PauseScreen.SetActive(false);
        Time.timeScale = 1;
        GameControlsEnable();
        if (StaticVariables.SteerControlActive)
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
    }
    public void RestartGame()
    {
        // Reloads the current scene by index, so Start runs again and picks new random skybox and
        // start position.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Next()
    {
        // Scene names must match scenes included in the build.
        Application.LoadLevel("LevelSelection");
    }
    public void Home() //Main menu
    {
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Flips the saved mute flag and updates the button sprite. Unmuting also resumes the global
    /// AudioListener.
    /// </summary>
    public void SoundBtn()
    {
        if (StaticVariables.audioMute)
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

    /// <summary>
    /// Each press applies the mode for the current index, then advances it: 0 enables
    /// steering-wheel input, 1 enables accelerometer tilt, and 2 disables both for left/right
    /// buttons. The sprite set in each branch is the one tied to the mode the next press selects.
    /// Each branch looks up the object tagged "Player" again, so exactly one such object with an
    /// RCCCarControllerV2 must exist.
    /// </summary>
    public void changeControl()
    {
        if (control == 0)
        {
            ControlBtn.GetComponent<Image>().sprite = Tilt;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            StaticVariables.SteerControlActive = true;

        }
        else if (control == 1) //tilt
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
        control++;
        // Wraps after mode 2, so the third press returns the index to 0.
        if (control == 3)
        {
            control = 0;
        }
    }

    public void RateUS()
    {
        // Opens the store page in the device's browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    /// <summary>
    /// Pauses and shows the rewarded-ad prompt; it must be closed with RewardedAdNO or
    /// RewardedAdYes to resume time.
    /// </summary>
    public void RewardedAdShow()
    {
        Time.timeScale = 0;
        RewardAdScreen.SetActive(true);
    }
    public void RewardedAdNO()
    {
        Time.timeScale = 1;
        RewardAdScreen.SetActive(false);
        // Declining the ad ends the run by raising the fall game-over flag for other code to act
        // on.
        StaticVariables.GameOverFall = true;
    }
    public void RewardedAdYes()
    {
        Time.timeScale = 1;
        RewardAdScreen.SetActive(false);
        // Needs an AdManager component on this same GameObject; GetComponent returns null
        // otherwise and the call throws.
        gameObject.GetComponent<AdManager>().ShowAd();
    }
    public void TargetPanelON()
    {
        Time.timeScale = 0;
        TargetPanel.SetActive(true);
        // Fills the target text after showing the panel, using whatever levelDistance and
        // LevelPoints hold at this moment.
        TargetTextDisplay();
    }
    public void TargetYes()
    {
        Time.timeScale = 1;
        TargetPanel.SetActive(false);    
    }

    public void RainSnowSelection()
    {

        // Takes the Player's eighth and ninth children as the rain and snow objects, so the Player
        // hierarchy must have at least nine children in that order. They are stored here but not
        // switched on or off.
        RainSnowlist[0] = GameObject.FindGameObjectWithTag("Player").transform.GetChild(7).gameObject;
        RainSnowlist[1] = GameObject.FindGameObjectWithTag("Player").transform.GetChild(8).gameObject;
        int skyboxIndex;
        if (StaticVariables.EnvSelection != 2)
        {
            // Random.Range with ints excludes the maximum, so this yields 0 or 1, while the call
            // for environment 2 always yields 0 and pins the skybox to Skyboxes[0].
            skyboxIndex = Random.Range(0, 2);
        }
        else
        {
            skyboxIndex = Random.Range(0, 1);
        }

        RenderSettings.skybox = Skyboxes[skyboxIndex];
    }

    public void EnvironmentChange()
    {
        if (StaticVariables.EnvSelection == 2)
        {
            // Environment 2 replaces the first five material slots with EnvMaterial[0] and
            // environment 3 with EnvMaterial[1]; any other selection keeps the original materials.
            // The renderer must have at least five materials.
            mats[0] = mats[1] = mats[2] = mats[3] = mats[4] = EnvMaterial[0];

        }
        
        if (StaticVariables.EnvSelection == 3)
        {
            mats[0] = mats[1] = mats[2] = mats[3] = mats[4] = EnvMaterial[1];
        }
        
        //set
        MainEnvironment.GetComponent<Renderer>().materials = mats;
    }

    /// <summary>
    /// The integer range 0 to 4 excludes 4, giving a start point in LevelPositions[0..3]. The same
    /// index sets both position and rotation so the vehicle faces that spawn's direction. The
    /// vehicle moved is the camera's Vehicles entry at SelectionIndex, so that list must line up
    /// with the vehicle selection.
    /// </summary>
    public void RandomStartPos()
    {
        int rand = Random.Range(0, 4);
        RccCamera.GetComponent<RCCCarCamera>().Vehicles[StaticVariables.SelectionIndex].transform.position
            = LevelPositions[rand].transform.position;
        RccCamera.GetComponent<RCCCarCamera>().Vehicles[StaticVariables.SelectionIndex].transform.rotation
            = LevelPositions[rand].transform.rotation;
    }
}
