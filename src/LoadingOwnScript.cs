/*
 * Drives a loading overlay and its ads. Outside the "Game" scene, it hides the overlay after 6.2
 * seconds, shows a medium banner meanwhile, and shows an interstitial at 5.5 seconds when
 * GameManager.instance.startOfGame is set. Inside "Game", it hides the overlay at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingOwnScript : MonoBehaviour {

    // Use this for initialization
	void Start () {
        admob.Admob.Instance().loadInterstitial();
        if (SceneManager.GetActiveScene().name != "Game")
        {
            this.Invoke("HideLoading", 6.2f);                                       // Hide Loading With 6.2 Seconds Delay

            if (GameManager.instance.startOfGame)
            {
                
                // This fires 0.7 seconds before HideLoading.
                this.Invoke("ShowAds", 5.5f);                                           // Show Ads
            }

            admob.Admob.Instance().removeBanner("defaultBanner");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");  
        }
        else if (SceneManager.GetActiveScene().name == "Game")
        {
            HideLoading();
        }
	}

    // Ads
    private void ShowAds()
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

    private void HideLoading()
    {
        // In "Game" the banner is left as the gameplay scene placed it.
        if(SceneManager.GetActiveScene().name != "Game")
        {
            admob.Admob.Instance().removeBanner("defaultBanner");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");  
        }
        GetComponent<Animator>().SetTrigger("Hide Loading");
    }

}
