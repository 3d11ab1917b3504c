/*
 * Asks Unity Ads for the rewardedVideo placement and, when one is ready, shows it with
 * HandleShowResult as the callback, which then sets StaticVariables from the outcome; with no
 * ready ad, GameOverFall is set at once and no callback follows.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    //Rewarded video: 30 seconds more when watched, the run ends otherwise
    public void ShowAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            StaticVariables.GameOverFall = true;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                StaticVariables.targetTime += 30;
                break;
            case ShowResult.Skipped:
            case ShowResult.Failed:
                StaticVariables.GameOverFall = true;
                break;
        }
    }
}
