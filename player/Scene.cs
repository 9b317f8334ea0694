/*
 * Builds scene 0 in code each time SceneManager loads it. It creates the LevelManager, GameManager
 * and Balls roots, links their managers, then adds the ball skins, both menus, two levels and a
 * few stand-alone objects. Every object goes through Make, or Label for a Text. BuildMainMenu,
 * BuildGameMenu and Basket each fill one branch and set the script fields that point at what they
 * made. Order matters: the game menu must exist before any basket, which reads its child 0 and its
 * HUD labels.
 */
using BrateLor.Shaders.ImageEffects;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, built in code: the objects the game's scene holds, with every script placed where its
/// code expects it and its public fields set. Placeholders stand for art: no meshes, sounds or
/// pictures.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent; z is always
    /// 0.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, float x = 0, float y = 0)
    {
        return Make(name, parent, x, y).AddComponent<Text>();
    }

    public static void Build()
    {
        // The levels come first, so their pieces start before GameManager saves and hides them.
        var levels = Make("LevelManager", null);
        var manager = Make("GameManager", null);
        var balls = Make("Balls", null);
        var levelManager = levels.AddComponent<LevelManager>();
        var gameManager = manager.AddComponent<GameManager>();
        var ballManager = balls.AddComponent<BallManager>();
        // The managers are linked before any Start runs, since GameManager.Start reaches
        // LevelManager and BallManager through these fields.
        levelManager.GameManager = ballManager.GameManager = gameManager;
        gameManager._levelManager = levelManager;
        gameManager.BallManager = ballManager;

        // Balls gets one child per skin, in this order. BallManager.GetBall picks a child by the
        // Default_Ball index, so this order decides which index is which skin, and an index of 3
        // or more has no child.
        string[] skins = { "Classic", "Fire", "Crystal" };
        for (int i = 0; i < skins.Length; i++)
        {
            // Every skin starts at local (0, -3) under Balls; GameManager.PlaceBall later moves
            // the chosen one to the level's spawn point.
            var ball = Make(skins[i], balls.transform, 0, -3);
            ball.tag = "Player";
            ball.AddComponent<Ball>();
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Collider>();
            var sound = Make("FailSound", ball.transform);
            sound.AddComponent<AudioSource>();
            ball.AddComponent<trigger_donen_top>().panel = sound;
            var spec = ball.AddComponent<Spec>();
            spec.name = skins[i];
            // Worked values: Classic gets true, 0 and 0; Fire gets true, 5000 and 25; Crystal gets
            // false, 10000 and 50.
            spec.value = i < 2;
            spec.money = i * 5000;
            spec.money2 = i * 25;
        }

        var mainMenu = Make("MainMenu", manager.transform).AddComponent<MainMenu>();
        // GameMenu starts inactive; GameManager.Play turns it on and hides MainMenu.
        var gameMenu = Make("GameMenu", manager.transform, active: false).AddComponent<GameMenu>();
        gameManager._mainMenu = mainMenu;
        gameManager._gameMenu = gameMenu;
        BuildMainMenu(mainMenu, balls, manager);
        // Both menus are built before the levels, because Basket reads the game menu's child 0 and
        // its HUD labels. Those would still be null otherwise.
        BuildGameMenu(gameMenu, ballManager);

        // Level0 and Level1 are LevelManager's only children, so GameManager.SelectLevel wraps by
        // 2. A stored level of 2 plays Level0, 3 plays Level1, and -1 is raised to 0.
        var level0 = Make("Level0", levels.transform);
        Make("SpawnPoint", level0.transform, -5, 0).AddComponent<SpawnPoint>();
        Basket(level0.transform, 5, 2, balls, gameMenu);
        // Each swinging piece sits at its holder's origin, and the holder carries the position in
        // the level.
        var swing = Make("Swing", Make("SwingHolder", level0.transform, 2, 3).transform).AddComponent<salinim>();
        swing.mesafe = 1;
        swing.hiz = 2;
        swing.bekleme_suresi = 0.5f;
        var ballSwing = Make("BallSwing", Make("BallSwingHolder", level0.transform, 0, 6).transform).AddComponent<salinim_top>();
        ballSwing.mesafe = 1;
        ballSwing.hiz = 2;
        ballSwing.bekleme_suresi = 0.5f;
        var spinner = Make("Spinner", level0.transform, -2, 2).AddComponent<saga_don>();
        spinner.hiz = 90;
        spinner.bekleme_suresi = 0.5f;
        var paddle = Make("Paddle", level0.transform, 1, -1).AddComponent<pingpong>();
        paddle.aci = 30;
        paddle.hiz = 2;
        var door = Make("Door", level0.transform, -1, 6);
        door.AddComponent<dondur>().hiz = 0.5f;
        Make("Handle", door.transform, 0, 0.5f).AddComponent<dondur2>().gameObject.AddComponent<Collider>();
        var slider = Make("Slider", level0.transform, 3, -2);
        slider.AddComponent<Rigidbody>();
        slider.AddComponent<rigidbody_trigger>().kapanma_hizi = 2;
        var drop = Make("Drop", level0.transform, 0, 2);
        drop.AddComponent<Rigidbody>();
        // Drop always gets Balls' first child, Classic, whichever skin Default_Ball selects.
        drop.AddComponent<obje_tetik>().ball = balls.transform.GetChild(0).gameObject;

        var level1 = Make("Level1", levels.transform);
        Make("SpawnPoint", level1.transform, -5, 1).AddComponent<SpawnPoint>();
        Basket(level1.transform, 5, 3, balls, gameMenu);
        Make("Vanish", level1.transform, 0, 3).AddComponent<kapatma>().sure = 2;
        Make("Gem", Make("GemHolder", level1.transform, 1, 1).transform).AddComponent<Diamond>().gameObject.AddComponent<Collider>();
        var tilt = Make("Tilt", level1.transform, -2, 3).AddComponent<aci>();
        tilt.hiz = 5;
        tilt.acix = 45;
        tilt.bekleme_suresi = 0.5f;
        Make("Wheel", level1.transform, 2, -1).AddComponent<full_donus>().gameObject.AddComponent<Collider>();
        Make("Ring", level1.transform, -3, -1).AddComponent<cevre_acma>();
        Make("Crate", level1.transform, 3, 0).AddComponent<Rigidbody>();

        var purchaser = Make("Purchaser", null).AddComponent<Purchaser>();
        // Each public Text field of Purchaser gets its own Label child named after the field, so a
        // new Text field is filled with no change here. Fields of other types are not set.
        foreach (var field in typeof(Purchaser).GetFields())
            if (field.FieldType == typeof(Text)) field.SetValue(purchaser, Label(field.Name, purchaser.transform));

        var fps = Make("FPS", null);
        fps.AddComponent<Text>();
        // ekran_yazi is the FPS object itself, which also carries the Text.
        fps.AddComponent<fpscounter>().ekran_yazi = fps;
        var touch = Make("TouchDemo", null);
        touch.AddComponent<Rigidbody>();
        var touchDemo = touch.AddComponent<TouchPhaseExample>();
        touchDemo.thrust = 1;
        touchDemo.m_Text = Label("TouchText", touch.transform);

        var camera = Make("MainCamera", null);
        camera.AddComponent<Camera>();
        camera.AddComponent<IEBase>();

        // Objects for the editor helpers to work on.
        var editorLevels = Make("EditorLevels", null);
        var editorLevel = Make("EditorLevel", editorLevels.transform);
        var block = Make("Block", editorLevel.transform, 2, 1);
        var plank = Make("Plank", editorLevel.transform, -2, 6);
        plank.AddComponent<Rigidbody>();
        editorLevels.AddComponent<SetLevelObjects>();
        Make("CloneTool", null).AddComponent<CloneLevel>()._currentLevel = editorLevel.transform;
        var resetTool = Make("ResetTool", null).AddComponent<ResetLevel>();
        resetTool.target = Make("ResetTarget", null, 4, 4);
        // ResetTool gets Block and Plank from EditorLevel, and a separate root ResetTarget at (4,
        // 4).
        resetTool._targets = new[] { block, plank };
    }

    static void BuildMainMenu(MainMenu menu, GameObject balls, GameObject manager)
    {
        var t = menu.transform;
        menu._mainPanel = Make("MainPanel", t);
        menu._settingsPanel = Make("SettingsPanel", t, active: false);
        menu._diamond = Label("Diamond", t);
        menu._coin = Label("Coin", t);
        menu._heart = Label("Heart", t);
        menu._soundOn = Make("SoundOn", t).AddComponent<Image>();
        menu._soundOff = Make("SoundOff", t).AddComponent<Image>();

        var shop = Make("Shop", t, active: false);
        var shopManager = shop.AddComponent<Shop_manager>();
        // Shop is stored both as shop2 and as _shopPanel, and ShopPanel both as shop1 and as
        // shop_panel. Each pair is one object under two fields.
        menu.shop2 = menu._shopPanel = shop;
        var s = shop.transform;
        shopManager.shop1 = Make("ShopPanel", s);
        shopManager.shop_panel = shopManager.shop1;
        shopManager.Uyari_panel = Make("WarningPanel", s, active: false);
        shopManager.default_panel = Make("DefaultPanel", s, active: false);
        shopManager.buy_panel = Make("BuyPanel", s, active: false);
        shopManager.odul_panel = Make("RewardPanel", s, active: false);
        shopManager.price = Label("Price", s);
        shopManager.price2 = Label("Price2", s);
        shopManager.name = Label("Name", s);
        // There are three spawn points under Shop, at x -6, 0 and 6, all at y -3.
        shopManager.spawn_menu = Make("SpawnMenu", s, 0, -3);
        shopManager.spawn_Sol = Make("SpawnLeft", s, -6, -3);
        shopManager.spawn_Sag = Make("SpawnRight", s, 6, -3);
        // These get the Balls root and the GameManager object, not their components.
        shopManager.ball = balls;
        shopManager.gameManager = manager;
    }

    static void BuildGameMenu(GameMenu menu, BallManager ballManager)
    {
        var t = menu.transform;
        // TouchPanel is made first so it is child 0 of GameMenu. Basket takes GetChild(0) as its
        // touch_panel, so a child added ahead of it would give the baskets the wrong object.
        var touchControl = Make("TouchPanel", t).AddComponent<touch_control>();
        touchControl._ballManager = ballManager;
        menu._mainPanel = Make("HUD", t);
        menu._coinText2 = Label("CoinText2", menu._mainPanel.transform);
        menu._diamondText2 = Label("DiamondText2", menu._mainPanel.transform);
        menu._heartText = Label("HeartText", menu._mainPanel.transform);
        Label("LevelLabel", menu._mainPanel.transform).gameObject.AddComponent<level>();
        menu._hearts = new Image[3];
        menu.temp_pos_heart = new Vector3[3];
        for (int i = 0; i < 3; i++)
        {
            // The hearts sit at x -1, 0 and 1 and y 4.5, each with one Image and one
            // DOTweenAnimation. _hearts and temp_pos_heart are both sized 3 to match.
            var heart = Make("Heart" + i, menu._mainPanel.transform, i - 1, 4.5f);
            menu._hearts[i] = heart.AddComponent<Image>();
            heart.AddComponent<DOTweenAnimation>();
        }
        // Every panel after the HUD starts inactive.
        menu._pausePanel = Make("PausePanel", t, active: false);
        menu._succesPanel = Make("SuccesPanel", t, active: false);
        menu._coinText = Label("CoinText", menu._succesPanel.transform);
        menu._diamondText = Label("DiamondText", menu._succesPanel.transform);
        menu._levelSuccesText = Label("LevelSuccesText", menu._succesPanel.transform);
        menu._failPanel = Make("FailPanel", t, active: false);
        menu._levelFailText = Label("LevelFailText", menu._failPanel.transform);
        menu._failCountDown = Label("FailCountDown", menu._failPanel.transform);
        menu.heart_value = Label("HeartValue", menu._failPanel.transform);
        menu._doublePanel = Make("DoublePanel", t, active: false);
        menu._doubleText = Label("DoubleText", menu._doublePanel.transform);
        menu._resumePanel = Make("ResumePanel", t, active: false);
        menu.warning_panel = Make("WarningPanel", t, active: false);
    }

    /// <summary>
    /// A bin: its coin and diamond effects as its first children, then the animated bin, the mesh
    /// and the particles.
    /// </summary>
    static void Basket(Transform level, float x, float y, GameObject balls, GameMenu menu)
    {
        var bin = Make("Basket", level, x, y);
        bin.AddComponent<Collider>();
        bin.AddComponent<AudioSource>();
        Make("CoinEffect", bin.transform);
        Make("DiamondEffect", bin.transform);
        var animated = Make("Animated", bin.transform);
        animated.AddComponent<Animator>();
        var mesh = Make("Mesh", bin.transform);
        // The clip has only a name; its length stays at the class default of 1.
        mesh.AddComponent<Animation>().clip = new AnimationClip { name = "Take 001" };
        mesh.AddComponent<BasketAnimation>();
        var basket = bin.AddComponent<Basket>();
        basket._animation = animated;
        basket._mesh = mesh;
        basket.ball_manager = balls;
        basket.touch_panel = menu.transform.GetChild(0).gameObject;
        var sound = bin.AddComponent<Trash_sound>();
        sound.top_girdi = new[] { new AudioClip { name = "in" } };
        sound.kapanma = new[] { new AudioClip { name = "close" } };
        // The sound script gets the game menu's HUD coin and diamond labels, both as Transform and
        // as Text, plus the heart label.
        sound.money = menu._coinText2.transform;
        sound.diamond = menu._diamondText2.transform;
        sound.money_tex = menu._coinText2;
        sound.diamond_tex = menu._diamondText2;
        sound.heart_tex = menu._heartText;
        sound.particle_cop = Make("Particles", bin.transform);
    }
}
