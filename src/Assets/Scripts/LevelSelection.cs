/*
 * Runs the level-selection screen. Start reads the saved count of unlocked levels, treats 0 as 1,
 * hides that many lock icons and enables only the matching level buttons. Each level button checks
 * the saved unlock count, records the choice in PlayerPrefs and in StaticVariables.levelId, and
 * calls Loading. Loading shows a loading image, tries to play an ad, then loads the "TimeMode"
 * scene four seconds later. The same audio-mute and ad setup as the other menus runs on start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
    public GameObject[] LevelButtons;
    public GameObject[] Locks;
    int unlockedLevels;
    public GameObject loadingIMG;
    public GameObject[] SceneObjects;
    AudioSource audio;
    static int LevelCounterLevelSel;

	// Use this for initialization
	void Awake () 
    {
		
	}
    void Start()
    {
        AudioListener.pause = false;
        audio = GetComponent<AudioSource>(); 
        // The menu music plays even when the global listener is paused.
        audio.ignoreListenerPause = true;
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID"); //ADMOB -------------------------------
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();
        // Time scale is reset because gameplay may have left it at 0, and the delayed call in
        // Loading depends on scaled time.
        Time.timeScale = 1;
        if (StaticVariables.audioMute == true)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
        }
		// A missing key reads as 0, so a first run becomes one unlocked level and is saved.
		unlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
			PlayerPrefs.SetInt ("UnlockedLevels", unlockedLevels);
        }
        // Locks needs at least unlockedLevels entries, and LevelButtons needs at least MaxLevels
        // entries.
        for (int i = 0; i < unlockedLevels; i++)
        {
            if (i < unlockedLevels)
            {
                Locks[i].SetActive(false);
            }
        }

        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            if (i < unlockedLevels)
            {
                LevelButtons[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                LevelButtons[i].GetComponent<Button>().enabled = false;
            }     
        }
    }
    public void Loading()
    {
        loadingIMG.SetActive(true);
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
        // The four-second delay uses scaled time, so it only runs out while timeScale is above
        // zero.
        Invoke("GamePlayLoad", 4f);
    }
	public void GamePlayLoad() 
    {
        // levelId, set by the level button before this, carries the choice into the next scene.
        Application.LoadLevel("TimeMode");

    }
	public void LevelOne()
	{
		// Pressing the button does nothing unless the saved unlock count reaches this level's
		// number.
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 1)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 1);
		// GameManager.LevelIntialize switches on this value to pick the level's limits.
		StaticVariables.levelId = 1;
        Loading();
	}
	public void LevelTwo()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 2)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 2);
		StaticVariables.levelId = 2;
        Loading();
	}

	public void LevelThree()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 3)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 3);
		StaticVariables.levelId = 3;
        Loading();
	}
	public void LevelFour()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 4)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 4);
		StaticVariables.levelId = 4;
        Loading();
	}

	public void LevelFive()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 5)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 5);
		StaticVariables.levelId = 5;
        Loading();
	}
	public void LevelSix()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 6)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 6);
		StaticVariables.levelId = 6;
        Loading();
	}
	public void LevelSeven()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 7)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 7);
		StaticVariables.levelId = 7;
        Loading();
	}
	public void LevelEight()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 8)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 8);
		StaticVariables.levelId = 8;
        Loading();
	}

	public void LevelNine()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 9)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 9);
		StaticVariables.levelId = 9;
        Loading();
	}
	public void LevelTen()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 10;
        Loading();
	}
	public void LevelEleven()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		// From level eleven through fifteen, the guard and the saved SelectedLevel both use 10,
		// while levelId takes the button's own number.
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 11;
        Loading();
	}
	public void LevelTwelve()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 12;
        Loading();
	}
	public void LevelThirteen()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 13;
        Loading();
	}

	public void LevelFourteen()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 14;
        Loading();
	}

	public void LevelFifteen()
	{
		int unlock = PlayerPrefs.GetInt ("UnlockedLevels");
		if (unlock < 10)
			return;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		StaticVariables.levelId = 15;
        Loading();
	}
	public void backbtnfun()
	{
		// Goes back to the scene one position earlier in the build order.
		Application.LoadLevel (SceneManager.GetActiveScene ().buildIndex - 1);
	}
	
	void ObjectsDisable()
	{
		for (int i = 0; i < SceneObjects.Length; i++) 
		{
			SceneObjects [i].SetActive (false);
		}
	}

    public static bool oneTime = true;

}
