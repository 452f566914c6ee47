// Stand-ins for the ad SDKs (AdMob, Heyzap, Unity Ads, Vungle, StartApp, Google Mobile Ads). There is
// no network here: ADS_FILL=1 (or AdFill.on, set by a test) gives every network an ad to load, else none.
// A load makes that network's ad ready; a show uses it up and prints what was shown.
using System;
using System.Collections.Generic;

public static class AdFill
{
    public static bool on = Environment.GetEnvironmentVariable("ADS_FILL") == "1";

    internal static bool Show(string network, string kind, ref bool ready)
    {
        Console.WriteLine(ready ? $"[Ads] {network} {kind} shown" : $"[Ads] {network} {kind}: no ad");
        var shown = ready;
        ready = false;
        return shown;
    }

    internal static void Report(string line) => Console.WriteLine($"[Ads] {line}");

    internal static void Reset()
    {
        on = false;
        admob.Admob.instance = null;
        Heyzap.HZInterstitialAd.ready = Heyzap.HZIncentivizedAd.ready = StartApp.StartAppWrapper.ready = false;
        Heyzap.HZIncentivizedAd.listener = null;
        UnityEngine.Advertisements.Advertisement.initialized = false;
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        Vungle.loaded.Clear();
    }
}

namespace admob
{
    public class AdSize
    {
        readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50), MediumRectangle = new AdSize(300, 250);
        public override string ToString() => $"{width}x{height}";
    }

    public enum AdPosition { TOP_LEFT, TOP_CENTER, MIDDLE_LEFT, BOTTOM_CENTER }

    public class Admob
    {
        internal static Admob instance;
        bool interstitial, rewarded;

        public static Admob Instance() => instance ??= new Admob();
        public void initAdmob(string bannerId, string interstitialId) => AdFill.Report("AdMob started");
        /// <summary>
        /// The ad is ready as soon as this returns; the real SDK loads over the network and reports
        /// ready only later.
        /// </summary>
        public void loadInterstitial() => interstitial = AdFill.on;
        public bool isInterstitialReady() => interstitial;
        public void showInterstitial() => AdFill.Show("AdMob", "interstitial", ref interstitial);
        public void loadRewardedVideo(string adUnitId) => rewarded = AdFill.on;
        public bool isRewardedVideoReady() => rewarded;
        public void showRewardedVideo() => AdFill.Show("AdMob", "rewarded video", ref rewarded);
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) => AdFill.Report($"AdMob banner {name} {size} shown at {position}");
        public void removeBanner(string name) => AdFill.Report($"AdMob banner {name} removed");
        public void showNativeBannerRelative(AdSize size, AdPosition position, int marginY, string adUnitId, string name) => AdFill.Report($"AdMob native banner {name} {size} shown at {position}");
        public void removeNativeBanner(string name) => AdFill.Report($"AdMob native banner {name} removed");
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 1;
        public static void Start(string publisherId, int flags) => AdFill.Report("Heyzap started");
    }

    public static class HZInterstitialAd
    {
        internal static bool ready;
        public static void Fetch() => ready = AdFill.on;
        public static bool IsAvailable() => ready;
        public static void Show() => AdFill.Show("Heyzap", "interstitial", ref ready);
    }

    /// <summary>Rewarded video: the listener hears each fetch's outcome and each completed view.</summary>
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        internal static bool ready;
        internal static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
        public static bool IsAvailable() => ready;

        public static void Fetch()
        {
            ready = AdFill.on;
            listener?.Invoke(ready ? "available" : "fetch_failed", "");
        }

        public static void Show()
        {
            if (AdFill.Show("Heyzap", "rewarded video", ref ready)) listener?.Invoke("incentivized_result_complete", "");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Unity Ads loads by itself: an ad is ready whenever it is initialized and has fill.</summary>
    public static class Advertisement
    {
        internal static bool initialized;
        /// <summary>What a shown ad reports to its callback; a test may set another outcome.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
            initialized = true;
            AdFill.Report("Unity Ads started");
        }

        public static bool IsReady() => initialized && AdFill.on;
        /// <summary>
        /// The placement id is ignored here, so every placement is ready at once; Unity Ads answers
        /// IsReady for each placement separately.
        /// </summary>
        public static bool IsReady(string placementId) => IsReady();
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            var ready = IsReady();
            var shown = AdFill.Show("Unity Ads", placementId, ref ready);
            options?.resultCallback?.Invoke(shown ? result : ShowResult.Failed);
        }
    }
}

public static class Vungle
{
    internal static readonly HashSet<string> loaded = new HashSet<string>();
    public static void init(string appId, string[] placements) => AdFill.Report("Vungle started");
    /// <summary>
    /// The placement becomes available the moment loadAd returns; the Vungle SDK loads over the
    /// network and makes it available later.
    /// </summary>
    public static void loadAd(string placementId) { if (AdFill.on) loaded.Add(placementId); }
    public static bool isAdvertAvailable(string placementId) => loaded.Contains(placementId);

    public static void playAd(string placementId)
    {
        var ready = loaded.Remove(placementId);
        AdFill.Show("Vungle", "interstitial", ref ready);
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        internal static bool ready;
        public static void init() => AdFill.Report("StartApp started");
        public static void loadAd() => ready = AdFill.on;
        public static void showAd() => AdFill.Show("StartApp", "interstitial", ref ready);
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdLoader
    {
        readonly string adUnitId;
        AdLoader(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => AdFill.Report($"AdMob native ad {adUnitId} requested");

        public class Builder
        {
            readonly string adUnitId;
            public Builder(string adUnitId) { this.adUnitId = adUnitId; }
            /// <summary>
            /// The template id is dropped, and LoadAd only prints a line; the Google Mobile Ads
            /// loader requests ads for the registered template ids and reports results through
            /// events.
            /// </summary>
            public Builder ForCustomNativeAd(string templateId) => this;
            public AdLoader Build() => new AdLoader(adUnitId);
        }
    }
}
