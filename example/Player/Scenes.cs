// Builds in code what the game's two scenes and its paper prefab hold in the engine: the objects, their
// components and the inspector values that the scripts read. Art and sound are blank placeholders, and plain
// values stand for the game data (prices, targets, misses allowed, placement ids): the README lists them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order is shared: index i picks the purchase menu, selection button, price text and price
    /// of the same fruit. It also sets the order of the fruit models, which follow the paper model
    /// among the prefab's children.
    /// </summary>
    public static readonly string[] Fruits = { "Apple", "Strawberry", "Watermelon", "Kiwi" };
    public static readonly string[] BinParts = { "Model_trash_can", "model_trash_can_collision_left", "model_trash_can_collision_right", "BottomOfBin" };

    /// <summary>
    /// Must run before Engine.Start. The prefab is built as ordinary objects, then Engine.Resource
    /// takes it out of the live list. Start's clearing and scene loads therefore leave it alone,
    /// and it appears only through Resources.Load and the copies that Instantiate makes.
    /// </summary>
    public static void Register()
    {
        // Build index 0 is the main menu and 1 the game; Engine.Load calls the builder at the
        // index it is given.
        Engine.Scenes = new System.Action[] { MainMenuScene, GameScene };
        var paper = Make("prefab_paper");
        paper.AddComponent<PaperBehaviour>();
        paper.AddComponent<Rigidbody>();
        paper.AddComponent<Collider>();
        paper.AddComponent<AudioSource>();
        // One child per model, all active: PaperModel first, then one per fruit in Fruits order.
        foreach (var model in new[] { "Paper" }.Concat(Fruits)) Make(model + "Model", paper.transform);
        Engine.Resource("prefab_paper", paper);
    }

    static void MainMenuScene()
    {
        var menu = Add<MainMenuScripts>("MainMenu");
        menu.SelectionMenu = Make("SelectionMenu");
        // Panels made inactive start hidden, and any children they get are hidden with them.
        menu.ModeMenu = Make("ModeMenu", active: false);
        menu.purchaseMenu = Fruits.Select(f => Make("PurchaseMenu" + f, active: false)).ToArray();
        menu.notEnoughMoneyMenu = Make("NotEnoughMoneyMenu", active: false);
        menu.SoundOnBtn = Make("SoundOnButton");
        menu.SoundOffBtn = Make("SoundOffButton");
        menu.loadingObj = Make("LoadingPanel", active: false);
        // The bar is a child of the loading panel, so it shows only while the panel does.
        menu.Loadingstatus = Add<Image>("LoadingBar", menu.loadingObj.transform);
        menu.selectionButton = Fruits.Select(f => Add<Button>(f + "Button", menu.SelectionMenu.transform)).ToArray();
        // Each price text is a child of the button at the same index.
        menu.selectionPrize = Fruits.Select((f, i) => Add<Text>(f + "Price", menu.selectionButton[i].transform)).ToArray();
        menu.scoreText = Add<Text>("TotalScore");
        // Prices in Fruits order: Apple 100, Strawberry 200, Watermelon 300, Kiwi 400.
        menu.prize = new[] { 100, 200, 300, 400 };
        menu.levelLock = new Sprite { name = "Lock" };
        menu.LevelSelectionMain = Make("LevelSelectionMain").transform;
        // Makes twenty-four level buttons, Level1 to Level24, under LevelSelectionMain. Each has
        // an Image whose sprite can be swapped and a label text holding its number.
        for (int i = 1; i <= 24; i++)
        {
            var level = Add<Button>("Level" + i, menu.LevelSelectionMain);
            level.gameObject.AddComponent<Image>();
            Add<Text>("LevelLabel" + i, level.transform).text = i.ToString();
        }
        Add<FacebookAdManager>("FacebookAdManager").interstitialId = "INTERSTITIAL_PLACEMENT_ID";
        Add<FacebookBannerAd>("FacebookBannerAd").bannerId = "BANNER_PLACEMENT_ID";
    }

    static void GameScene()
    {
        var wind = Add<WindUi>("WindUi");
        wind.windSpeed = Add<Text>("WindTextLeft");
        wind.windSpeed1 = Add<Text>("WindTextRight");
        var arrow = Add<ArrowDirectionHelper>("WindArrow");
        // Private fields are set by reflection. ArrowAnimation is made a child of the arrow.
        Serialize(arrow, "changeDirectionAnimation", Make("ArrowAnimation", arrow.transform).transform);
        Serialize(arrow, "windUi", wind);

        var manager = Add<PaperManager>("PaperManager");
        manager.wu = wind;
        manager.scoreText = Add<Text>("ScoreText");
        // Starts in the two-line form: the word Score, a newline, then the number.
        manager.scoreText.text = "Score\n0";
        manager.PerfectScore = Add<Text>("TargetText");
        manager.missBallText = Add<Text>("MissText");
        manager.parfectScore = Make("PerfectSign", active: false);
        manager.GameOverMenu = Make("GameOverMenu", active: false);
        manager.LevelCompleteMenu = Make("LevelCompleteMenu", active: false);
        manager.fanLeft = Make("FanLeft");
        manager.fanRight = Make("FanRight");
        manager.room = Enumerable.Range(0, 3).Select(i => Make("Room" + i)).ToArray();
        // One value per level index: UnderBall runs 3, 4, up to 26. missedBall uses integer
        // halving, so indices 0 and 1 get 15, 2 and 3 get 14, down to 4 for 22 and 23.
        manager.UnderBall = Enumerable.Range(0, 24).Select(i => 3 + i).ToArray();
        manager.missedBall = Enumerable.Range(0, 24).Select(i => 15 - i / 2).ToArray();
        manager.missedPaper = new List<GameObject>();
        manager.ad = manager.gameObject.AddComponent<AudioSource>();
        manager.paperTrowSound = new AudioClip { name = "PaperThrow" };
        manager.paperBounceSound = new AudioClip { name = "PaperBounce" };
        manager.parfectScoreSound = new AudioClip { name = "PerfectScore" };

        Make("PaperStart").tag = "paperStart";
        var bin = Make("RubbishBin");
        // Player's enter command finds the bin by this tag, so it must match exactly.
        bin.tag = "RubbishBin";
        // The bin's own collider is a trigger, reached by the enter command. Its parts get solid
        // colliders, reached by hit with a part name such as BottomOfBin.
        bin.AddComponent<Collider>().isTrigger = true;
        foreach (var part in BinParts) Make(part, bin.transform).AddComponent<Collider>();
        Make("Ground").AddComponent<Collider>();
        var camera = Make("MainCamera");
        // Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>
    /// Creating the GameObject adds it to Engine.Live at once. A null parent leaves it at the root,
    /// and scene loads remove root objects.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Creates a named object and returns the new component rather than the object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>Sets a private [SerializeField] field, as the engine does when it loads a scene.</summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
