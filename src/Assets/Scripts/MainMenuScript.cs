/*
 * Runs the main menu. Start sets up AdMob, resets time and the listener pause, and matches the
 * music and the sound icon to the shared mute flag. When StaticVariables.SplashBool is set, a
 * loading overlay shows for four seconds before Loading hides it. The other public methods handle
 * buttons: play, store links, an exit confirmation and a sound toggle.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenuScript : MonoBehaviour {
	public GameObject LoadingScreen;
	public GameObject ExitDialog;
	public GameObject Sound;
	public Sprite SoundOn;
	public Sprite SoundOff;
	AudioSource audio;
	float num = 9000000;
	// Use this for initialization
	void Start () {
		AudioListener.pause = false;

        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID"); //ADMOB -------------------------------
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();

		Time.timeScale = 1;
		audio = GetComponent<AudioSource > ();
		// Menu music keeps playing even while the global listener is paused.
		audio.ignoreListenerPause = true;
		if(StaticVariables.audioMute == true)
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image>().sprite = SoundOff;
		}
		else
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			Sound.GetComponent<Image>().sprite = SoundOn;
		}

		// On the splash path, an interstitial shows only if one has already loaded; the overlay
		// shows either way.
		if (StaticVariables.SplashBool)
		{
			if (admob.Admob.Instance().isInterstitialReady())
			{
				admob.Admob.Instance().showInterstitial();
			}
			LoadingScreen.SetActive(true);
			Invoke ("Loading", 4f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Play()
	{
		// Play loads the next scene in build order.
		Application.LoadLevel (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void MoreApps()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void RateUS()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trafficracer3d");
	}

	public void PakHillTruck()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.hilltrucksim&hl=en");
	}

	public void ExitBtn()
	{
		ExitDialog.SetActive(true);
	}
	/// <summary>
	/// Exit takes two steps: ExitBtn opens the dialog, YesBtn quits and NoBtn closes it.
	/// </summary>
	public void YesBtn()
	{
		Application.Quit();
	}
	public void NoBtn()
	{
		ExitDialog.SetActive(false);
	}

	public void SoundBtn()
	{
		// Toggles this source and the shared flag together, so the next scene reads the same
		// choice.
		if(StaticVariables.audioMute == true)
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			Sound.GetComponent<Image>().sprite = SoundOn;
		}
		else
		{
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image>().sprite = SoundOff;
		}
	}

	public void Loading()
	{
        Debug.Log("MainMenuLoading");
		LoadingScreen.SetActive (false);
	}
}
