/*
 * Initializes five ad SDKs in Awake (AdMob, Unity Ads, Heyzap, StartApp and Vungle) and preloads
 * an interstitial or video from most of them, so later show calls find an ad cached. It then
 * offers one show method per network, plus three fallback chains for game over, level complete and
 * pause. Most show calls are followed at once by a new load or fetch on the same network, so the
 * next request has something ready. Each fallback chain checks readiness network by network in a
 * fixed order. It ends with StartApp, which is shown without any readiness check. The instance
 * state is the configured IDs and the once flag.
 */
using System.Collections.Generic;
using UnityEngine;
using StartApp;
using GoogleMobileAds;
using GoogleMobileAds.Api;

using Heyzap;
using UnityEngine.Advertisements;

public class GambitADS : MonoBehaviour
{

    /// <summary>
    /// Identifiers set in the Inspector. Awake hands them to the SDKs, so they must be assigned
    /// before this component wakes.
    /// </summary>
    public string unityID;
    public string admobBannerID, admobInterID;
    public string heyzapId;
    public string vungleAppID;
    /// <summary>
    /// Used both at init and in VungleAD and the fallback chains, which play and reload this single
    /// placement.
    /// </summary>
    public string vunglePlacementID;


    public string AdmobRewarded;
    /// <summary>
    /// Set true whenever GameOverAds or LevelCompleteAds shows an ad from any branch; PauseGameAds
    /// leaves it untouched.
    /// </summary>
    bool once;
    // Start is called before the first frame update
    void Awake()
    {
        // Requests the AdMob rewarded video that MoveBus.ViewAd later checks with
        // isRewardedVideoReady.
        admob.Admob.Instance().loadRewardedVideo(AdmobRewarded);

        // Admob
        admob.Admob.Instance().initAdmob(admobBannerID, admobInterID);
      

        // Preloads the AdMob interstitial so isInterstitialReady can already be true on the first
        // fallback chain call.
        admob.Admob.Instance().loadInterstitial();



        //Unity
        Advertisement.Initialize(unityID);



        //Heyzap
        HeyzapAds.Start(heyzapId, HeyzapAds.FLAG_NO_OPTIONS);
        // Both Heyzap formats are fetched; the incentivized one is what MoveBus.ViewAd tests with
        // IsAvailable.
        HZInterstitialAd.Fetch();
        HZIncentivizedAd.Fetch();



        //startApp
        StartAppWrapper.init();

        //Vungle

        Dictionary<string, bool> placementID = new Dictionary<string, bool>()
        {
            {vunglePlacementID,false }
        };

        // Vungle.init takes a string array, so the dictionary keys are copied into one; with a
        // single placement the array has one element. A null vunglePlacementID would make the
        // dictionary initializer above throw.
        string[] placements = new string[placementID.Keys.Count];
        placementID.Keys.CopyTo(placements,0);

        Vungle.init(vungleAppID, placements);

        // Loads the placement immediately so VungleAD and the fallback chains can find it
        // available.
        Vungle.loadAd(vunglePlacementID);






    }
    private void Start()
    {
        // Load, show, then load again: an ad appears at scene start and another is cached for
        // StartApp() or a fallback chain.
        StartAppWrapper.loadAd(); //loading of starapp ad on start
        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();
      
    }

    private void LoadCustomNativeTemplateAd()
    {
        // Create an ad loader to load custom native ads.
        AdLoader adLoader = new AdLoader.Builder(string.Empty).ForCustomNativeAd(string.Empty).Build();

        // Load an ad.
        adLoader.LoadAd(new AdRequest.Builder().Build());
    }


    /// <summary>
    /// Shows without checking isInterstitialReady, unlike the fallback chains, then requests the
    /// next interstitial.
    /// </summary>
    public void AdmobInter()
    {
        admob.Admob.Instance().showInterstitial();
        admob.Admob.Instance().loadInterstitial();
    }
    public void AdmobBanner()
    {
        // The banner is registered under the name "defaultBanner", which MoveBus.Start removes and
        // re-adds at the top left.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
    public void AdmobNative()
    {
        // A 640 by 350 native banner at the bottom centre, named "Banner" so RemoveAdmobNative can
        // remove it by that name.
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(640, 350), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "Banner");
    }
    public void RemoveAdmobNative()
    {
        admob.Admob.Instance().removeNativeBanner("Banner");
    }

    //Unity
    public void Unity()
    {
        // Shows Unity's default placement without an IsReady check.
        Advertisement.Show();

    }
    //Heyzap
    public void Heyzap()
    {
        HZInterstitialAd.Show();
        HZInterstitialAd.Fetch();
    }

    //StartApp
    public void StartApp()
    {
        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();
    }


    //VungleAD
    public void VungleAD()
    {
        Vungle.playAd(vunglePlacementID);
        Vungle.loadAd(vunglePlacementID);
    }



    //ADS PREFERANCE

    public void GameOverAds()
    {
        // Game-over order is Heyzap, AdMob, Unity, Vungle, then StartApp. For example, if Heyzap
        // has nothing cached but AdMob is ready, the AdMob interstitial is shown and reloaded.
        if (global::Heyzap.HZInterstitialAd.IsAvailable())
        {
            global::Heyzap.HZInterstitialAd.Show();
            global::Heyzap.HZInterstitialAd.Fetch();
            once = true;
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
            once = true;
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
            once = true;
        }
        else if (Vungle.isAdvertAvailable(vunglePlacementID))
        {
            Vungle.playAd(vunglePlacementID);
            Vungle.loadAd(vunglePlacementID);
            once = true;
        }
        else
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();
            once = true;
        }
    }

    public void LevelCompleteAds()
    {
        // Level-complete order is Unity, Vungle, AdMob, Heyzap, then StartApp as the unconditional
        // last resort.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            once = true;
        }
        else if (Vungle.isAdvertAvailable(vunglePlacementID))
        {
            Vungle.playAd(vunglePlacementID);
            Vungle.loadAd(vunglePlacementID);
            once = true;
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
            once = true;
        }
        else if (global::Heyzap.HZInterstitialAd.IsAvailable())
        {
            global::Heyzap.HZInterstitialAd.Show();
            global::Heyzap.HZInterstitialAd.Fetch();
            once = true;
        }
        else
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();
            once = true;
        }

    }

    public void PauseGameAds()
    {
        // Same order as LevelCompleteAds, but no branch sets once.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }
        else if (Vungle.isAdvertAvailable(vunglePlacementID))
        {
            Vungle.playAd(vunglePlacementID);
            Vungle.loadAd(vunglePlacementID);

        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();

        }
        else if (global::Heyzap.HZInterstitialAd.IsAvailable())
        {
            global::Heyzap.HZInterstitialAd.Show();
            global::Heyzap.HZInterstitialAd.Fetch();

        }
        else
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();

        }
    }



}
