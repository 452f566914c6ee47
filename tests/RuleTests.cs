/*
 * Covers the garage, purchases, level locks, quality settings, the timer, rewarded ads, pause,
 * restart, singleton copies and even-level flow. Each test rebuilds the engine's fresh state
 * through Play, loads scenes, drives them with host commands through Play.Run, then checks scene
 * objects, animator flags, sounds and PlayerPrefs. Any value a scene reads when it loads, such as
 * saved cash, saved quality or memory sizes, is set after the reset and before that scene is
 * loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void GarageWrapsBothWaysAndIgnoresPressesUntilABusArrives()
    {
        // The garage starts at bus index 0, so a back press from there must land on 2.
        Play.Menu();
        Play.Load("Bus Selection");
        var garage = Object.FindObjectOfType<MoveBus>();
        // A back press from 0 gives 2, and the third bus is placed at busPoint2.
        Play.Run("call MoveBus.MoveBackBus");
        Assert.Equal(2, garage.busIndex);
        Assert.Equal(garage.busPoint2.transform.localPosition, garage.rb3.transform.localPosition);
        // The forward press is ignored because no bus has reached the garage trigger yet.
        Play.Run("call MoveBus.MoveBus2");
        Assert.Equal(2, garage.busIndex);
        // Once bus 3 arrives, a forward press from 2 wraps to 0.
        Play.Run("enter Garage \"Bus 3\"", "call MoveBus.MoveBus2");
        Assert.Equal(0, garage.busIndex);
        // The garage's collider stays off after an arrival until 4 s after the press: no contact, no new press.
        Play.Run("enter Garage \"Bus 1\"", "call MoveBus.MoveBus2");
        Assert.Equal(0, garage.busIndex);
        // After 4 s the same arrival counts again, and the press moves 0 to 1.
        Play.Run("wait 4", "enter Garage \"Bus 1\"", "call MoveBus.MoveBus2");
        Assert.Equal(1, garage.busIndex);
    }

    [Fact]
    public void PurchaseNeedsTheCashAndBuysABusOnce()
    {
        Play.Menu();
        // This is set before the scene loads so the garage reads 2999 as its starting cash.
        PlayerPrefs.SetInt("Cash", 2999);
        Play.Load("Bus Selection");
        var garage = Object.FindObjectOfType<MoveBus>();
        // The purchase targets index 2 after the back press; with 2999 it fails and leaves both
        // saved values alone.
        Play.Run("call MoveBus.MoveBackBus", "call MoveBus.PurchaseBus");
        Assert.Equal("0", PlayerPrefs.GetString("Unlocked Buses"));
        Assert.Equal(2999, PlayerPrefs.GetInt("Cash"));
        Assert.True(garage.blackStripAnimator.GetBool("Not Enough Cash") && SoundManager.instance.error.isPlaying);
        PlayerPrefs.SetInt("Cash", 6000);
        // With 6000 the first press buys bus 2 and costs 3000, leaving 3000. The second press
        // neither charges again nor adds a duplicate "2" to "Unlocked Buses".
        Play.Run("call MoveBus.PurchaseBus", "call MoveBus.PurchaseBus");
        Assert.Equal("02", PlayerPrefs.GetString("Unlocked Buses"));
        Assert.Equal(3000, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void ALockedLevelDoesNotLoad()
    {
        Play.Menu();
        Play.Load("Level Selection");
        // Level 3 is locked in a fresh save, so even after a second the scene is unchanged and
        // levelToLoad stays 0.
        Play.Run("call LevelManager.LoadThisLevel 3", "wait 1");
        Assert.Equal("Level Selection", Play.Scene);
        Assert.Equal(0, GameManager.instance.levelToLoad);
        Assert.True(Object.FindObjectOfType<LevelManager>().levelLockedStrip.GetBool("Show Level Locked"));
        Assert.True(SoundManager.instance.error.isPlaying);
    }

    [Fact]
    public void AnOutOfRangeSavedQualityFallsBackToLow()
    {
        Play.Fresh();
        // A saved level of 4 is set between the reset and the Menu load, so the settings screen
        // reads it at start.
        PlayerPrefs.SetInt("Quality Level", 4);
        Play.Load("Menu");
        Assert.True(Object.FindObjectOfType<SettingsManager>().lowToggle.isOn);
        // The fallback is written back, so the saved value becomes 1, the low setting.
        Assert.Equal(1, PlayerPrefs.GetInt("Quality Level"));
    }

    [Theory]
    [InlineData(256, 4096, "Low Quality ")]
    [InlineData(512, 4096, "Medium Quality")]
    [InlineData(1024, 4096, "High Quality")]
    public void TheRecommendedQualityFollowsTheMemory(int graphics, int system, string text)
    {
        (SystemInfo.graphicsMemorySize, SystemInfo.systemMemorySize) = (graphics, system);
        // The memory sizes are set before Menu loads because the recommendation is computed when
        // the settings load. With 4096 MB of system memory, 256, 512 and 1024 MB of graphics
        // memory map to low, medium and high.
        Play.Menu();
        Assert.Equal(text, Object.FindObjectOfType<SettingsManager>().recommendedSettingsText.text);
    }

    [Fact]
    public void TheTimerBeepsFromTenSecondsAndFailsTheLevelAtZero()
    {
        Play.Level(1);
        Play.HeliPickUp();
        var timer = TimerScript.instance;
        // Setting 12 means one second leaves 11, which is still silent, and a second second
        // reaches 10, where beeping begins.
        timer.time = 12;
        Play.Run("wait 1");
        Assert.False(timer.beepSound.isPlaying);
        Play.Run("wait 1");
        Assert.True(timer.beepSound.isPlaying);
        timer.time = 1;
        // From 1, a wait of 1.1 s crosses zero. That fails the level, stops the timer and the
        // beep, and freezes bus 1 as kinematic.
        Play.Run("wait 1.1");
        Assert.True(GamePlayManager.instance.FailPanelAniamtor.gameObject.activeSelf);
        Assert.False(timer.isTimeStarted || timer.beepSound.isPlaying);
        Assert.True(GamePlayManager.instance.Buses[1].GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ARewardedVideoPaysOnlyForAFinishedView()
    {
        Play.Menu();
        Play.Load("Bus Selection");
        var garage = Object.FindObjectOfType<MoveBus>();
        // With ad fill off, no network has a video, so the garage shows the unavailable strip with
        // the error sound.
        Play.Run("call MoveBus.ViewAd");
        Assert.True(garage.adsNotAvailable.GetBool("Show Level Locked") && SoundManager.instance.error.isPlaying);

        Play.Menu(ads: true);
        Play.Load("Bus Selection");
        garage = Object.FindObjectOfType<MoveBus>();
        Heyzap.HZIncentivizedAd.Show();   // Heyzap's ad used up: Unity Ads comes next
        // A skipped Unity Ads view pays nothing and shows no error strip.
        Advertisement.result = ShowResult.Skipped;
        Play.Run("call MoveBus.ViewAd");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.False(garage.adsNotAvailable.GetBool("Show Level Locked"));
        Heyzap.HZIncentivizedAd.Show();
        // A failed view also pays nothing, but it does raise the unavailable strip.
        Advertisement.result = ShowResult.Failed;
        Play.Run("call MoveBus.ViewAd");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.True(garage.adsNotAvailable.GetBool("Show Level Locked"));

        Heyzap.HZIncentivizedAd.Show();
        AdFill.on = false;   // nor Unity Ads: AdMob's video, loaded at the start, pays at once
        Play.Run("call MoveBus.ViewAd");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        // AdMob's video pays 500 and is spent, so it is no longer ready.
        Assert.False(admob.Admob.Instance().isRewardedVideoReady());
    }

    [Fact]
    public void ResumeRestoresTheSirenAndStartsTheTimerOnlyOnceTheLevelHasStarted()
    {
        Play.Level(1);
        Play.HeliPickUp();
        var siren = NavigationGamePlay.instance.SirenSound;
        // Pausing silences a siren that was playing.
        Play.Run("call NavigationGamePlay.Siren", "call GamePlayManager.PauseGame");
        Assert.False(siren.isPlaying);
        Play.Run("call GamePlayManager.ResumeGame");
        Assert.True(siren.isPlaying);

        Play.Level(1);
        // Before the pick-up the level has not started, so resuming must not start the timer.
        // After 1.1 s the time is still the initial 90.
        Play.Run("call GamePlayManager.PauseGame", "call GamePlayManager.ResumeGame", "wait 1.1");
        Assert.False(TimerScript.instance.isTimeStarted || NavigationGamePlay.instance.SirenSound.isPlaying);
        Assert.Equal(90, TimerScript.instance.time);
    }

    [Fact]
    public void ARestartSkipsTheLoadingPanelAndTheNewManagerTakesOver()
    {
        Play.Level(1);
        var first = GamePlayManager.instance;
        Play.Run("call GamePlayManager.Restart", "wait 0.8");
        Assert.Equal("Game", Play.Scene);
        // Unity's overloaded equality reports a destroyed object as null, and the next assert
        // confirms a new manager replaced it.
        Assert.True(first == null);
        Assert.NotSame(first, GamePlayManager.instance);
        Assert.False(GamePlayManager.instance.loadingPanel.activeSelf);
        // The restart flag is cleared once the new scene has used it to skip the loading panel.
        Assert.False(GameManager.instance.gameIsRestarted);
    }

    [Fact]
    public void TheCopiesThatAReloadedMenuBringsDestroyThemselves()
    {
        Play.Menu();
        // The original singletons are kept so they can be compared after the menu reloads and
        // brings new copies.
        var (game, sound) = (GameManager.instance, SoundManager.instance);
        (game.levelToLoad, game.selectedBus) = (4, 2);
        Play.Load("Bus Selection");
        Play.Load("Menu");
        Assert.Same(game, Assert.Single(Object.FindObjectsOfType<GameManager>()));
        Assert.Same(sound, Assert.Single(Object.FindObjectsOfType<SoundManager>()));
        // The surviving GameManager keeps the level and bus chosen before the reload.
        Assert.Equal((4, 2), (game.levelToLoad, game.selectedBus));
    }

    [Fact]
    public void EvenLevelsPickUpOnTheGroundAndDropByHelicopter()
    {
        Play.Level(2);
        var bus = BusScript.instance;
        Assert.True(bus.groundStopperPoint.activeSelf && bus.heliStopperPointDrop.activeSelf);
        Assert.False(bus.heliStopperPoint.activeSelf || bus.groundStopperPointDrop.activeSelf);
        // On even levels the drop point ignores the bus until the ground pick-up is done, so it
        // stays active.
        Play.Run("enter \"Bus 1\" \"Heli Stopper Point Drop\"");   // no drop before the pick-up
        Assert.True(bus.heliStopperPointDrop.activeSelf);
        // Reaching the ground stopper and waiting 3 s brings out the ground prisoner and its
        // follow camera.
        Play.Run("enter \"Bus 1\" \"Ground Stopper Point\"", "wait 3");
        Assert.True(Play.On("Ground Prisoner") && Play.On("Ground Prisoner Follow Cam"));
        Play.Run("enter \"Moo Trigger\" \"Bus 1\"");   // only prisoners move the cameras
        Assert.False(Play.On("Face Cam Ground"));
        Play.Run("enter \"Moo Trigger\" \"Ground Prisoner\"", "enter \"zameen Trigger\" \"Ground Prisoner\"", "enter \"Disable Mems Ground\" \"Ground Prisoner\"");
        // The three prisoner triggers start the level, enable the bus camera and show the level-2
        // arrow.
        Assert.True(GamePlayManager.instance.gameIsStarted && bus.rccCam.activeSelf && Play.On("Level 2 Back Arrow"));
        Play.Run("enter \"Bus 1\" \"Heli Stopper Point Drop\"", "wait 3");
        Assert.True(Play.On("Heli Drop Prisoner"));
        Play.Run("enter \"Drop Cam\" \"Heli Drop Prisoner\"", "enter \"Heli Focus Cam\" \"Heli Drop Prisoner\"", "enter \"Start TakeOff\" \"Heli Drop Prisoner\"");
        Assert.True(bus.chopper.GetComponent<Animator>().GetBool("Start TakeOff"));
        // The complete panel appears between 13.9 and 14 s after takeoff starts.
        Play.Run("wait 13.9");
        Assert.False(GamePlayManager.instance.CompletePanelAnimator.gameObject.activeSelf);
        Play.Run("wait 0.1");
        Assert.True(GamePlayManager.instance.CompletePanelAnimator.gameObject.activeSelf);
        // Finishing level 2 saves "Level3" as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
    }
}
