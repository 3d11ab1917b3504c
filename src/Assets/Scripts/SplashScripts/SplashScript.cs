using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using admob;

public class SplashScript : MonoBehaviour
{
    public GameObject Loading;

    // Start is called before the first frame update
    void Start()
    {
        /// Initialize AdMob Plugin
        admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        /// Create Banner  
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        /// Creat InterstitialAd
        admob.Admob.Instance().loadInterstitial();
        // Unity Ads is initialized only here, before later scenes query Advertisement.IsReady.
        UnityEngine.Advertisements.Advertisement.Initialize("UNITY_ADS_GAME_ID");

        StaticVariables.SplashBool = true;

        // Restores normal time, since WaitForSeconds below runs on scaled time.
        Time.timeScale = 1;


        StartCoroutine(LoadMainMenu());
        
        

      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LoadMainMenu()
    {
        yield return new WaitForSeconds(2); //loading delay simulation
        // Loads the next scene in build order, so the main menu must follow the splash.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    } 
}
