// The game's four scenes, built as their scene files hold them: the objects, their components,
// the values and references set in the inspector, and what each control is wired to.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>The play controls' pedals: what pressing and letting go of each calls.</summary>
    public static readonly Dictionary<string, (UnityAction down, UnityAction up)> pedals = new Dictionary<string, (UnityAction, UnityAction)>();
    /// <summary>
    /// One mixer object is shared by MainMenu and Settings, so both change the same mixer.
    /// </summary>
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };
    /// <summary>
    /// Makes Register run once, so a second call does not add the scenes again.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Each builder is handed over here and only runs when its scene is loaded.
    /// </summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        SceneManager.AddScene("MainMenu", MainMenuScene);
        SceneManager.AddScene("Garage", GarageScene);
        SceneManager.AddScene("levelSelection", LevelSelectionScene);
        SceneManager.AddScene("Game", GameScene);
    }

    /// <summary>
    /// A null parent leaves the object at the root; active false makes it start hidden until a
    /// script shows it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Sets the local position, so a child's position is relative to its parent, e.g. a wheel at x
    /// -1.2 sits 1.2 units behind the body.
    /// </summary>
    static GameObject At(this GameObject g, float x, float y)
    {
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Adds the component, then runs set on it to fill in its fields, and returns it so calls can
    /// chain.
    /// </summary>
    static T With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static Text Label(string name, GameObject parent, string text = "") => Obj(name, parent).With<Text>(t => t.text = text);

    /// <summary>
    /// The button gets an Image as its target graphic and click as its only listener.
    /// </summary>
    static MultiImageButton Btn(string name, GameObject parent, UnityAction click)
    {
        GameObject g = Obj(name, parent);
        return g.With<MultiImageButton>(b => { b.targetGraphic = g.With<Image>(); b.onClick.AddListener(click); });
    }

    /// <summary>A panel that starts hidden, with its message and an OK button that hides it.</summary>
    static GameObject Notice(string name, GameObject parent, string message)
    {
        // The panel starts hidden; its OK button closes over the panel and hides it again.
        GameObject panel = Obj(name, parent, false);
        Label(name + "Text", panel, message);
        Btn("OK", panel, () => panel.SetActive(false));
        return panel;
    }

    static GameObject Loader(GameObject canvas)
    {
        GameObject screen = Obj("LoadingScreen", canvas, false);
        // The Loading component gets the bar, whose fill starts at zero. Scripts show this hidden
        // screen to change scene, as GameManager does after setting Loading.scene.
        screen.With<Loading>(l => l.loadingBar = Obj("LoadingBar", screen).With<Image>(i => i.fillAmount = 0));
        return screen;
    }

    static Text CoinsLabel(GameObject canvas)
    {
        Text coins = Label("Coins", canvas);
        // CoinsDisplay sits on the label's own object and writes into that same label.
        coins.gameObject.With<CoinsDisplay>(d => d.coinsLabel = coins);
        return coins;
    }

    /// <summary>
    /// Every scene adds an AdsManager; AdsManager.Awake keeps the first one across scenes and
    /// destroys the ones met later.
    /// </summary>
    static void Ads() => Obj("AdsManager").With<AdsManager>(a =>
    {
        a.bannerId = "banner-unit";
        a.interstitialId = "interstitial-unit";
        a.rewardedId = "rewarded-video-unit";
        a.storeUrl = "market://details?id=com.toto.drive";
    });

    static void MainMenuScene()
    {
        Ads();
        GameObject canvas = Obj("Canvas");
        MainMenu menu = Obj("MainMenu").With<MainMenu>(m => m.audioMixer = mixer);
        menu.txtDistance = Label("BestDistance", canvas);
        CoinsLabel(canvas);
        // Each pair is the button's object name and the action string it sends to
        // MainMenu.OnClick, e.g. the VideoForCoins button sends "WatchVideo".
        foreach (var (button, action) in new[] { ("Settings", "SETTING"), ("Rate", "RATE"), ("Leaderboard", "LEADERBOARD"),
            ("Garage", "GARAGE"), ("Exit", "EXIT"), ("VideoForCoins", "WatchVideo"), ("Shop", "SHOP") })
            Btn(button, canvas, () => menu.OnClick(action));

        menu.SettingScreen = Obj("SettingScreen", canvas, false);
        Settings settings = menu.SettingScreen.With<Settings>(s => s.audioMixer = mixer);
        // The listeners pass only an index, 0 for music and 1 for sound, not the slider's new
        // value.
        settings.musicSlider = Obj("Music", menu.SettingScreen).With<Slider>(s => s.onValueChanged.AddListener(v => settings.OnValueChange(0)));
        settings.soundSlider = Obj("Sound", menu.SettingScreen).With<Slider>(s => s.onValueChanged.AddListener(v => settings.OnValueChange(1)));
        Btn("SaveSettings", menu.SettingScreen, settings.Save);
        Btn("CloseSettings", menu.SettingScreen, settings.Close);
        GameObject vibration = Obj("Vibration", menu.SettingScreen);
        vibration.With<Toggle>();
        // DemoToggle gets both labels; the off label starts hidden, so "vibration on" shows first.
        vibration.With<DemoToggle>(d =>
        {
            d.on = Label("VibrationOn", vibration, "vibration on").gameObject;
            d.off = Label("VibrationOff", vibration, "vibration off").gameObject;
            d.off.SetActive(false);
        });

        // Makes a hidden message panel whose Back button sends "Back" to the menu.
        GameObject Screen(string name, string message)
        {
            GameObject panel = Obj(name, canvas, false);
            Label(name + "Text", panel, message);
            Btn("Back", panel, () => menu.OnClick("Back"));
            return panel;
        }
        menu.notEnoughCoinsScreen = Screen("NotEnoughCoins", "Not enough coins");
        menu.congratsScreen = Screen("Congrats", "Congratulations! You earned 500 coins");
        menu.videoNotAvailScreen = Screen("VideoNotAvailable", "No video available now");

        menu.shopScreen = Obj("Shop", canvas, false);
        FreeCreadits shop = menu.shopScreen.With<FreeCreadits>();
        // The shop's dialog is visible inside the still hidden shop screen, while its alert window
        // starts hidden. Both the dialog's close button and the alert's OK button send "CLOSE".
        shop.DialogWindow = Obj("ShopDialog", menu.shopScreen);
        Btn("CashVideo", shop.DialogWindow, () => shop.OnClick("CASH"));
        Btn("GoldVideo", shop.DialogWindow, () => shop.OnClick("GOLD"));
        Btn("CloseShop", shop.DialogWindow, () => shop.OnClick("CLOSE"));
        shop.AlertWindow = Obj("ShopAlert", menu.shopScreen, false);
        shop.TxtTitle = Label("AlertTitle", shop.AlertWindow, "Free coins");
        shop.TxtMessage = Label("AlertMessage", shop.AlertWindow);
        Btn("OK", shop.AlertWindow, () => shop.OnClick("CLOSE"));
        menu.LoadingScreen = Loader(canvas);
    }

    static void GarageScene()
    {
        Ads();
        GameObject canvas = Obj("Canvas");
        Obj("Garage").With<Garage>();
        GameObject loading = Loader(canvas);
        CarSelection selection = Obj("CarSelection").With<CarSelection>();
        // Index order matters: cars, price and the Game scene's car prefabs share it, so index 1
        // is the Pickup, costs 500 and picks the Pickup prefab.
        selection.cars = new[] { Label("Car1", canvas, "Jeep").gameObject, Label("Car2", canvas, "Pickup").gameObject, Label("Car3", canvas, "Monster truck").gameObject };
        selection.price = new[] { 0, 500, 1500 };
        selection.priceTxt = Label("Price", canvas);
        selection.totalCashTxt = CoinsLabel(canvas);
        selection.btnBuy = Btn("BuyCar", canvas, selection.BuyCar).gameObject;
        selection.insufficientCashUI = Notice("NotEnoughCash", canvas, "Not enough coins for this car");
        Btn("NextCar", canvas, selection.next);
        Btn("PreviousCar", canvas, selection.previuos);

        // One notice is shared by both upgrades.
        GameObject insufficientCoins = Notice("NotEnoughCoinsForUpgrade", canvas, "Not enough coins for this upgrade");
        // Builds one upgrade: "Engine" gets the key "engineUpgrade" and ten level costs from 0 to
        // 900 in steps of 100.
        Upgrade Trait(string name) => Obj(name + "Upgrade").With<Upgrade>(u =>
        {
            u.upgradeKey = name.ToLower() + "Upgrade";
            u.upgradeCost = new[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900 };
            u.upgradeButton = Btn("Upgrade" + name, canvas, u.UpgradePressed);
            u.upgradeLabel = Label(name + "Level", canvas);
            u.costLabel = Label(name + "Cost", canvas);
            u.insufficientCoins = insufficientCoins;
            u.LoadingScreen = loading;
        });
        Upgrade engine = Trait("Engine");
        Trait("Fuel");
        // Play and Back go through the engine upgrade's OnClick, with "START" and "BACK".
        selection.playBtn = Btn("Play", canvas, () => engine.OnClick("START"));
        Btn("Back", canvas, () => engine.OnClick("BACK"));
    }

    static void LevelSelectionScene()
    {
        Ads();
        GameObject canvas = Obj("Canvas");
        LevelSelection selection = Obj("LevelSelection").With<LevelSelection>();
        selection.LoadingScreen = Loader(canvas);
        selection.levelBtns = new Button[15];
        selection.glow = new GameObject[15];
        // Builds 15 level buttons named Level1 to Level15; only Level1 starts interactable.
        for (int i = 0; i < 15; i++)
        {
            // A copy per pass, so each button's lambda keeps its own index; the loop variable
            // alone would be shared by every lambda. Level1 calls SelectLevel(0).
            int level = i;
            MultiImageButton button = Btn("Level" + (i + 1), canvas, () => selection.SelectLevel(level));
            selection.glow[i] = Obj("Glow" + (i + 1), button.gameObject).With<Image>().gameObject;
            button.interactable = i == 0;
            selection.levelBtns[i] = button;
        }
        Btn("Start", canvas, () => selection.OnClick("START"));
        Btn("Back", canvas, () => selection.OnClick("BACK"));
        // Hint1 starts shown and Hint2 hidden; NextHint hides the first and shows the second.
        GameObject hint = Obj("Hint1", canvas), next = Obj("Hint2", canvas, false);
        Label("Hint1Text", hint, "Pick an open level");
        Label("Hint2Text", next, "Then tap Start");
        ShowNextOnClick pages = hint.With<ShowNextOnClick>(s => { s.toHide = hint; s.next = next; });
        Btn("NextHint", hint, pages.OnClick);
    }

    /// <summary>A car prefab: the body with its joints, the wheels, Toto, the dust and the explosion.</summary>
    static GameObject Car(string name, GameObject parent, float acceleration)
    {
        // The body is tagged "Player". Its acceleration is 400, 500 or 600, set by the caller for
        // each car.
        GameObject body = Obj(name, parent);
        body.tag = "Player";
        Rigidbody2D bodyRigidbody = body.With<Rigidbody2D>();
        body.With<BoxCollider2D>();
        body.With<AudioSource>();
        body.With<SpriteRenderer>();
        CarScript car = body.With<CarScript>(c => { c.acceleration = acceleration; c.tyres = new PhysicsMaterial2D(); });
        // Each wheel hangs 0.6 below the body's centre, the front one 1.2 ahead and the back one
        // 1.2 behind, with a collider of radius 0.5.
        GameObject Wheel(string wheel, float x)
        {
            GameObject w = Obj(wheel, body).At(x, -0.6f);
            w.tag = "Wheel";
            w.With<Rigidbody2D>();
            w.With<CircleCollider2D>(c => c.radius = 0.5f);
            return w;
        }
        GameObject front = Wheel("FrontWheel", 1.2f), back = Wheel("BackWheel", -1.2f);
        // Only the back wheel reports ground contact, and Player.Frames grounds it when the car
        // appears.
        back.With<BackWheel>();
        car.backWheelCollider = back.GetComponent<CircleCollider2D>();
        GameObject toto = Obj("Toto", body).At(0, 1);
        // Toto sits 1 above the body and is held by two hinge joints, one on the body pointing to
        // Toto and one on Toto pointing back to the body.
        body.With<HingeJoint2D>(j => j.connectedBody = toto.With<Rigidbody2D>());
        toto.With<CircleCollider2D>();
        toto.With<HingeJoint2D>(j => j.connectedBody = bodyRigidbody);
        toto.With<TotoCollision>(t => t.fw = front);
        // The back wheel's joint is added before the front one's, so the body carries two
        // WheelJoint2D components in that order.
        car.backWheelJoint = body.With<WheelJoint2D>(j => j.connectedBody = back.GetComponent<Rigidbody2D>());
        car.frontWheelJoint = body.With<WheelJoint2D>(j => j.connectedBody = front.GetComponent<Rigidbody2D>());
        GameObject dust = Obj("Dust", body);
        dust.With<AudioSource>();
        car.particles = dust.With<ParticleSystem>();
        GameObject boom = Obj("Explosion", body);
        // The explosion starts disabled; CarScript.Explode switches it on.
        car.Explosion = boom.With<Explosion>(e => { e.effect = boom.With<ParticleSystem>(); e.sound = boom.With<AudioSource>(); e.enabled = false; });
        car.centerOfMass = Obj("CenterOfMass", body).At(0, -0.3f).transform;
        return body;
    }

    /// <summary>
    /// A box at the given root position, a trigger or a solid body, followed by its gameplay
    /// components. Player.Hit sends triggers OnTriggerEnter2D and solid bodies OnCollisionEnter2D.
    /// </summary>
    static void Touching(string name, float x, float y, bool trigger, Action<GameObject> add)
    {
        GameObject g = Obj(name).At(x, y);
        g.With<BoxCollider2D>(c => c.isTrigger = trigger);
        add(g);
    }

    static void GameScene()
    {
        Ads();
        // A three-second countdown before the run starts.
        GameManager gm = Obj("GameManager").With<GameManager>(g => g.timer = 3);
        GameObject mainCamera = Obj("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.With<Camera>(c => c.orthographicSize = 8);
        mainCamera.With<SmoothCamera2D>();
        mainCamera.With<MotionBlur>();
        mainCamera.With<Bloom>(b => b.enabled = false);
        // The mini camera starts inactive, its Camera disabled.
        gm.miniCam = Obj("MiniCamera", null, false);
        gm.miniCam.With<SmoothCamera>(s => s.cam = gm.miniCam.With<Camera>(c => c.enabled = false));
        gm.camRendrer = Obj("MiniCameraView", null, false);
        // GameManager places the car here and measures the run's distance from this x.
        gm.spawnPoint = Obj("SpawnPoint").At(0, 1).transform;
        ParallaxManager parallax = Obj("Parallax").With<ParallaxManager>(p =>
        {
            p.layer2 = Obj("Layer2").transform;
            p.layer3 = Obj("Layer3").transform;
            p.layer4 = Obj("Layer4").transform;
            p.layer5 = Obj("Layer5").transform;
            p.layer6 = Obj("Layer6").transform;
        });

        // An inactive parent holding templates: the line and the three cars stay hidden, and
        // GameManager instantiates the car saved as activeCar.
        GameObject prefabs = Obj("Prefabs", null, false);
        GameObject line = Obj("Line", prefabs);
        line.With<Line>(l => { l.lineRenderer = line.With<LineRenderer>(); l.edgeCol = line.With<EdgeCollider2D>(); });
        line.With<DestroyPath>();
        gm.cars = new[] { Car("Jeep", prefabs, 400), Car("Pickup", prefabs, 500), Car("MonsterTruck", prefabs, 600) };

        for (int i = 1; i <= 2; i++)
        {
            // Track1 starts at x 0 and Track2 at 1031.5; each track's gate trigger sits 500
            // further, at 500 and 1531.5.
            GameObject track = Obj("Track" + i).At((i - 1) * 1031.5f, 0);
            track.With<EdgeCollider2D>();
            Touching("Track" + i + "Gate", (i - 1) * 1031.5f + 500, 0, true, g => g.With<MapController>(m => m.trackObj = track));
        }
        // Coins at x 10, 20 and 30, then fuel at 40, nitro at 50, a solid hurdle at 60, a solid
        // bomb at 70 and the finish trigger at 1000.
        for (int i = 1; i <= 3; i++) Touching("Coin" + i, 10 * i, 2, true, g => g.With<Coin>());
        Touching("FuelCan", 40, 2, true, g => g.With<FuelScript>());
        Touching("Nitro", 50, 2, true, g => g.With<Nitro>());
        Touching("Hurdle", 60, 1, false, g => g.With<collisonWithHurdles>());
        GameObject bombSpot = Obj("BombSpot").At(70, 1);
        // The bomb's spawn spot is at the bomb's own starting place.
        Touching("Bomb", 70, 1, false, g => { g.With<bomb>(); g.With<setPosition>(s => s.spawnPoint = bombSpot.transform); });
        Touching("Finish", 1000, 1, true, g => { g.With<AudioSource>(); g.With<FinishTrigger>(f => f.youWin = new AudioClip()); });

        GameObject canvas = Obj("Canvas");
        gm.playGUI = Obj("PlayControls", canvas);
        Obj("Gas", gm.playGUI).With<Image>();
        Obj("Brake", gm.playGUI).With<Image>();
        // The only place pedals are registered: Gas presses and releases through Accelerate and
        // AcceleratorReleased, Brake through Deccelerate and ReverseReleased.
        pedals["Gas"] = (gm.Accelerate, gm.AcceleratorReleased);
        pedals["Brake"] = (gm.Deccelerate, gm.ReverseReleased);
        Btn("Pause", gm.playGUI, () => gm.OnClick("PAUSE"));
        GameObject hand = Label("HandHint", canvas, "Draw a path with your finger").gameObject;
        hand.SetActive(false);
        Obj("LineCreator").With<LineCreator>(l => { l.linePrefab = line; l.handMovement = hand; });

        (GameObject, Text, Text) EndScreen(string name)
        {
            GameObject panel = Obj(name, canvas, false);
            Text coins = Label(name + "Coins", panel), distance = Label(name + "Distance", panel);
            Btn("Retry", panel, parallax.Reset);
            Btn("Home", panel, () => gm.OnClick("HOME"));
            return (panel, coins, distance);
        }
        var (crashScreen, crashCoins, crashDistance) = EndScreen("CrashScreen");
        crashScreen.With<Crashed>(c => { c.txtCoins = crashCoins; c.txtDistance = crashDistance; });
        var (fuelScreen, fuelCoins, fuelDistance) = EndScreen("FuelOverScreen");
        fuelScreen.With<FuelOver>(c => { c.txtCoins = fuelCoins; c.txtDistance = fuelDistance; });

        GameObject resume = Obj("ResumeDialog", canvas, false);
        ResumeGame dialog = resume.With<ResumeGame>(r =>
        {
            r.txtTimer = Label("Countdown", resume);
            r.txtMsg = Label("ResumeMessage", resume);
            r.crashUI = crashScreen;
            r.fuelOver = fuelScreen;
        });
        Btn("ResumeWithCashVideo", resume, () => dialog.OnClick("CASH"));
        Btn("ResumeWithGoldVideo", resume, () => dialog.OnClick("GOLD"));
        Btn("GiveUp", resume, () => dialog.OnClick("CLOSE"));
        // The finish and crash panels are both this resume dialog.
        gm.finishGUI = gm.carCrashedGUI = resume;

        gm.totoDown = Obj("TotoDown", canvas, false);
        Label("TotoDownText", gm.totoDown, "Toto is down!");
        // TotoDown is given the play controls.
        gm.totoDown.With<TotoDown>(t => t.gamePlayUI = gm.playGUI);
        gm.pauseGUI = Obj("PausePanel", canvas, false);
        gm.pauseGUI.With<Paused>();
        Btn("Resume", gm.pauseGUI, () => gm.OnClick("RESUME"));
        Btn("Home", gm.pauseGUI, () => gm.OnClick("HOME"));
        gm.levelCompleteGUI = Obj("LevelComplete", canvas, false);
        Label("LevelCompleteText", gm.levelCompleteGUI, "Level complete! Bonus coins:");
        gm.bonusTxt = Label("Bonus", gm.levelCompleteGUI);
        Btn("Home", gm.levelCompleteGUI, () => gm.OnClick("HOME"));
        // GameManager shows this loading screen after "HOME" sets the next scene to MainMenu.
        gm.LoadingScreen = Loader(canvas);
    }
}
