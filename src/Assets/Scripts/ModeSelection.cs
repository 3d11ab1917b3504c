/*
 * Runs the mode-selection menu. On start it sets up an AdMob banner and interstitial, unpauses
 * audio and applies the stored mute setting to its own AudioSource. The free and endless buttons
 * show a loading image, try a Unity Ads video first and an AdMob interstitial second, then load
 * their scene after four seconds. The time and back buttons load their scenes at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using admob;


public class ModeSelection : MonoBehaviour
{
    public GameObject loadingIMG;

    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        AudioListener.pause = false;

        /// Initialize AdMob Plugin
        admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        /// Create Banner  
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        /// Creat InterstitialAd
        admob.Admob.Instance().loadInterstitial();
        

        audio = GetComponent<AudioSource>();
        // Lets this source keep playing even when AudioListener.pause is set.
        audio.ignoreListenerPause = true;


        // Both branches write back the value they tested, so audioMute is unchanged and the source
        // simply mirrors it.
        if(StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FreeModeButton()
    {
        LoadingFreeMode();
        

    }

    public void TimeModeButton()
    {
        Application.LoadLevel("LevelSelection");
    }

    public void EndlessModeButton()
    {
        LoadingEndlessMode();
        
    }

    public void BackBtn()
    {
        // Loads the scene one build index below the current one, so the scene order in the build
        // settings matters.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void LoadingFreeMode()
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
        // The scene loads 4 s later whether or not an ad was shown or has finished.
        Invoke("FreeModeScene", 4f);
    }

    public void LoadingEndlessMode()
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
        Invoke("EndlessModeScene", 4f);
    }

    public void EndlessModeScene()
    {
        Application.LoadLevel("EndlessMode");
    }

    public void FreeModeScene()
    {
        Application.LoadLevel("FreeMode");
    }
}
