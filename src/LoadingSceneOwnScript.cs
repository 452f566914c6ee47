/*
 * Preloads the "Game" scene in the background and holds its activation back. Start schedules
 * ShowInterstitial at 5.5 seconds and LoadGame at 6.25 seconds. LoadGame activates the scene at
 * once if progress has reached 0.9, the value Unity reports while a load waits for activation.
 * Otherwise it sets canLoadSelf so that Update activates the scene on the first frame progress
 * reaches 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneOwnScript : MonoBehaviour {

    private AsyncOperation ao;
    private bool canLoadSelf;

    // Use this for initialization
    void Start () {
        admob.Admob.Instance().loadInterstitial();
        ao = SceneManager.LoadSceneAsync("Game");
        ao.allowSceneActivation = false;
        StartCoroutine(LoadLevelAsync());

        this.Invoke("LoadGame", 6.25f);

        
        this.Invoke("ShowInterstitial", 5.5f);

        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");  
    }

    void ShowInterstitial()
    {
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        else
        {
            StartApp.StartAppWrapper.loadAd();
            StartApp.StartAppWrapper.showAd();
        }
    }

	// Update is called once per frame
	void Update () {

        if (canLoadSelf && ao.progress == 0.9f)        
        {
            // Cleared so that activation is requested only once.
            canLoadSelf = false;
            ao.allowSceneActivation = true;
        }

    } 

    void LoadGame()
    {
            if (ao.progress == 0.9f)        
            {
                ao.allowSceneActivation = true;
            }
            else
            {
            canLoadSelf = true;
            }
    }

    IEnumerator LoadLevelAsync()
    {
        yield return new WaitForSecondsRealtime(0f);

        ao.allowSceneActivation = false;

        yield return null;
    }

}
