/*
 * Plays each of the game's jobs end to end on the stub engine. A test opens a scene or level
 * through Play.Fresh, Play.Menu or Play.Level, then feeds Play.Run commands such as "call
 * Type.Method args", "wait seconds", "enter A B" and "key U". It asserts on the scripts'
 * singletons and public fields, PlayerPrefs, Time.timeScale, the active scene, or console lines
 * captured by Play.Printed. Many checks bracket a delay between two waits, false at one time and
 * true a step later, so they pin the scripts' timings exactly. PlayerPrefs and each script's
 * instance are read again after scene loads within a test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, started as the player starts it.</summary>
public class JobTests
{
    [Fact]
    public void Job01_GameStartAtTheMainMenu()
    {
        Play.Fresh(ads: true);
        // A stored isSoundOn of 1 means muted: the menu starts with volume 0 and the sound toggle
        // off, as Job03 also shows.
        PlayerPrefs.SetInt("isSoundOn", 1);
        Play.Load("Menu");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(NavigationMenu.instance.soundBtn.isOn);
        Assert.True(NavigationMenu.instance.musicBtn.isOn && SoundManager.instance.bgMusic.isPlaying);
        Assert.True(Advertisement.IsReady() && Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID") && Heyzap.HZInterstitialAd.IsAvailable());
        var loading = GameObject.Find("Loading Panel").GetComponent<Animator>();
        // The loading panel hides between 6 and 6.2 seconds after the menu opens: still shown at
        // 6, hidden 0.2 later.
        Play.Run("wait 6");
        Assert.False(loading.GetBool("Hide Loading"));
        Assert.True(admob.Admob.Instance().isInterstitialReady());   // no level played yet: no interstitial
        Play.Run("wait 0.2");
        Assert.True(loading.GetBool("Hide Loading"));
        Assert.Equal("Menu", Play.Scene);   // Bus Selection is preloaded with its activation held

        // With startOfGame set, the AdMob interstitial is expected to be no longer ready 5.6
        // seconds after the menu reloads.
        GameManager.instance.startOfGame = true;
        Play.Load("Menu");
        Play.Run("wait 5.6");
        Assert.False(admob.Admob.Instance().isInterstitialReady());
    }

    [Fact]
    public void Job02_SettingsPanel()
    {
        Play.Menu();
        var nav = NavigationMenu.instance;
        // The blur blocks clicks at once, but the box's show flag is set only between 0.2 and 1.7
        // seconds, by which time the blur size has reached at least 3.4. OK reverses both within
        // 2.5 seconds.
        Play.Run("call MenuScript.ShowSettings", "wait 0.2");
        Assert.True(nav.blurBG.raycastTarget);
        Assert.False(nav.settingsBoxAnimator.GetBool("Show Settings box"));
        Play.Run("wait 1.5");
        Assert.True(nav.settingsBoxAnimator.GetBool("Show Settings box"));
        Assert.True(nav.blurMat.GetFloat("_Size") >= 3.4f);
        Play.Run("call NavigationMenu.OKForSettings", "wait 2.5");
        Assert.True(nav.settingsBoxAnimator.GetBool("Hide Settings box"));
        Assert.False(nav.blurBG.raycastTarget);
        Assert.True(nav.blurMat.GetFloat("_Size") <= 0.1f);
    }

    [Fact]
    public void Job03_SoundAndMusicSwitches()
    {
        Play.Menu();
        // Turning both off stores 1 in isSoundOn and isMusicOn, the inverse of the toggles, and
        // these values carry over the reload. Turning them back on stores 0 for both.
        Play.Run("call NavigationMenu.SoundOnOff", "call NavigationMenu.MusicOnOff false");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
        Assert.False(SoundManager.instance.bgMusic.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));
        Play.Load("Menu");
        Assert.False(NavigationMenu.instance.soundBtn.isOn || NavigationMenu.instance.musicBtn.isOn);
        Assert.Equal(0, AudioListener.volume);
        Play.Run("call NavigationMenu.SoundOnOff", "call NavigationMenu.MusicOnOff true");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn") + PlayerPrefs.GetInt("isMusicOn"));
        Assert.True(SoundManager.instance.bgMusic.isPlaying);
    }

    [Fact]
    public void Job04_GraphicsQuality()
    {
        Play.Menu();
        // Medium is switched on, then High switched off: the later false call must leave Medium
        // chosen, so quality level 2 is stored, applied and restored after reloading the menu.
        Play.Run("call SettingsManager.MediumQualitySettings true", "call SettingsManager.HighQualitySettings false");
        var settings = Object.FindObjectOfType<SettingsManager>();
        Assert.True(!settings.lowToggle.isOn && settings.mediumToggle.isOn && !settings.highToggle.isOn);
        Assert.Equal(2, PlayerPrefs.GetInt("Quality Level"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Play.Load("Menu");
        Assert.True(Object.FindObjectOfType<SettingsManager>().mediumToggle.isOn);
    }

    [Fact]
    public void Job05_MenuLinks()
    {
        Play.Menu();
        var printed = Play.Printed("call NavigationMenu.Privacy", "call NavigationMenu.Rate", "call NavigationMenu.More",
            "call MenuScript.Privacy", "call MenuScript.RateUs", "call MenuScript.MoreByUs");
        // Pulls the last path segment out of each printed open line. The two menu scripts must
        // open the same three pages in the same order.
        var opened = Regex.Matches(printed, @"\[Application\] open https://example.com/(\w+)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "privacy", "rate", "more", "privacy", "rate", "more" }, opened);
    }

    [Fact]
    public void Job06_Play()
    {
        Play.Menu();
        // NavigationMenu.Play sets the fade flag by 0.7 seconds and switches scene between 0.7 and
        // 0.8. MenuScript.Play switches between 0.4 and 0.5.
        Play.Run("call NavigationMenu.Play", "wait 0.7");
        Assert.True(NavigationMenu.instance.FadeOutgoingAnimator.GetBool("Fade Outgoing"));
        Assert.Equal("Menu", Play.Scene);
        Play.Run("wait 0.1");
        Assert.Equal("Bus Selection", Play.Scene);
        Play.Load("Menu");
        Play.Run("call MenuScript.Play", "wait 0.4");
        Assert.Equal("Menu", Play.Scene);
        Play.Run("wait 0.1");
        Assert.Equal("Bus Selection", Play.Scene);
    }

    [Fact]
    public void Job07_GarageCarousel()
    {
        Play.Menu();
        Play.Load("Bus Selection");
        var garage = Object.FindObjectOfType<MoveBus>();
        // After one press the carousel targets index 1. The second bus sits on the second point,
        // the third turns to the third point's rotation, the first is free to roll and the drive
        // button is held.
        Play.Run("call MoveBus.MoveBus2", "wait 0.1");
        Assert.Equal(1, garage.busIndex);
        Assert.Equal(garage.busPoint2.transform.localPosition, garage.rb2.transform.localPosition);
        Assert.Equal(garage.busPoint3.transform.localRotation, garage.rb3.transform.localRotation);
        Assert.False(garage.rb1.isKinematic);
        Assert.True(garage.move.GetComponent<RCC_UIController>().pressing);
        Assert.True(garage.lockPopAnimator.GetBool("Pop Lock") && garage.purchaseBtnAnimator.GetBool("Show Button"));
        // Four seconds after the press the hand brake is held. The bus entering the Garage trigger
        // then freezes all three buses.
        Play.Run("wait 4");
        Assert.True(garage.handBrake.GetComponent<RCC_UIController>().pressing);
        Play.Run("enter Garage \"Bus 2\"");
        Assert.True(garage.rb1.isKinematic && garage.rb2.isKinematic && garage.rb3.isKinematic);
        Play.Run("call MoveBus.MoveBackBus", "wait 0.1");
        Assert.Equal(0, garage.busIndex);
        Assert.True(garage.lockPopAnimator.GetBool("Hide Lock") && garage.selectBtnAnimator.GetBool("Show Button"));
        // A bus that arrives early and a quick new press: the earlier roll's brake must not stop the new roll.
        Play.Load("Bus Selection");
        garage = Object.FindObjectOfType<MoveBus>();
        // The presses come at 0 and about 1 second. At 4.5 seconds the first press's 4-second
        // brake time has passed, yet the brake must be off. At 5.1, 4.1 seconds after the second
        // press, it is on.
        Play.Run("call MoveBus.MoveBus2", "wait 1", "enter Garage \"Bus 2\"", "call MoveBus.MoveBus2", "wait 3.5");
        Assert.True(garage.move.GetComponent<RCC_UIController>().pressing);
        Assert.False(garage.handBrake.GetComponent<RCC_UIController>().pressing);
        Play.Run("wait 0.6");
        Assert.True(garage.handBrake.GetComponent<RCC_UIController>().pressing);
    }

    [Fact]
    public void Job08_BuyABus()
    {
        Play.Menu();
        PlayerPrefs.SetInt("Cash", 2500);
        Play.Load("Bus Selection");
        // Buying bus 1 from 2500 leaves 500, so the price is 2000. The unlocked list becomes "01",
        // bus 0 followed by the bought bus 1, and the cash text is padded to four digits.
        Play.Run("call MoveBus.MoveBus2", "call MoveBus.PurchaseBus");
        Assert.Equal("01", PlayerPrefs.GetString("Unlocked Buses"));
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("0500", Object.FindObjectOfType<MoveBus>().cashText.text);
    }

    [Fact]
    public void Job09_ChooseABusAndGoBack()
    {
        Play.Menu();
        Play.Load("Bus Selection");
        // Selecting the second bus stores index 1 and reaches Level Selection within 0.8 seconds.
        // BackToMenu from the garage returns to Menu in the same time.
        Play.Run("call MoveBus.MoveBus2", "call MoveBus.SelectBus", "wait 0.8");
        Assert.Equal(1, GameManager.instance.selectedBus);
        Assert.Equal("Level Selection", Play.Scene);
        Play.Load("Bus Selection");
        Play.Run("call MoveBus.BackToMenu", "wait 0.8");
        Assert.Equal("Menu", Play.Scene);
    }

    [Fact]
    public void Job10_RewardedVideoForCash()
    {
        Play.Menu(ads: true);
        Play.Load("Bus Selection");
        // Each rewarded video adds 500: 500 after the garage one and 1000 after the one in level
        // 1, so cash persists into the Game scene.
        Play.Run("call MoveBus.ViewAd");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("0500", Object.FindObjectOfType<MoveBus>().cashText.text);
        GameManager.instance.levelToLoad = 1;
        Play.Load("Game");
        Play.Run("call GamePlayManager.ViewAd");
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Job11_LevelSelection()
    {
        Play.Menu();
        // Unlocking Level2 shows button 2 as a number and leaves button 3 locked. Going back from
        // level selection lands on Bus Selection, not Menu.
        PlayerPrefs.SetInt("Level2", 1);
        Play.Load("Level Selection");
        var levels = Object.FindObjectOfType<LevelManager>();
        Assert.Equal("Number 2", levels.levelButtons[2].image.sprite.name);
        Assert.Equal("Lock", levels.levelButtons[3].image.sprite.name);
        Play.Run("call LevelManager.LoadThisLevel 2", "wait 0.8");
        Assert.Equal(2, GameManager.instance.levelToLoad);
        Assert.Equal("Loading Scene", Play.Scene);
        Play.Load("Level Selection");
        Play.Run("call LevelManager.GotoMenu", "wait 0.8");
        Assert.Equal("Bus Selection", Play.Scene);
    }

    [Fact]
    public void Job12_LoadingScene()
    {
        Play.Menu(ads: true);
        GameManager.instance.levelToLoad = 1;
        Play.Load("Loading Scene");
        // The interstitial is ready at 5.4 seconds and gone by 5.6. The Game scene comes in
        // between 6.1 and 6.3 seconds.
        Play.Run("wait 5.4");
        Assert.True(admob.Admob.Instance().isInterstitialReady());
        Play.Run("wait 0.2");
        Assert.False(admob.Admob.Instance().isInterstitialReady());
        Play.Run("wait 0.5");
        Assert.Equal("Loading Scene", Play.Scene);
        Play.Run("wait 0.2");
        Assert.Equal("Game", Play.Scene);
    }

    [Fact]
    public void Job13_LevelStart()
    {
        // With bus 1 chosen, Buses[2] is expected active and Buses[1] off. Spawn and station
        // points use index 3, the level, and level 3 gives 110 seconds on the timer against 90 for
        // level 1 in Job19.
        Play.Level(3, bus: 1);
        var manager = GamePlayManager.instance;
        var bus = manager.Buses[2];
        Assert.True(bus.activeSelf && !manager.Buses[1].activeSelf);
        Assert.Equal(manager.busSpawnPoints[3].position, bus.transform.position);
        Assert.Equal(manager.pickStationPoints[3].position, manager.stationPickGO.transform.position);
        Assert.Equal(manager.dropStationPoints[3].rotation, manager.stationDropGO.transform.rotation);
        Assert.True(manager.stationPickGO.activeSelf && manager.stationDropGO.activeSelf);
        var cam = Object.FindObjectOfType<RCC_Camera>();
        Assert.Same(bus.transform, cam.playerCar);
        Assert.Equal((5f, 3f), (cam.TPSDistance, cam.TPSHeight));
        Assert.True(Play.On("Level 3 Come Arrow"));
        Assert.Equal(110, TimerScript.instance.time);
        Assert.True(NavigationGamePlay.instance.gamePlayMusic.isPlaying);
        Assert.False(SoundManager.instance.bgMusic.isPlaying);
    }

    [Fact]
    public void Job14_SteeringChoice()
    {
        Play.Level(1);
        var controls = ControlManager.instance;
        Play.Run("call ControlManager.SteeringControls");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering && !RCC_Settings.instance.useAccelerometerForSteering);
        // Tilt flips both settings, and within 0.5 seconds the choice panel is off, the on-screen
        // buttons are shown and the pick instruction is up. The instruction object goes off within
        // 5 more seconds.
        Play.Run("call ControlManager.TiltControls", "wait 0.5");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering && !RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(controls.selectControlsAnimator.gameObject.activeSelf);
        Assert.True(controls.onScreenControls.GetBool("Show Buttons"));
        Assert.Equal("Pick Instruction", controls.pickDropImage.sprite.name);
        Play.Run("wait 5");
        Assert.False(controls.pickDropAnimator.gameObject.activeSelf);
    }

    [Fact]
    public void Job15_PickUp()
    {
        Play.Level(1);
        var bus = BusScript.instance;
        // On entering the stopper point, at 2.9 seconds the point is off, the bus frozen and the
        // strip shown, but the chopper is still off. By 3.0 the chopper and second camera are on
        // and the vehicle camera is off.
        Play.Run("enter \"Bus 1\" \"Heli Stopper Point\"", "wait 2.9");
        Assert.False(bus.heliStopperPoint.activeSelf);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("Show Strip", bus.topStrip.playing);
        Assert.False(bus.chopper.activeSelf);
        Play.Run("wait 0.1");
        Assert.True(bus.cam2.activeSelf && bus.chopper.activeSelf && !bus.rccCam.activeSelf);
        // The prisoner passing the two camera triggers brings up the bus focus camera.
        Play.Run("call HeliEvents.DropMembers", "enter \"Face Trigger\" \"Heli Prisoner\"", "enter \"Change cam trigger bus focus\" \"Heli Prisoner\"");
        Assert.True(Play.On("Bus Focus Cam Heli"));
        // Disabling the members ends the pick-up: the vehicle camera is back, the bus can move,
        // the game and timer start and the drop instruction is shown.
        Play.Run("enter \"Disable Mems\" \"Heli Prisoner\"");
        Assert.True(bus.rccCam.activeSelf && !bus.heliMembers[0].activeSelf && !bus.busFocusCamHeli.activeSelf);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GamePlayManager.instance.gameIsStarted && TimerScript.instance.isTimeStarted);
        Assert.Equal("Drop Instruction", ControlManager.instance.pickDropImage.sprite.name);
    }

    [Fact]
    public void Job16_DropOff()
    {
        Play.Level(1);
        Play.HeliPickUp();
        // Reaching the drop point shows the ground prisoner and its camera within 3 seconds and
        // stops the timer. After the two camera triggers, the complete panel appears between 4.9
        // and 5.0 seconds.
        Play.Run("enter \"Bus 1\" \"Ground Stopper Point Drop\"", "wait 3");
        Assert.True(Play.On("Ground Drop Prisoner") && Play.On("Ground Drop Follow Cam"));
        Assert.False(TimerScript.instance.isTimeStarted);
        Play.Run("enter \"Drop Cam Ground\" \"Ground Drop Prisoner\"", "enter \"Drop Focus Cam\" \"Ground Drop Prisoner\"", "wait 4.9");
        var complete = GamePlayManager.instance.CompletePanelAnimator.gameObject;
        Assert.False(complete.activeSelf);
        Play.Run("wait 0.1");
        Assert.True(complete.activeSelf);
    }

    [Fact]
    public void Job17_LevelComplete()
    {
        Play.Level(3);
        PlayerPrefs.SetInt("Cash", 1200);
        // Completing level 3 unlocks Level4 and adds 500 (1200 to 1700), silences the engine and
        // siren, and counts one ad. The last printed line must be the 300x250 AdMob banner.
        var printed = Play.Printed("call NavigationGamePlay.Siren", "call GamePlayManager.LevelComplete");
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        Assert.Equal(1700, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, Object.FindObjectOfType<RCC_CarControllerV3>().maxEngineSoundVolume);
        Assert.False(NavigationGamePlay.instance.SirenSound.isPlaying);
        // The complete panel's animator is checked through the bool named Show Fail Panel.
        Assert.True(GamePlayManager.instance.CompletePanelAnimator.GetBool("Show Fail Panel"));
        Assert.Equal(1, SoundManager.instance.adCounter);
        Assert.EndsWith("[Ads] AdMob banner defaultBanner 300x250 shown at MIDDLE_LEFT", printed.Trim());
    }

    [Fact]
    public void Job18_LevelFail()
    {
        Play.Level(1);
        Play.HeliPickUp();
        // Hitting the fail zone with the siren on shows the fail panel, stops the timer and siren,
        // freezes Buses[1] and counts one ad.
        Play.Run("call NavigationGamePlay.Siren", "enter \"Bus 1\" \"Fail Zone\"");
        var manager = GamePlayManager.instance;
        Assert.True(manager.FailPanelAniamtor.gameObject.activeSelf && manager.FailPanelAniamtor.GetBool("Show Fail Panel"));
        Assert.False(TimerScript.instance.isTimeStarted || NavigationGamePlay.instance.SirenSound.isPlaying);
        Assert.True(manager.Buses[1].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, SoundManager.instance.adCounter);
    }

    [Fact]
    public void Job19_LevelTimer()
    {
        Play.Level(1);
        Play.HeliPickUp();
        var timer = TimerScript.instance;
        // Level 1 starts at 90: one second gives 89 and a fill of 1 - 1/90, about 0.9889. At 3.1
        // seconds the timer reads 87 and the beep has not started.
        Play.Run("wait 1");
        Assert.Equal(89, timer.time);
        Assert.Equal(1 - 1 / 90f, timer.timersBG.fillAmount, 4);
        Play.Run("wait 2.1");
        Assert.Equal(87, timer.time);
        Assert.False(timer.beepSound.isPlaying);
    }

    [Fact]
    public void Job20_PauseAndResume()
    {
        Play.Level(1);
        Play.HeliPickUp();
        var manager = GamePlayManager.instance;
        var car = Object.FindObjectOfType<RCC_CarControllerV3>();
        // Pausing sets time scale 0, mutes the idle engine sound, shows the pause panel, stops the
        // timer and restarts the home button tween.
        var printed = Play.Printed("call GamePlayManager.PauseGame");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, car.minEngineSoundVolume);
        Assert.True(manager.PausePanelAnimator.gameObject.activeSelf && manager.PausePanelAnimator.GetBool("Show Pause Panel"));
        Assert.False(TimerScript.instance.isTimeStarted);
        Assert.Contains("[DOTween] Home Button: restart", printed);
        // Resume restores scale 1 and the engine volumes 0.05 and 0.85. The pause panel stays
        // active until between 0.6 and 0.7 seconds.
        Play.Run("call GamePlayManager.ResumeGame", "wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal((0.05f, 0.85f), (car.minEngineSoundVolume, car.maxEngineSoundVolume));
        Assert.True(TimerScript.instance.isTimeStarted && manager.PausePanelAnimator.gameObject.activeSelf);
        Play.Run("wait 0.1");
        Assert.False(manager.PausePanelAnimator.gameObject.activeSelf);
    }

    [Fact]
    public void Job21_LeaveALevel()
    {
        Play.Level(1);
        // Leaving during fast-forward must put the time scale back to 1 at once. The scene changes
        // within 0.8 seconds.
        Play.Run("call GamePlayManager.FastForwardAnim", "call GamePlayManager.GotoLevelSelect");
        Assert.Equal(1, Time.timeScale);
        Play.Run("wait 0.8");
        Assert.Equal("Level Selection", Play.Scene);
        Play.Level(1);
        Play.Run("call NavigationGamePlay.GoToMenu", "wait 0.8");
        Assert.Equal("Menu", Play.Scene);
    }

    [Fact]
    public void Job22_FastForward()
    {
        Play.Level(1);
        // Fast-forward runs at eight times speed, and normal returns the scale to 1.
        Play.Run("call GamePlayManager.FastForwardAnim");
        Assert.Equal(8, Time.timeScale);
        Play.Run("call GamePlayManager.NormalAnim");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job23_Siren()
    {
        Play.Level(1);
        var nav = NavigationGamePlay.instance;
        var button = nav.sirenButton.GetComponent<Animator>();
        // Each Siren call toggles: the first sets Siren On and plays, the second sets Siren Off
        // and stops.
        Play.Run("call NavigationGamePlay.Siren");
        Assert.True(button.GetBool("Siren On") && nav.SirenSound.isPlaying);
        Play.Run("call NavigationGamePlay.Siren");
        Assert.True(button.GetBool("Siren Off"));
        Assert.False(nav.SirenSound.isPlaying);
    }

    [Fact]
    public void Job24_CameraViews()
    {
        Play.Level(1);
        var cam = Object.FindObjectOfType<RCC_Camera>();
        // Key U steps through the views: first (14, 3), then height 7, then the roof mount with no
        // target car. Two more presses reach the bumper mount, and the next goes back to following
        // the bus at distance 10 with no parent.
        Play.Run("wait 0.1", "key U");
        Assert.Equal((14f, 3f), (cam.TPSDistance, cam.TPSHeight));
        Play.Run("key U");
        Assert.Equal(7f, cam.TPSHeight);
        Play.Run("key U");
        var roof = GameObject.FindGameObjectWithTag("Roof Cam").transform;
        Assert.Null(cam.playerCar);
        Assert.Same(roof, cam.transform.parent);
        Play.Near(roof.position, cam.transform.position);
        Play.Run("key U", "key U");
        Assert.Same(GameObject.FindGameObjectWithTag("Bumper Cam").transform, cam.transform.parent);
        Play.Run("key U");
        Assert.Same(GamePlayManager.instance.Buses[1].transform, cam.playerCar);
        Assert.Null(cam.transform.parent);
        Assert.Equal(10f, cam.TPSDistance);
    }

    [Fact]
    public void Job25_HelicopterCamera()
    {
        Play.Level(1);
        Play.Run("enter \"Bus 1\" \"Heli Stopper Point\"", "wait 3");
        var cam = BusScript.instance.cam2.transform;
        var target = Quaternion.LookRotation(BusScript.instance.chopper.transform.position - cam.position).eulerAngles;
        // A tenth of a second in, the helicopter camera's yaw has started turning but is more than
        // a degree short of facing the chopper. Three seconds later it faces it within 0.5
        // degrees.
        Play.Run("wait 0.1");
        Assert.InRange(cam.eulerAngles.y, 1, target.y - 1);
        Play.Run("wait 3");
        Play.Near(target, cam.eulerAngles, 0.5);
    }

    [Fact]
    public void Job26_HelicopterEvents()
    {
        Play.Level(1);
        Play.Run("enter \"Bus 1\" \"Heli Stopper Point\"", "wait 3");
        var heli = Object.FindObjectOfType<HeliEvents>();
        // StartLanding sets the landing flag after one second: off at 0.9, on at 1.0. Each camera
        // call switches off the previous camera, and GoBackHeli hands the helicopter from its
        // Animator to the bezier mover.
        Play.Run("call HeliEvents.StartLanding", "wait 0.9");
        Assert.False(heli.HeliAnimator.GetBool("Start Landing"));
        Play.Run("wait 0.1");
        Assert.True(heli.HeliAnimator.GetBool("Start Landing"));
        Play.Run("call HeliEvents.TurnOnCam2");
        Assert.True(!heli.cam1.activeSelf && heli.cam2.activeSelf);
        Play.Run("call HeliEvents.TurnOnCam3");
        Assert.True(!heli.cam2.activeSelf && heli.cam3.activeSelf);
        Play.Run("call HeliEvents.DropMembers");
        Assert.True(!heli.cam3.activeSelf && Play.On("Heli Prisoner") && Play.On("Heli Prisoner Follow Cam"));
        Play.Run("call HeliEvents.GoBackHeli");
        Assert.False(heli.GetComponent<Animator>().enabled);
        Assert.True(heli.GetComponent<SWS.bezierMove>().enabled);
    }

    [Fact]
    public void Job27_InterstitialRotation()
    {
        Play.Level(1, ads: true);
        // Two pause and resume rounds show two interstitials, both from Vungle, and raise the ad
        // counter to 2. The next ad, on failing, comes from Heyzap and sets the counter back to 0.
        var printed = Play.Printed("call GamePlayManager.PauseGame", "call GamePlayManager.ResumeGame", "call GamePlayManager.PauseGame", "call GamePlayManager.ResumeGame");
        Assert.Equal(2, Regex.Matches(printed, @"\[Ads\] \w+ interstitial shown").Count);
        Assert.Equal(2, Regex.Matches(printed, @"\[Ads\] Vungle interstitial shown").Count);
        Assert.Equal(2, SoundManager.instance.adCounter);
        printed = Play.Printed("enter \"Bus 1\" \"Fail Zone\"");
        Assert.Contains("[Ads] Heyzap interstitial shown", printed);
        Assert.DoesNotContain("Vungle", printed);
        Assert.Equal(0, SoundManager.instance.adCounter);
    }

    [Fact]
    public void Job28_AdButtons()
    {
        Play.Menu(ads: true);
        // Each button prints one ad line, in call order. GameOverAds maps to Heyzap, while
        // LevelCompleteAds and PauseGameAds both map to a Unity Ads video. The AdMob and Vungle
        // ads are still ready after being shown.
        var printed = Play.Printed("call GambitADS.AdmobInter", "call GambitADS.GameOverAds", "call GambitADS.LevelCompleteAds", "call GambitADS.PauseGameAds",
            "call GambitADS.VungleAD", "call GambitADS.StartApp", "call GambitADS.AdmobNative", "call GambitADS.RemoveAdmobNative");
        var ads = Regex.Matches(printed, @"\[Ads\] (.*)").Select(m => m.Groups[1].Value.Trim());
        Assert.Equal(new[] { "AdMob interstitial shown", "Heyzap interstitial shown", "Unity Ads video shown", "Unity Ads video shown",
            "Vungle interstitial shown", "StartApp interstitial shown", "AdMob native banner Banner 640x350 shown at BOTTOM_CENTER",
            "AdMob native banner Banner removed" }, ads);
        Assert.True(admob.Admob.Instance().isInterstitialReady() && Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID"));
    }

    [Fact]
    public void Job29_DropPointMembers()
    {
        Play.Level(1);
        // Member set 1 is the helicopter drop pair and set 2 the ground drop pair. Set 1 leaves
        // the ground prisoner off.
        Play.Run("call BusScriptDropPoint.EnableMembers 1");
        Assert.True(Play.On("Heli Drop Prisoner") && Play.On("Heli Drop Follow Cam"));
        Assert.False(Play.On("Ground Drop Prisoner"));
        Play.Run("call BusScriptDropPoint.EnableMembers 2");
        Assert.True(Play.On("Ground Drop Prisoner") && Play.On("Ground Drop Follow Cam"));
    }

    [Fact]
    public void Job30_LevelGuideArrows()
    {
        // Level 4 starts with only its come arrow, and level 3's arrows stay off. EnableBackArrows
        // 4 swaps the come arrow for the back arrow.
        Play.Level(4);
        Assert.True(Play.On("Level 4 Come Arrow"));
        Assert.False(Play.On("Level 4 Back Arrow") || Play.On("Level 3 Arrows"));
        Play.Run("call LevelDisablingScript.EnableBackArrows 4");
        Assert.True(Play.On("Level 4 Back Arrow"));
        Assert.False(Play.On("Level 4 Come Arrow"));
    }
}
