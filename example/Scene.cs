/*
 * Builds the whole scene in code: managers, the UI canvas and panels, popup prefabs, game data,
 * sound, ads and store helpers, then the level with its ground row, camera platform, pieces and
 * prince, wiring each component's fields by hand. Small helpers create named objects at a local
 * position and attach components, colliders, sprites and one-state animators. _burnFx is shared by
 * every sub-block, so it must exist before the ground and the pieces are made. Falling and static
 * sub-blocks differ only in collider, tag and layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MUI;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as Unity would load it, with blank placeholder art. The playfield's
/// columns run from -4 to 4 over a static ground row at y -1; the prince starts at (0, 0).
/// </summary>
public static class Scene
{
    public static readonly int BlockLayer = LayerMask.NameToLayer("Block");
    /// <summary>
    /// The mask with only the Block layer's bit set, handed to the pieces, the game state and the
    /// prince for their queries.
    /// </summary>
    static readonly LayerMask Blocks = 1 << BlockLayer;
    static GameObject _burnFx;

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // False keeps the local position as given, so x and y are relative to the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new() =>
        Obj(name, parent, x, y).AddComponent<T>();

    static T Prefab<T>(string name) where T : Component, new() => Engine.Prefab(name).AddComponent<T>();

    static Text Label(string name, Component parent, string text = "")
    {
        var label = Add<Text>(name, parent.transform);
        label.text = text;
        return label;
    }

    static GameObject Hidden(string name, Component parent)
    {
        var go = Obj(name, parent.transform);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each animator starts with one named state and an optional clip event; the prince adds a
    /// second state itself.
    /// </summary>
    static Animator Animator(Component owner, string state, float length, string clipEvent = null)
    {
        var animator = owner.gameObject.AddComponent<Animator>();
        animator.AddState(state, length, clipEvent);
        return animator;
    }

    static Collider Box(Component owner, bool isTrigger, float size = 1)
    {
        var box = owner.gameObject.AddComponent<Collider>();
        box.isTrigger = isTrigger;
        box.size = new Vector3(size, size, size);
        return box;
    }

    static SpriteRenderer Art(Component owner, string sprite)
    {
        var renderer = owner.gameObject.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = sprite };
        return renderer;
    }

    /// <summary>
    /// Splits a 24-bit 0xRRGGBB value into channels from 0 to 1: 0xff8000 gives (1, about 0.5, 0).
    /// </summary>
    static Color Rgb(int hex) => new Color((hex >> 16) / 255f, (hex >> 8 & 255) / 255f, (hex & 255) / 255f);

    /// <summary>
    /// Static sub-blocks get a solid collider on the Block layer. Falling ones get a trigger tagged
    /// 'block' and keep the default layer, so queries through the Blocks mask, like
    /// PlayerController.IsBlock, don't see them. Screen draws them as '=' rather than '#'.
    /// </summary>
    static SubBlock SubBlock(string name, Transform parent, float x, float y, bool falling)
    {
        var sub = Add<SubBlock>(name, parent, x, y);
        sub.collider = Box(sub, falling);
        sub.rigid = sub.gameObject.AddComponent<Rigidbody>();
        sub.renderer = sub.gameObject.AddComponent<SpriteRenderer>();
        sub.mask = Blocks;
        sub.burnFx = _burnFx;
        sub.decoManager = sub.gameObject.AddComponent<DecoContainer>();
        sub.decoManager.topDeco = new[] { Hidden("Flower", sub), Hidden("Stone", sub) };
        sub.decoManager.grass = Hidden("Grass", sub);
        if (falling)
            sub.tag = "block";
        else
            sub.gameObject.layer = BlockLayer;
        return sub;
    }

    /// <summary>
    /// minimumX and maximumX bound the piece's origin so all its cells stay in columns -4 to 4:
    /// Bar3 spans -1 to 1, so its origin runs -3 to 3; Bar2 spans 0 to 1, so -4 to 3.
    /// </summary>
    static Block Piece(string name, int minimumX, int maximumX, params (int x, int y)[] cells)
    {
        var block = Prefab<Block>(name);
        block.minimumX = minimumX;
        block.maximumX = maximumX;
        block.mask = Blocks;
        foreach (var (x, y) in cells)
            block.subBlocks.Add(SubBlock("SubBlock", block.transform, x, y, true));
        return block;
    }

    /// <summary>
    /// Leaves a store link empty for a platform the game isn't on.
    /// </summary>
    static MoreGamesEntry Game(string name, string bundleID, bool android, bool ios) => new MoreGamesEntry
    {
        name = name,
        bundleID = bundleID,
        playstoreUrl = android ? "https://play.google.com/store/apps/details?id=" + bundleID : "",
        iosUrl = ios ? "https://apps.apple.com/app/" + bundleID : "",
    };

    public static void Build()
    {
        // The managers come first, so GameManager restores pro status before the banner starts.
        var manager = Obj("GameManager");
        manager.AddComponent<State_Init>();
        var menuState = manager.AddComponent<State_Menu>();
        var gameState = manager.AddComponent<State_Game>();
        var gameManager = manager.AddComponent<GameManager>();
        gameManager.colorSets = new List<ColorSet>
        {
            new ColorSet { cameraColor = Rgb(0x2b1b3d), bck = Rgb(0x4a2f63), groundColor = Rgb(0x6b4f2a) },
            new ColorSet { cameraColor = Rgb(0x10263b), bck = Rgb(0x23506e), groundColor = Rgb(0x3d5c2e) },
            new ColorSet { cameraColor = Rgb(0x3b1010), bck = Rgb(0x6e2323), groundColor = Rgb(0x4f3b2a) },
        };

        var canvas = Add<UiManager>("Canvas");
        var intro = Add<UiPanel_Init>("IntroPanel", canvas.transform);
        var menu = Add<UiPanel_Menu>("MenuPanel", canvas.transform);
        menu.controller = menuState;
        menu.topScoreLabel = Label("TopScore", menu);
        gameManager.removeAdsBtn = Obj("RemoveAdsButton", menu.transform);
        var gamePanel = Add<UiPanel_Game>("GamePanel", canvas.transform);
        gamePanel.controller = gameState;
        gamePanel.scoreLabel = Label("Score", gamePanel);
        gamePanel.princessLabel = Label("Princesses", gamePanel);
        gamePanel.overlayText = Label("Overlay", gamePanel);
        gamePanel.scoresfx = Animator(gamePanel.scoreLabel, "AddScore", 0.3f);
        // The views in this order are what SwitchPanel walks and what Screen searches for the
        // active panel.
        canvas.views = new List<MView<UiPanel>> { intro, menu, gamePanel };
        gameManager.uiManager = canvas;

        var popups = Add<PopupManager>("Popups");
        var gameOver = Prefab<GameOver_Popup>("GameOver_Popup");
        gameOver.scoreLabel = Label("RunScore", gameOver);
        gameOver.topScoreLabel = Label("RunTopScore", gameOver);
        var moreGames = Prefab<MoreGames_Popup>("MoreGames_Popup");
        moreGames.gamesLabel = Label("MoreGamesList", moreGames);
        var settings = Prefab<Settings_Popup>("Settings_Popup");
        settings.restorePurchaseButton = Obj("RestorePurchasesButton", settings.transform);
        var revive = Prefab<Revive_Popup>("Revive_Popup");
        revive.timeCounter = Label("ReviveCounter", revive);
        // PopupManager indexes this array by (int)PopupType, so the order must follow the enum's.
        popups.popupPrefabs = new BasePopup[]
        {
            gameOver, Prefab<Pause_Popup>("Pause_Popup"), Prefab<RateUs_Popup>("RateUs_Popup"), moreGames, settings,
            Prefab<Quit_Popup>("Quit_Popup"), revive,
        };
        var waiting = Prefab<WaitingScreen>("WaitingScreen");
        waiting.label = Label("WaitingLabel", waiting);
        waiting.allowToDestroy = Hidden("CloseButton", waiting);
        // Its one state, Hide, carries the OnHided clip event.
        waiting.animator = Animator(waiting, "Hide", 0.3f, "OnHided");
        popups.waitingScreenPrefab = waiting;
        popups.tooltipPrefab = Prefab<Text>("Tooltip");

        _burnFx = Engine.Prefab("BurnFx");
        _burnFx.AddComponent<ParticleSystem>();
        var data = Add<GameData>("GameData");
        // One placeholder sprite per SptiteType value, named after it.
        data.sprites = Enum.GetValues(typeof(SptiteType)).Cast<SptiteType>()
            .Select(type => new SptiteData { type = type, sprite = new Sprite { name = type.ToString() } }).ToList();
        data.princessPrefab = Engine.Prefab("Princess");
        // The tag and trigger box are what PlayerController.OnTriggerEnter matches when the prince
        // reaches a princess.
        data.princessPrefab.tag = "Princess";
        Box(data.princessPrefab.transform, true, 0.8f);
        Art(data.princessPrefab.transform, "Princess");

        var sound = Add<SoundManager>("SoundManager");
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        // One clip per Sfx_Single name; the single sequence holds three lava clips.
        sound.singleSfx = Enum.GetNames(typeof(Sfx_Single)).Select(clip => new AudioClip { name = clip }).ToArray();
        sound.sequences = new[] { new SfxSequence { clips = new[] { "Lava1", "Lava2", "Lava3" }.Select(clip => new AudioClip { name = clip }).ToArray() } };

        var ads = Add<AdsManager>("AdsManager");
        ads.rawProviders.Add(Obj("UnityAds", ads.transform));
        ads.rawProviders[0].AddComponent<UnityAdsProvider>();
        Add<AdmobBanner>("AdmobBanner");
        Add<IapManager>("IapManager");
        Add<SocialProxy>("SocialProxy");
        Add<SwipeDetector>("SwipeDetector");
        Add<PogressionManager>("PogressionManager");
        // The entries cover both platforms, Android only and iOS only, so filtering by platform
        // meets each case.
        Add<CrossPromotionManager>("CrossPromotionManager").gamesData = new CrossPlatformGamesScriptable
        {
            gamesEntries =
            {
                Game("This game", MT_Settings.GAME_BUNDLE_ID, true, true),
                Game("Android Only Game", "com.example.androidonly", true, false),
                Game("iOS Only Game", "com.example.iosonly", false, true),
                Game("Both Platforms Game", "com.example.both", true, true),
            },
        };

        // The level: static ground, the level container, and the camera platform carrying the
        // spawner above and the lava below.
        var ground = Obj("StaticGround");
        // Nine static cells at y -1 under columns -4 to 4, so the prince starting at (0, 0) finds
        // ground below him and walks.
        for (int x = -4; x <= 4; x++)
            gameState.staticSubBlocks.Add(SubBlock("Ground", ground.transform, x, -1, false));
        gameManager.ground = Art(Obj("GroundArt", null, 0, -2).transform, "Ground");
        // Children of the platform move with it: from y -4, the lava sits at -7, the camera at 1
        // and the spawner at 8.
        var platform = Obj("CameraPlatform", null, 0, -4);
        var lava = Obj("Lava", platform.transform, 0, -3);
        lava.tag = "Lava";
        // 20 wide, wider than the nine columns.
        Box(lava.transform, true).size = new Vector3(20, 1, 1);
        lava.AddComponent<KillZone>().bFx = Add<ParticleSystem>("LavaBurnFx", lava.transform);
        lava.AddComponent<KillZoneBlocks>();
        var camera = Add<Camera>("Main Camera", platform.transform, 0, 5);
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraShake>().animator = Animator(camera, "Small", 0.2f);
        // The background sits on the platform, level with the camera, so it moves with the view.
        gameManager.bck = new List<SpriteRenderer> { Art(Obj("Background", platform.transform, 0, 5).transform, "Background") };
        var cloud = Add<FxClouds>("Cloud", platform.transform, 6, 10);
        cloud.minX = -7;
        cloud.startX = 7;
        cloud.speed = 0.5f;
        Art(cloud, "Cloud");

        gameState.ui = gamePanel;
        gameState.mask = Blocks;
        // Level is a separate root, off the platform, so it stays in place while the platform
        // moves.
        gameState.levelContainer = Obj("Level").transform;
        gameState.cameraPlatform = platform.transform;
        gameState.spawner = Obj("Spawner", platform.transform, 0, 12).transform;
        gameState.lavaPivot = lava.transform;
        // The revive piece is the same three-cell bar as Bar3.
        gameState.revivePrefab = Piece("RevivePiece", -3, 3, (-1, 0), (0, 0), (1, 0));
        gameState.availableBlocks = new List<Block>
        {
            Piece("Single", -4, 4, (0, 0)),
            Piece("Bar2", -4, 3, (0, 0), (1, 0)),
            Piece("Bar3", -3, 3, (-1, 0), (0, 0), (1, 0)),
            Piece("Column2", -4, 4, (0, 0), (0, 1)),
            Piece("Corner", -4, 3, (0, 0), (1, 0), (0, 1)),
        };

        var prince = Add<PlayerController>("Prince");
        prince.tag = "Player";
        Box(prince, false, 0.8f);
        Art(prince, "Prince");
        prince.ui = gamePanel;
        prince.mask = Blocks;
        // The same column limits as the ground; Step turns him round at them.
        prince.minimumX = -4;
        prince.maximumX = 4;
        prince.animator = Animator(prince, "Run", 0.3f, "OnRunSfx");
        // Death's clip event is the one whose handler ends the game after OnPrepeareForGameOver
        // plays it.
        prince.animator.AddState("Death", 1f, "OnGameOverAnimationDone");
        prince.gameObject.AddComponent<PlayerAnimetionEvents>();
        prince.gameObject.AddComponent<BurnFx>().fx = Add<ParticleSystem>("PrinceBurnFx", prince.transform);
        prince.scoreFxPrefab = Prefab<ScoreFx>("ScoreFx");
        prince.scoreFxPrefab.label = prince.scoreFxPrefab.gameObject.AddComponent<TextMesh>();
        // A 0.4 trigger box 0.25 above his centre, linked back to the prince through controlelr.
        var head = Add<Desrtuctor>("Head", prince.transform, 0, 0.25f);
        head.controlelr = prince;
        head.fx = Add<ParticleSystem>("HeadFx", head.transform);
        Box(head, true, 0.4f);
        gameManager.playerDialog = Add<TextMesh>("PrinceDialog", prince.transform, 0, 1.5f);
        gameManager.playerDialog.gameObject.AddComponent<MeshRenderer>();
        // Sorting order 10 draws the dialog text above lower-ordered sprites.
        gameManager.playerDialog.gameObject.AddComponent<SortingLayerExposer>().SortingOrder = 10;
    }
}
