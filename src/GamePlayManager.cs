using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;

/// <summary>
/// Drives one level of play: places the chosen bus and both stations from per-level arrays, runs
/// pause, resume, fail and complete, rotates interstitial ads and pays cash for rewarded videos.
/// </summary>
public class GamePlayManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; any later one leaves it as it is, so a second copy in the
    /// scene never takes over.
    /// </summary>
    public static GamePlayManager instance;                             // Static Access

    public GameObject[] Buses;                                         // Bus array
    /// <summary>
    /// This and the three station arrays are indexed by GameManager.instance.levelToLoad, so each
    /// needs an entry at every level index that can be loaded.
    /// </summary>
    public Transform[] busSpawnPoints;                                   // For Bus Spawn
    public Transform[] dropStationPoints;                               // For Drop Station
    public Transform[] pickStationPoints;                              // For Pick Station

    public Transform[] stopPointsPositions;                            // For Stops

    public GameObject stationPickGO, stationDropGO, stopGO;                 // For Pick, Drop and Stops


    public Animator FailPanelAniamtor;                               // To Check For Level Fail
    public Animator CompletePanelAnimator;                        // To Check For Level Complete
    public Animator PausePanelAnimator;                          // For Pausing The Game

    private bool beepWasPlaying;                               // If Beep Is Playing
    private bool sirenWasPlaying;                             // If Siren Is Playing
    public bool gameIsStarted;                                  // If The Game Is Playing

    public DOTweenAnimation resumeBtn;                                  // Resume Button
    public DOTweenAnimation restartBtn;                                // Restart Button
    public DOTweenAnimation homeBtn;                                  // Home Button

    public Text cashEarned;                                          // For Cash

    private bool heyzaponce;                                       //For Ads
    public Animator adsNotAvailable;

    public GameObject loadingPanel;                                  // For Loading Panel

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Marks that a play session has started; LoadingOwnScript only schedules its own
        // interstitial while this flag is true.
        GameManager.instance.startOfGame = true;                         // Setting This True

        // A restart reloads this scene straight away, so the loading panel is hidden here instead
        // of being left to play out again.
        if (GameManager.instance.gameIsRestarted)                       // If Game Is Restarted
        {
            GameManager.instance.gameIsRestarted = false;               // Resetting The Restart Flag
            loadingPanel.SetActive(false);                                       // Disbaling Loading Panel
        }

        // Bus Selection Configuraton

        Buses[GameManager.instance.selectedBus + 1].SetActive(true);          // Enabling The Bus
        // The bus index is selectedBus + 1, so Buses needs one more slot than there are selectable
        // buses; selectedBus 0 turns on Buses[1].
        Buses[GameManager.instance.selectedBus + 1].transform.position = busSpawnPoints[GameManager.instance.levelToLoad].position;                    // Target The Bus Spawn Positions
        Buses[GameManager.instance.selectedBus + 1].transform.rotation = busSpawnPoints[GameManager.instance.levelToLoad].rotation;

        // Station Drop Selection Configuration

        stationDropGO.transform.position = dropStationPoints[GameManager.instance.levelToLoad].position;                     // Target Station Drop Position
        stationDropGO.transform.rotation = dropStationPoints[GameManager.instance.levelToLoad].rotation;             // Target The Station Drop Rotation

        // Station Pick Selection Configuration

        stationPickGO.transform.position = pickStationPoints[GameManager.instance.levelToLoad].position;               // Target Station Pick Position
        stationPickGO.transform.rotation = pickStationPoints[GameManager.instance.levelToLoad].rotation;             // Target Station Pick Rotation

        // Enabling Station Pick And Station Drop

        stationPickGO.SetActive(true);                                   // Enable The Station Pick
        stationDropGO.SetActive(true);                                  // Enable The Station Drop

        // The camera follows whichever bus was just turned on; this must come after the bus is
        // placed or the camera starts at the wrong spot.
        FindObjectOfType<RCC_Camera>().playerCar = Buses[GameManager.instance.selectedBus + 1].transform;   // Selected Bus For Player's Bus
        ChangeCam();                                                      // Camera Distance And Height For This Bus

        admob.Admob.Instance().loadInterstitial();    // For Ads
        // The banner is removed and shown again under the same name each time its size or position
        // changes; this same pair recurs across the scenes.
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");  


    }

    // Fast Forwarding Function

    public void FastForwardAnim()
    {
        // Everything runs by Time.timeScale, so 8 plays physics, animation and scaled waits eight
        // times faster until NormalAnim puts it back to 1.
        Time.timeScale = 8f;                                  // Setting Time Scale At 8
    }

    // Normal Function

    public void NormalAnim()
    {
        Time.timeScale = 1f;                                 // Setting Time Scale At 1
    }

    // Change Cam Function

    private void ChangeCam()
    {

        // Camera distance and height are chosen per bus; any selectedBus other than 0, 1 or 2
        // keeps the camera's current values.
        if(GameManager.instance.selectedBus == 0)                 // If The Selected Bus Is Bus 1
        {
            FindObjectOfType<RCC_Camera>().TPSDistance = 3f;      // Change TPC Distance
            FindObjectOfType<RCC_Camera>().TPSHeight = 2f;      // Change TPC Height
        }
        else if(GameManager.instance.selectedBus == 1)                  // If The Selected Bus Is Bus 2
        {
            FindObjectOfType<RCC_Camera>().TPSDistance = 5f;      // Change TPC Distance
            FindObjectOfType<RCC_Camera>().TPSHeight = 3f;      // Change TPC Height
        }
        else if (GameManager.instance.selectedBus == 2)                  // If The Selected Bus Is Bus 3
        {
            FindObjectOfType<RCC_Camera>().TPSDistance = 3.6f;      // Change TPC Distance
            FindObjectOfType<RCC_Camera>().TPSHeight = 1.9f;      // Change TPC Height
        }



    }

    // Level Fail Function

    public void LevelFail()
    {
        // Turning Off Engine Sound

        FindObjectOfType<RCC_CarControllerV3>().minEngineSoundVolume = 0f;    // Setting Engine Sound To 0
        // Both engine volume bounds go to 0 to silence the engine; ResumeGame sets them back to
        // 0.05 and 0.85.
        FindObjectOfType<RCC_CarControllerV3>().maxEngineSoundVolume = 0f;    // Setting Engine Sound To 0

        TimerScript.instance.StopBeep();                                  // Stopping Beep
        TimerScript.instance.isTimeStarted = false;                     // Stopping Time

        NavigationGamePlay.instance.SirenSound.Stop();                 // Stopping Siren

        FailPanelAniamtor.gameObject.SetActive(true);                       // Enabling Level Fail Panel
        // The fail panel is turned on before the trigger is set so its Animator is active when the
        // trigger arrives.
        FailPanelAniamtor.SetTrigger("Show Fail Panel");                  // Setting Trigger For Animation

        // Each fail, complete and pause counts towards the ad rotation in AdsCondition.
        AdsCondition();                                                 // Ads Condition

         
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");  

    }

    // Level Complete Function

    public void LevelComplete()
    {

        // Turning Off Engine Sound

        FindObjectOfType<RCC_CarControllerV3>().minEngineSoundVolume = 0f;    // Setting Engine Sound To 0
        FindObjectOfType<RCC_CarControllerV3>().maxEngineSoundVolume = 0f;    // Setting Engine Sound To 0

        CompletePanelAnimator.gameObject.SetActive(true);                // Enabling The Panel
        // The complete panel uses the same trigger name as the fail panel, so its Animator must
        // have a "Show Fail Panel" trigger.
        CompletePanelAnimator.SetTrigger("Show Fail Panel");            // Animating The Panel

        // Saves the next level as unlocked; finishing level 3 writes "Level4" = 1, which
        // LevelManager reads back.
        PlayerPrefs.SetInt("Level" + (GameManager.instance.levelToLoad + 1), 1);          // Unlocking The Levels

        int currentCash = PlayerPrefs.GetInt("Cash");                 // Cash 

        // Each completion adds a flat 500 to the saved total; 1200 becomes 1700.
        currentCash += 500;                                         // Adding Cash
        PlayerPrefs.SetInt("Cash", currentCash);                   // Settings Cash

        NavigationGamePlay.instance.SirenSound.Stop();              // Stopping Siren

        AdsCondition();                                             // Ads Condition

        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");  

    }

    // Pause Game Function

    public void PauseGame()
    {
        // Turning Off Engine Sound

        FindObjectOfType<RCC_CarControllerV3>().minEngineSoundVolume = 0f;    // Setting Engine Sound To 0
        FindObjectOfType<RCC_CarControllerV3>().maxEngineSoundVolume = 0f;    // Setting Engine Sound To 0

        // The flag is only set if the siren is playing now, so ResumeGame restarts the siren only
        // if it was on at pause time.
        if (NavigationGamePlay.instance.SirenSound.isPlaying && !sirenWasPlaying)      // If Siren Is Playing And Sirens Variable Is False
        {

            sirenWasPlaying = true;                                    // If Siren Variable Is True
            NavigationGamePlay.instance.SirenSound.Stop();             // Stop The Siren Sound
        }



        // Restarting the button tweens replays their entry animation on every pause.
        resumeBtn.DORestart(false);                                   // Resuming The Pause Panel
        restartBtn.DORestart(false);                                  // Restarting The Pause Panel
        homeBtn.DORestart(false);                                     // Home The Pause Panel

        PausePanelAnimator.gameObject.SetActive(true);                   // Enabling The Panel
        PausePanelAnimator.SetTrigger("Show Pause Panel");               // Animating The Pause Panel

        // The freeze happens in a coroutine, one step after this call, so the remaining pause work
        // runs before time stops.
        StartCoroutine(TotalPause());                                   // Pausing Everything

        TimerScript.instance.isTimeStarted = false;                     // Stopping Time

        SoundManager.instance.click.Play();                              // Playing Click Sound

        AdsCondition();

        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");  
    }

    IEnumerator TotalPause()
    {
        
        // With timeScale not yet 0, this realtime wait only pushes the freeze to a later frame.
        yield return new WaitForSecondsRealtime(0f);        // Wat For 0 Seconds

        // From here on, scaled waits and Animators on scaled time stop until timeScale goes back
        // above 0.
        Time.timeScale = 0f;                          // Stop Everything

        // Turning Off Beep Sound
        if (TimerScript.instance.beepSound.isPlaying && !beepWasPlaying)          // If Beep Is Playing And Beep Variable Is False
        {
            beepWasPlaying = true;                                      // Beeps Variable Set To True
            TimerScript.instance.StopBeep();                            // Destroying Beep
        }
        else if (beepWasPlaying)                                    // If Beeps Variabl Is True
        {
            TimerScript.instance.StartBeep();                           // Starting The Beep
        }

        // Whatever branch ran above, the beep ends up stopped while paused.
        TimerScript.instance.beepSound.Stop();
    }

    // Resume Game Function

    public void ResumeGame()
    {

        if (sirenWasPlaying)                                       // If Siren Was Ringing
        {
            sirenWasPlaying = false;                               // Siren Variable Set To False
            NavigationGamePlay.instance.SirenSound.Play();           // Playing The Siren
        }

        // Turning On Engine Sound

        FindObjectOfType<RCC_CarControllerV3>().minEngineSoundVolume = 0.05f;    // Setting Engine Sound To 0.05
        FindObjectOfType<RCC_CarControllerV3>().maxEngineSoundVolume = 0.85f;    // Setting Engine Sound To 0.85

        PausePanelAnimator.SetTrigger("Hide Pause Panel");               // Hiding The Pause Panel

        // timeScale must be back to 1 before DisablePausePanel starts, since its scaled wait would
        // never end at 0.
        Time.timeScale = 1f;                                         // Scaling Everything To Normal

        StartCoroutine(DisablePausePanel());                         // Wait And Disable Pause Panel

        // The level timer only restarts if play had begun; pausing before the start leaves it
        // stopped.
        if (gameIsStarted)                                          // If The Game Is Started
        {
            TimerScript.instance.isTimeStarted = true;              // Time Starts
        }

        SoundManager.instance.click.Play();                              // Playing Click Sound

        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");  
    }

    IEnumerator DisablePausePanel()
    {
        // Gives the hide animation 0.7 seconds of scaled time before the panel is turned off.
        yield return new WaitForSeconds(0.7f);    // Wait For 0.7 Seconds

        PausePanelAnimator.gameObject.SetActive(false);                 // Disable Pause Panel
    }

    // Restart Function

    public void Restart()
    {
        SoundManager.instance.click.Play();                              // Playing Click Sound

        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");      // Start Fade

        // Time goes back to 1 before leaving, since timeScale carries over to the next scene.
        Time.timeScale = 1f;                                           // Setting Time To Normal
        // Read by the next Start to skip the loading panel on the restarted level.
        GameManager.instance.gameIsRestarted = true;                  // Game Is Restarted Now

        StartCoroutine(GotoHERE("Game"));                          // Start Animator And Restart The Level
    }


    // Menu Function

    public void GotoMenu()
    {
        SoundManager.instance.click.Play();                              // Playing Click Sound

        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");      // Start Fade

        Time.timeScale = 1f;                                         // Setting Everything Back To Normal

        StartCoroutine(GotoHERE("Menu"));                          // Start Animator And Go To Menu
    }

    // Level Selection Function

    public void GotoLevelSelect()
    {
        SoundManager.instance.click.Play();                                   // Playing Click Sound

        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");      // Start Fade

        Time.timeScale = 1f;                                           // Setting Everything Back To Normal

        StartCoroutine(GotoHERE("Level Selection"));                 // Start Animator And Go To Level Selection
    }

    // More By Us Function

    public void MoreByUs()
    {
        SoundManager.instance.click.Play();                              // Playing Click Sound
       
    } 

    IEnumerator GotoHERE(string sceneToLoad)
    {
        // A realtime wait, so the 0.8 second fade still ends the scene if timeScale was 0 or 8.
        yield return new WaitForSecondsRealtime(0.8f);          // Wait For 0.8 Seconds (For Fade)

        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);           // Switch To A Specific Scene
    }


    // Function For Changing Ads


    private void AdsCondition()
    {
        // The counter is on SoundManager, so it keeps counting across scenes while that instance
        // lives.
        SoundManager.instance.adCounter++;              // Increase On Every Call

        // Runs 1, 2, 3 and back: the first two calls use UnityFirst, the third uses HeyzapFirst
        // and resets the counter to 0.
        if (SoundManager.instance.adCounter == 1 || SoundManager.instance.adCounter == 2)       // If Value Equals 1 or 2 
        {
            UnityFirst();
        }
        else if(SoundManager.instance.adCounter == 3)     // If Value Equals 3
        {
            SoundManager.instance.adCounter = 0;
            HeyzapFirst();
        }

    }

    private void UnityFirst()
    {
        // Networks are tried in a fixed order and only the first one ready shows; the last branch
        // always asks StartApp.
        if(Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID"))
        {
            Vungle.playAd("VUNGLE_PLACEMENT_ID");
            // A new Vungle ad is requested after showing so the next call may find one ready.
            Vungle.loadAd("VUNGLE_PLACEMENT_ID");
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if(HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if(admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            // Requests the next AdMob interstitial once one is shown, as Start also does.
            admob.Admob.Instance().loadInterstitial();
        }
        else
        {
            StartApp.StartAppWrapper.loadAd();
            StartApp.StartAppWrapper.showAd();
        }
    }

    /// <summary>
    /// Same as UnityFirst with Heyzap moved first.
    /// </summary>
    private void HeyzapFirst()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if (Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID"))
        {
            Vungle.playAd("VUNGLE_PLACEMENT_ID");
            Vungle.loadAd("VUNGLE_PLACEMENT_ID");
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        else
        {
            StartApp.StartAppWrapper.loadAd();
            StartApp.StartAppWrapper.showAd();
        }
    }

    // Rewarded Video Function

    public void ViewAd()
    {
        string placementId = "rewardedVideo";                          // Unity Rewarded Placement
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;                     // Result Callback

        if (HZIncentivizedAd.IsAvailable())                            // If Heyzap Rewarded Is Available
        {
            // The listener runs on each Heyzap state change, not once; heyzaponce stops a second
            // show in one scene.
            HZIncentivizedAd.AdDisplayListener listener = (string state, string tag) =>
            {
                if (state.Equals("available") && !heyzaponce)          // Show Only Once
                {
                    HZIncentivizedAd.Show();
                    heyzaponce = true;
                }
                if (state.Equals("fetch_failed"))                      // No Ad Available
                {
                    adsNotAvailable.SetTrigger("Show Level Locked");
                    SoundManager.instance.error.Play();
                }
                // Cash is only paid when Heyzap reports a complete incentivized view.
                if (state.Equals("incentivized_result_complete"))      // Ad Watched Completely
                {
                    AddCash();
                    SoundManager.instance.cheers.Play();
                }
            };
            HZIncentivizedAd.SetDisplayListener(listener);
        }
        else if (Advertisement.IsReady(placementId))                   // If Unity Rewarded Is Ready
        {
            // Unity reports its outcome to AdCallbackhanler, which decides the reward.
            Advertisement.Show(placementId, options);
        }
        else if (admob.Admob.Instance().isRewardedVideoReady())         // If Admob Rewarded Is Ready
        {
            admob.Admob.Instance().showRewardedVideo();
            // Cash is paid here as soon as showRewardedVideo is called, whatever the viewer does.
            AddCash();
            SoundManager.instance.cheers.Play();
        }
        else                                                           // No Ads Available
        {
            adsNotAvailable.SetTrigger("Show Level Locked");
            SoundManager.instance.error.Play();
        }

        // A fetch is asked for on every call, whichever branch ran, so a Heyzap ad may be ready
        // next time.
        HZIncentivizedAd.Fetch();                                      // Fetch Next Rewarded Ad
    }

    private void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:                                  // Reward The Player
                AddCash();
                SoundManager.instance.cheers.Play();
                break;
            // A skipped Unity video pays nothing and shows no message.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:                                    // Ad Failed
                adsNotAvailable.SetTrigger("Show Level Locked");
                SoundManager.instance.error.Play();
                break;
        }
    }

    private void AddCash()
    {
        int currentCash = PlayerPrefs.GetInt("Cash");                  // Cash

        // A rewarded video adds 500 to the saved total.
        currentCash += 500;                                            // Adding Cash
        PlayerPrefs.SetInt("Cash", currentCash);                       // Saving Cash

        cashEarned.text = "1000";                                      // Showing Earned Cash
    }

}
