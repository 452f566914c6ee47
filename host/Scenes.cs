// The five scenes, built in code as the engine would load them from scene files: only the objects the
// scripts use, with the names, tags and inspector values the code looks up. Art is blank named
// sprites, links are placeholder addresses and ad ids are placeholders.
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The toggles whose click calls these methods: a call flips the toggle first, or sets it to the call's value.</summary>
    public static readonly System.Collections.Generic.Dictionary<string, Toggle> toggles = new System.Collections.Generic.Dictionary<string, Toggle>();

    /// <summary>
    /// Host.Main calls this before its first LoadScene, so every name must be registered first and
    /// must match the text given to SceneManager.LoadScene exactly, such as the "Menu" that
    /// Host.Main loads.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Bus Selection", BusSelection);
        Engine.AddScene("Level Selection", LevelSelection);
        // The Loading Scene holds a single object with LoadingSceneOwnScript, so its builder is
        // written inline.
        Engine.AddScene("Loading Scene", () => Add<LoadingSceneOwnScript>("Loading"));
        Engine.AddScene("Game", Game);
    }

    /// <summary>
    /// The game, sound and ad managers are built only in this builder; no other scene here creates
    /// a GameManager, SoundManager or GambitADS.
    /// </summary>
    static void Menu()
    {
        Add<GameManager>("Game Manager");
        var sound = Add<SoundManager>("Sound Manager");
        // The four audio sources are made children of the Sound Manager object through the parent
        // argument, so they sit under it rather than at the root.
        sound.bgMusic = Add<AudioSource>("Menu Music", sound.gameObject);
        sound.click = Add<AudioSource>("Click", sound.gameObject);
        sound.error = Add<AudioSource>("Error", sound.gameObject);
        sound.cheers = Add<AudioSource>("Cheers", sound.gameObject);

        var ads = Add<GambitADS>("Ads");
        ads.unityID = "UNITY_GAME_ID";
        ads.admobBannerID = "ADMOB_BANNER_ID";
        ads.admobInterID = "ADMOB_INTERSTITIAL_ID";
        ads.AdmobRewarded = "ADMOB_REWARDED_ID";
        ads.heyzapId = "HEYZAP_PUBLISHER_ID";
        ads.vungleAppID = "VUNGLE_APP_ID";
        ads.vunglePlacementID = "VUNGLE_PLACEMENT_ID";   // the placement GamePlayManager asks for
        LoadingPanel();

        var nav = Add<NavigationMenu>("Navigation Menu");
        nav.privacyLink = "https://example.com/privacy";
        nav.rateLink = "https://example.com/rate";
        nav.moreLink = "https://example.com/more";
        // Fade creates this scene's Fade Outgoing object; here it is kept on the navigation menu,
        // while the other builders call Fade and keep nothing.
        nav.FadeOutgoingAnimator = Fade();
        nav.settingsBlurAnimator = Add<Animator>("Settings Blur");
        nav.settingsBoxAnimator = Add<Animator>("Settings Box");
        // This material has no float properties set, so the stub's GetFloat reads 0 from it until
        // one is set.
        nav.blurMat = new Material("Blur");
        // The chained assignment gives both blur speeds the same value, 3.
        nav.speedToBlur = nav.speedToUnBlur = 3;
        nav.blurBG = Add<Image>("Blur BG");
        nav.soundBtn = Add<Toggle>("Sound Toggle");
        nav.musicBtn = Add<Toggle>("Music Toggle");
        // Each key must equal the Script.Method text of a call command exactly, since the
        // dictionary compares case-sensitively; only these two toggles are flipped by calls in the
        // Menu.
        toggles["NavigationMenu.SoundOnOff"] = nav.soundBtn;
        toggles["NavigationMenu.MusicOnOff"] = nav.musicBtn;

        var menu = Add<MenuScript>("Menu Script");
        // Set writes these by reflection; a field name that does not exist makes GetField return
        // null and SetValue throw NullReferenceException while the scene is being built.
        Set(menu, "More_By_Us_URL", "https://example.com/more");
        Set(menu, "Rate_Us", "https://example.com/rate");
        Set(menu, "Privacy_Policy", "https://example.com/privacy");

        var settings = Add<SettingsManager>("Settings Manager");
        // The quality toggles are not entered in toggles, so a call to a SettingsManager method
        // leaves their isOn as it is.
        settings.lowToggle = Add<Toggle>("Low Quality Toggle");
        settings.mediumToggle = Add<Toggle>("Medium Quality Toggle");
        settings.highToggle = Add<Toggle>("High Quality Toggle");
        settings.recommendedSettingsText = Add<Text>("Recommended Text");
    }

    static void BusSelection()
    {
        Fade();
        LoadingPanel();
        // MoveBus and a BoxCollider share the Garage object.
        var garage = Add<MoveBus>("Garage");
        garage.gameObject.AddComponent<BoxCollider>();
        garage.handBrake = Add<Button>("Hand Brake");
        garage.move = Add<Button>("Move");
        // Each of the two buttons also gets an RCC_UIController on its own object.
        garage.handBrake.gameObject.AddComponent<RCC_UIController>();
        garage.move.gameObject.AddComponent<RCC_UIController>();
        var buses = Enumerable.Range(1, 3).Select(i =>
        {
            // Each bus is tagged Player and made kinematic, so physics does not move it; bus i
            // stands at x = 20 i, putting Bus 1, 2 and 3 at x 20, 40 and 60.
            var bus = Add<Rigidbody>("Bus " + i, tag: "Player");
            bus.isKinematic = true;
            bus.gameObject.AddComponent<BoxCollider>();
            bus.transform.localPosition = new Vector3(i * 20, 0, 0);
            return bus;
        }).ToArray();
        (garage.rb1, garage.rb2, garage.rb3) = (buses[0], buses[1], buses[2]);
        // The two points stand apart from the parked buses, at x -30 and -60, turned 90 and 80
        // degrees about the vertical axis.
        garage.busPoint2 = Point("Bus Point 2", new Vector3(-30, 0, 0), 90).gameObject;
        garage.busPoint3 = Point("Bus Point 3", new Vector3(-60, 0, 5), 80).gameObject;
        garage.lockPopAnimator = Add<Animator>("Lock");
        garage.blackStripAnimator = Add<Animator>("Black Strip");
        garage.price2000 = new Sprite("Price 2000");
        garage.price3000 = new Sprite("Price 3000");
        garage.PriceStrip = Add<Image>("Price Strip");
        garage.selectBtnAnimator = Add<Animator>("Select Button");
        garage.purchaseBtnAnimator = Add<Animator>("Purchase Button");
        garage.cashText = Add<Text>("Cash Text");
        garage.adsNotAvailable = Add<Animator>("Ads Not Available");
    }

    static void LevelSelection()
    {
        Fade();
        LoadingPanel();
        var levels = Add<LevelManager>("Level Manager");
        // Eleven buttons, Level 0 to Level 10, each with an Image; levelStatusBools and
        // levelNumsImages are built with the same length, so all three run from index 0 to 10
        // while totalLevels is 10.
        levels.levelButtons = Enumerable.Range(0, 11).Select(i =>
        {
            var button = Add<Button>("Level " + i);
            button.gameObject.AddComponent<Image>();
            return button;
        }).ToArray();
        levels.levelStatusBools = new bool[11];
        levels.levelNumsImages = Enumerable.Range(0, 11).Select(i => new Sprite("Number " + i)).ToArray();
        levels.lockLevelImage = new Sprite("Lock");
        levels.levelLockedStrip = Add<Animator>("Level Locked Strip");
        levels.totalLevels = 10;
    }

    /// <summary>
    /// Every bus is built up front and inactive, together with one set of cutscene objects that all
    /// of them point to.
    /// </summary>
    static void Game()
    {
        Fade();
        var manager = Add<GamePlayManager>("Game Play Manager");
        // This is the only builder that keeps its loading panel, here on the game play manager.
        manager.loadingPanel = LoadingPanel();
        // This camera object is placed at (0, 5, -10) and is handed to every BusScript as rccCam.
        var rccCam = Add<RCC_Camera>("RCC Camera").gameObject;
        rccCam.transform.position = new Vector3(0, 5, -10);
        Add<BusCameraScript>("Bus Camera");

        // The cutscene cameras, prisoners and the helicopter, shared by every bus's BusScript.
        var cam2 = Go("Cam 2", active: false);
        var cam3 = Go("Cam 3", active: false);
        var chopper = Go("Chopper", active: false);
        chopper.transform.position = new Vector3(40, 30, 60);
        var heli = chopper.AddComponent<HeliEvents>();
        heli.HeliAnimator = chopper.AddComponent<Animator>();
        (heli.cam1, heli.cam2, heli.cam3) = (cam2, Go("Heli Cam", active: false), cam3);
        // bezierMove is added disabled, so it does nothing until something enables it.
        chopper.AddComponent<SWS.bezierMove>().enabled = false;
        cam2.AddComponent<CameraLookAtHeli>().player = chopper;
        // Each prisoner group is a one-element array holding one inactive object with a
        // BoxCollider; the four groups cover heli and ground, pick-up and drop.
        GameObject[] Prisoner(string name)
        {
            var prisoner = Go(name, active: false);
            prisoner.AddComponent<BoxCollider>();
            return new[] { prisoner };
        }
        var heliMembers = Prisoner("Heli Prisoner");
        var groundMembers = Prisoner("Ground Prisoner");
        var heliMembersDrop = Prisoner("Heli Drop Prisoner");
        var groundMembersDrop = Prisoner("Ground Drop Prisoner");
        var heliFollow = Go("Heli Prisoner Follow Cam", active: false);
        var groundFollow = Go("Ground Prisoner Follow Cam", active: false);
        var heliFollowDrop = Go("Heli Drop Follow Cam", active: false);
        var groundFollowDrop = Go("Ground Drop Follow Cam", active: false);
        var busFocusHeli = Go("Bus Focus Cam Heli", active: false);
        var busFocusGround = Go("Bus Focus Cam Ground", active: false);
        var topStrip = Add<DOTweenAnimation>("Top Strip");
        var bottomStrip = Add<DOTweenAnimation>("Bottom Strip");

        var pick = Go("Pick Station", active: false);
        var drop = Go("Drop Station", active: false);
        // A stopper point is a tagged child of its station with a collider and a child sign; while
        // the station is inactive, the stop is inactive in the hierarchy even though its own
        // active flag is on.
        GameObject Stop(string name, GameObject station, string tag)
        {
            var stop = Go(name, station, tag: tag);
            stop.AddComponent<BoxCollider>();
            Go(name + " Sign", stop);
            return stop;
        }
        // The pick station's two stops are tagged Pick Stop and the drop station's two are tagged
        // Drop Stop.
        var heliStop = Stop("Heli Stopper Point", pick, "Pick Stop");
        var groundStop = Stop("Ground Stopper Point", pick, "Pick Stop");
        var heliStopDrop = Stop("Heli Stopper Point Drop", drop, "Drop Stop");
        var groundStopDrop = Stop("Ground Stopper Point Drop", drop, "Drop Stop");
        // The fail zone is a root object tagged Fail that carries only a BoxCollider.
        Add<BoxCollider>("Fail Zone", tag: "Fail");

        manager.Buses = new GameObject[4];   // slot 0 unused
        // Buses run from 1 to 3, so manager.Buses[i] holds the object named Bus i.
        for (int i = 1; i <= 3; i++)
        {
            // These buses keep the garage's names and Player tag, but start inactive and are not
            // kinematic.
            var bus = Go("Bus " + i, active: false, tag: "Player");
            bus.AddComponent<Rigidbody>();
            bus.AddComponent<BoxCollider>();
            bus.AddComponent<RCC_CarControllerV3>();
            // Three tagged camera points per bus: roof at (0, 3, 0) facing forward, wheel at (1.5,
            // 0.5, 2) turned 270 degrees, bumper at (0, 1, 5) turned 180 degrees to face back.
            Point("Roof Cam", new Vector3(0, 3, 0), 0, bus).gameObject.tag = "Roof Cam";
            Point("Wheel Cam", new Vector3(1.5f, 0.5f, 2), 270, bus).gameObject.tag = "Wheel Cam";
            Point("Bumper Cam", new Vector3(0, 1, 5), 180, bus).gameObject.tag = "Bumper Cam";
            // Every BusScript gets the same shared objects, so whichever bus is active works with
            // the one set of prisoners, cameras, strips and stops.
            var script = bus.AddComponent<BusScript>();
            (script.heliMembers, script.groundMembers, script.heliMembersDrop, script.groundMembersDrop) = (heliMembers, groundMembers, heliMembersDrop, groundMembersDrop);
            (script.heliMemFollowCam, script.groundMemFollowCam, script.heliMemFollowCamDrop, script.groundMemFollowCamDrop) = (heliFollow, groundFollow, heliFollowDrop, groundFollowDrop);
            (script.busFocusCamHeli, script.busFocusCamGround, script.chopper, script.cam2, script.rccCam) = (busFocusHeli, busFocusGround, chopper, cam2, rccCam);
            (script.topStrip, script.bottomStrip) = (topStrip, bottomStrip);
            (script.heliStopperPoint, script.groundStopperPoint, script.heliStopperPointDrop, script.groundStopperPointDrop) = (heliStop, groundStop, heliStopDrop, groundStopDrop);
            manager.Buses[i] = bus;
        }
        // Eleven points each, index 0 to 10; point i stands at x = 100 i, spawn at z 0 turned 30 i
        // degrees, pick at z 300 turned 20 i, drop at z 600 turned 10 i; index 3 gives a spawn at
        // (300, 0, 0) facing 90 degrees.
        manager.busSpawnPoints = Enumerable.Range(0, 11).Select(i => Point("Spawn Point " + i, new Vector3(i * 100, 0, 0), i * 30)).ToArray();
        manager.pickStationPoints = Enumerable.Range(0, 11).Select(i => Point("Pick Point " + i, new Vector3(i * 100, 0, 300), i * 20)).ToArray();
        manager.dropStationPoints = Enumerable.Range(0, 11).Select(i => Point("Drop Station Point " + i, new Vector3(i * 100, 0, 600), i * 10)).ToArray();
        (manager.stationPickGO, manager.stationDropGO) = (pick, drop);
        // The three panels start inactive; their buttons and cash text are made their children, so
        // those are inactive in the hierarchy until the panel is activated.
        manager.FailPanelAniamtor = Add<Animator>("Fail Panel", active: false);
        manager.CompletePanelAnimator = Add<Animator>("Complete Panel", active: false);
        manager.PausePanelAnimator = Add<Animator>("Pause Panel", active: false);
        manager.resumeBtn = Add<DOTweenAnimation>("Resume Button", manager.PausePanelAnimator.gameObject);
        manager.restartBtn = Add<DOTweenAnimation>("Restart Button", manager.PausePanelAnimator.gameObject);
        manager.homeBtn = Add<DOTweenAnimation>("Home Button", manager.PausePanelAnimator.gameObject);
        manager.cashEarned = Add<Text>("Cash Earned", manager.CompletePanelAnimator.gameObject);
        manager.adsNotAvailable = Add<Animator>("Ads Not Available");

        // The prisoners walk through these triggers; each one's name picks its camera step.
        var faceCam = Go("Face Cam Heli", active: false);
        var faceCamGround = Go("Face Cam Ground", active: false);
        var faceCamHeliDrop = Go("Face Cam Heli Drop", active: false);
        var faceCamGroundDrop = Go("Face Cam Ground Drop", active: false);
        // Eleven triggers, each a CamChanger with a BoxCollider, and all of them get the same
        // camera references.
        foreach (var name in new[] { "Face Trigger", "Change cam trigger bus focus", "Moo Trigger", "zameen Trigger", "Disable Mems Ground",
            "Disable Mems", "Drop Cam", "Heli Focus Cam", "Start TakeOff", "Drop Cam Ground", "Drop Focus Cam" })
        {
            var changer = Add<CamChanger>(name);
            changer.gameObject.AddComponent<BoxCollider>();
            (changer.heliMemFocusCam, changer.busFocusCam, changer.faceCam) = (heliFollow, busFocusHeli, faceCam);
            (changer.groundMemFollowCam, changer.faceCamGround, changer.busFocusCamGround) = (groundFollow, faceCamGround, busFocusGround);
            (changer.camHeliPrisonerFollowDrop, changer.faceCamHeliDrop, changer.cam3) = (heliFollowDrop, faceCamHeliDrop, cam3);
            (changer.camGroundPrisonerFollowDrop, changer.faceCamGroundDrop) = (groundFollowDrop, faceCamGroundDrop);
            // Every trigger shares the helicopter's own Animator.
            changer.chopperTakeOffAnimator = heli.HeliAnimator;
        }

        // The drop point gets the drop-side prisoners and follow cameras, not the pick-up ones.
        var dropPoint = Add<BusScriptDropPoint>("Drop Point");
        (dropPoint.heliMembers, dropPoint.groundMembers, dropPoint.heliMemFollowCam, dropPoint.groundMemFollowCam) = (heliMembersDrop, groundMembersDrop, heliFollowDrop, groundFollowDrop);

        var controls = Add<ControlManager>("Control Manager");
        controls.selectControlsAnimator = Add<Animator>("Select Controls");
        controls.onScreenControls = Add<Animator>("On Screen Controls");
        // The instruction object starts inactive, and its Image is the one that can take either of
        // the two sprites below.
        controls.pickDropAnimator = Add<Animator>("Pick Drop Instruction", active: false);
        controls.pickDropImage = controls.pickDropAnimator.gameObject.AddComponent<Image>();
        controls.pickSprite = new Sprite("Pick Instruction");
        controls.dropSprite = new Sprite("Drop Instruction");

        var timer = Add<TimerScript>("Timer");
        timer.timersBG = Add<Image>("Timer Fill");
        // One duration per level index 0 to 10: index 0 is 60, index 1 is 90, then each index adds
        // 10, reaching 180 at index 10.
        timer.LevelTimers = new float[] { 60, 90, 100, 110, 120, 130, 140, 150, 160, 170, 180 };
        timer.beepSound = Add<AudioSource>("Beep");
        timer.timeLeft = Add<Text>("Time Left");

        var nav = Add<NavigationGamePlay>("Navigation Game Play");
        nav.sirenButton = Add<Button>("Siren Button");
        nav.sirenButton.gameObject.AddComponent<Animator>();
        nav.SirenSound = Add<AudioSource>("Siren");
        nav.gamePlayMusic = Add<AudioSource>("Gameplay Music");

        // Each level's arrows: the come arrows show with the set, the back arrows after the pick-up.
        var arrows = Add<LevelDisablingScript>("Level Arrows");
        // Levels 1 to 10 each get a set of arrows; for n = 4 this writes lvl4EnabledIArrows,
        // lvl4ComeArrows and lvl4BackArrows, each a one-element array.
        for (int n = 1; n <= 10; n++)
        {
            var set = Go($"Level {n} Arrows", active: false);
            Set(arrows, $"lvl{n}EnabledIArrows", new[] { set });
            Set(arrows, $"lvl{n}ComeArrows", new[] { Go($"Level {n} Come Arrow", set) });
            // The back arrow is also inactive on its own, so activating the set shows only the
            // come arrow until the back arrow is switched on too.
            Set(arrows, $"lvl{n}BackArrows", new[] { Go($"Level {n} Back Arrow", set, active: false) });
        }
    }

    static Animator Fade() => Add<Animator>("Fade Outgoing");

    /// <summary>
    /// An Animator object with LoadingOwnScript; only the Game builder keeps the returned object.
    /// </summary>
    static GameObject LoadingPanel()
    {
        var panel = Add<Animator>("Loading Panel").gameObject;
        panel.AddComponent<LoadingOwnScript>();
        return panel;
    }

    /// <summary>
    /// Every object starts here: tag first, then parent, then the active flag; with no parent,
    /// SetParent gets null and the object stays at the root.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after Go has set the active flag, so components on an inactive object
    /// are added while it is off.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
        Go(name, parent, active, tag).AddComponent<T>();

    /// <summary>
    /// Position and rotation are local to the parent, and world values when there is none; the yaw
    /// turns about the vertical axis only.
    /// </summary>
    static Transform Point(string name, Vector3 localPosition, float yaw, GameObject parent = null)
    {
        var point = Go(name, parent).transform;
        point.localPosition = localPosition;
        point.localRotation = Quaternion.Euler(0, yaw, 0);
        return point;
    }

    /// <summary>An inspector value on a field the scripts keep private, or one of many numbered fields.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
}
