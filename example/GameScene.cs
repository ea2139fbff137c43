// The host's part of Unity for the game: builds the main game scene as its scene file would hold it, fills Resources with the
// prefabs the code loads by path, and clicks the scene's buttons.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameScene
{
    public GameObject Root;
    public MainGameController Game;
    public YetiCharacterController Hero;
    public ChuncksManager Chunks;
    public MainScreenController MainScreen;
    public GameOverScreenController GameOver;
    public PauseScreenController Pause;
    public InternalAdController InternalAds;
    public ChunkStructure PlainChunk;
    public ChunkStructure SpikedChunk;
    /// <summary>
    /// Maps a command word to its button object. AddButton fills it, and Click and Program use it
    /// to find the button for a typed command. Registering the same command twice would keep only
    /// the later button.
    /// </summary>
    public readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    // Built inactive, filled in, then activated, as Unity loads a scene. The screens, the in-house ads and the collectables come
    // before the game, whose Start relies on their Instance. The language is the system's, loaded as the game starts.
    public static GameScene Load()
    {
        // Resources are registered and the language database is loaded before any component
        // exists, so any path the components load is already filled.
        FillResources();
        LocaleManager.LoadDatabase();
        var s = new GameScene();
        s.Root = new GameObject("UI Root");
        s.Root.SetActive(false);
        s.Root.AddComponent<NGUIUtilScalableUIRoot>();
        // Only manualHeight is set here; automatic is left at its default.
        s.Root.AddComponent<UIRoot>().manualHeight = MainGameController.SCREEN_SIZE_DESIGNED;
        s.BuildScreens();
        s.BuildWorld();
        s.Root.SetActive(true);
        return s;
    }

    void BuildScreens()
    {
        MainScreen = Node("MainScreen", Root).AddComponent<MainScreenController>();
        MainScreen._uiRoot = Node("MainScreenUI", MainScreen.gameObject);
        // Each button sends its function name to the screen controller's own object, not to the
        // button.
        AddButton("start", MainScreen._uiRoot, MainScreen.gameObject, "TapToStartPressed");
        AddButton("rate", MainScreen._uiRoot, MainScreen.gameObject, "RateMePressed");

        GameOver = Node("GameOverScreen", Root).AddComponent<GameOverScreenController>();
        var overUI = GameOver._uiRoot = Node("GameOverUI", GameOver.gameObject);
        GameOver._score = Node("Score", overUI).AddComponent<UILabel>();
        GameOver._bonus = Node("Bonus", overUI).AddComponent<UILabel>();
        GameOver._best = Node("Best", overUI).AddComponent<UILabel>();
        GameOver._newBestArrow = Node("NewBestArrow", overUI);
        // The medal thresholds are 0, 500 and 1500 points. Status reports the first medal sprite
        // it finds active, checking them in this order.
        GameOver._medals = new[] { Medal("Bronze", 0, overUI), Medal("Silver", 500, overUI), Medal("Gold", 1500, overUI) };
        AddButton("end", overUI, GameOver.gameObject, "EndPressed");

        Pause = Node("PauseScreen", Root).AddComponent<PauseScreenController>();
        Pause._uiRoot = Node("PauseUI", Pause.gameObject);
        AddButton("resume", Pause._uiRoot, Pause.gameObject, "PausePressed");
        AddButton("home", Pause._uiRoot, Pause.gameObject, "HomePressed");

        InternalAds = Node("InternalAds", Root).AddComponent<InternalAdController>();
        var adUI = InternalAds._internalAdRoot = Node("InternalAdUI", InternalAds.gameObject);
        // The ad root and each ad start inactive. Until the controller shows one, its buttons fail
        // activeInHierarchy, and Click answers that they are not on screen.
        adUI.SetActive(false);
        InternalAds._allAds = new[] { Node("KillAllZombiesAd", adUI), Node("KillAllZombiesAd2", adUI) };
        foreach (var ad in InternalAds._allAds) ad.SetActive(false);
        AddButton("closead", adUI, InternalAds.gameObject, "CloseAds");
        AddButton("store", adUI, InternalAds.gameObject, "KaZClicked");

        var effect = EngineHost.Prefab(new GameObject("CollectEffect"));
        effect.AddComponent<FXController>();
        effect.AddComponent<UISpriteAnimation>();
        var collectibles = Node("Collectibles", Root).AddComponent<CollectibleManager>();
        collectibles._fxRoot = Node("Effects", Root);
        // Twenty copies of the collect effect are pooled. The CollectibleManager gets the pool
        // description and a separate Effects node as its parent for shown effects.
        collectibles._collectibleFX = new ObjectPoolModel { _prefab = effect, _amount = 20 };
    }

    // Walls 40 wide at x = +-200 alternate sides so that a tap always has a wall to land on; the hero, 64 wide, starts at the
    // centre, and an obstacle edge on each side past the walls ends a jump into nothing.
    void BuildWorld()
    {
        // The same root holds the logo and, through ChuncksManager, the chunks, so the logo lies
        // among the walls.
        var chunksRoot = Node("ChunksRoot", Root);
        var logo = Node("YetiLogo", chunksRoot).AddComponent<UIAnchor>();
        logo.side = UIAnchor.Side.Top;
        logo.pixelOffset = new Vector2(0, -250);

        // Plain chunk layout: the right wall, 724 tall at y = 662, spans y 300 to 1024. The left
        // wall, 900 tall at y = 150, spans y -300 to 600. The two walls overlap between y 300 and
        // 600.
        var right = Wall("RightWall", 724);
        var left = Wall("LeftWall", 900);
        var spiked = Wall("SpikedRightWall", 724);
        // The spike, 30 wide at local x = -35, covers x -50 to -20. That is on the inner side of
        // the wall's 40-wide body (x -20 to 20). Placed at x = 200, it juts out at x 150 to 180.
        // Its height, y = 662 - 262 = 400, lies inside the wall's span.
        Box(Node("Spike", spiked), "Obstacle", 30, 30).transform.localPosition = new Vector3(-35, -262, 0);
        var pack = EngineHost.Prefab(Box(new GameObject("CollectablePack"), "CollectablePack", 10, 10));
        var pickups = Node("Collectables", pack);
        for (int i = 0; i < 4; i++)
        {
            var pickup = Box(Node("Pickup" + i, pickups), "Collectable", 40, 40);
            pickup.AddComponent<CollectibleController>();
            // Pickups sit at local y -150, -50, 50 and 150. With the pack placed at y = 450, they
            // end up at y 300, 400, 500 and 600 on the chunk.
            pickup.transform.localPosition = new Vector3(0, -150 + 100 * i, 0);
        }
        pack.AddComponent<WallController>()._collectables = pickups;
        PlainChunk = Chunk(Place(right, 200, 662), Place(left, -200, 150), Place(pack, 0, 450));
        // The spiked chunk reuses the same left wall prefab and has no collectables.
        SpikedChunk = Chunk(Place(spiked, 200, 662), Place(left, -200, 150));

        Chunks = Node("Chunks", Root).AddComponent<ChuncksManager>();
        Chunks._chunksRoot = chunksRoot;
        Chunks._chunksAvailable = new[] { PlainChunk, SpikedChunk };
        // ObjectPool keys its lists by prefab name, so these four prefabs need distinct names.
        // Each gets four copies. The pools do not grow, so a fifth request for the same prefab
        // returns null.
        Chunks._walls = Array.ConvertAll(new[] { right, left, spiked, pack }, p => new ObjectPoolModel { _prefab = p, _amount = 4 });
        // The edges are 40 wide at x = ±300, so their inner faces are at ±280. The walls occupy x
        // 180 to 220 on either side, which leaves a gap between each wall and its edge.
        Box(Node("LeftEdge", Root), "Obstacle", 40, 2048).transform.localPosition = new Vector3(-300, 0, 0);
        Box(Node("RightEdge", Root), "Obstacle", 40, 2048).transform.localPosition = new Vector3(300, 0, 0);

        var hero = Box(Node("Hero", Root), "Hero", 64, 64);
        hero.AddComponent<UIAnchor>();
        Hero = hero.AddComponent<YetiCharacterController>();
        // The three sounds and the two animations are separate components on the same object. They
        // are told apart only by the fields that hold them.
        Hero._deathSound = hero.AddComponent<AudioSource>();
        Hero._collectSound = hero.AddComponent<AudioSource>();
        Hero._jumpSound = hero.AddComponent<AudioSource>();
        Hero._wallDeathAnimation = hero.AddComponent<Animation>();
        Hero._dropDeathAnimation = hero.AddComponent<Animation>();
        // The tap button is a direct child of Root. Because of that, Click refuses it while the
        // pause screen or an in-house ad is up.
        AddButton("tap", Root, hero, "InputClicked");

        Game = Node("MainGame", Root).AddComponent<MainGameController>();
        Game._internalAds = InternalAds;
        Game._yetiLogoAnchor = logo;
        Game._wallTexture = Node("WallTexture", Root).AddComponent<UITexture>();
        Game._hero = Hero;
        Game._chunkManager = Chunks;
        // The pause button is both registered as the "pause" command and held by the game, so the
        // game can reach the same object.
        Game._pauseButton = AddButton("pause", Root, Game.gameObject, "PausePressed");
        Game._scoreLabel = Node("ScoreLabel", Root).AddComponent<UILabel>();
    }

    static GameObject Node(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Box(GameObject go, string tag, float width, float height)
    {
        go.tag = tag;
        go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return go;
    }

    static GameObject Wall(string name, float height)
    {
        var wall = EngineHost.Prefab(Box(new GameObject(name), "Wall", 40, height));
        wall.AddComponent<WallController>();
        return wall;
    }

    static WallStructure Place(GameObject prefab, float x, float y)
    {
        return new WallStructure { _wallPrefab = prefab, _positionOnChunk = new Vector3(x, y, 0), _rotationOnChunk = Quaternion.identity };
    }

    static ChunkStructure Chunk(params WallStructure[] walls)
    {
        var chunk = ScriptableObject.CreateInstance<ChunkStructure>();
        chunk._wallsInThisChunck = walls;
        // A chunk is one designed screen height tall.
        chunk._chunkSize = MainGameController.SCREEN_SIZE_DESIGNED;
        return chunk;
    }

    static MedalConfig Medal(string name, int minimum, GameObject parent)
    {
        return new MedalConfig { _medalSprite = Node(name, parent), _minimumPointRange = minimum };
    }

    /// <summary>
    /// The button object is named after the command plus "Button"; for example, "start" becomes
    /// "startButton" under MainScreenUI.
    /// </summary>
    GameObject AddButton(string command, GameObject parent, GameObject target, string functionName)
    {
        var button = Node(command + "Button", parent);
        var message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = functionName;
        Buttons[command] = button;
        return button;
    }

    // Clicks the on-screen button of a command and runs the frame; answers why not when it cannot.
    public string Click(string command)
    {
        GameObject button;
        // Three checks run in order: an unknown word, a button whose own object or any ancestor is
        // inactive, and then a covering screen.
        if (!Buttons.TryGetValue(command, out button)) return "unknown command: " + command;
        if (!button.activeInHierarchy) return command + ": that button is not on screen";
        // As NGUI gives a touch to the topmost widget, a screen that is up takes the clicks meant for what lies under it.
        foreach (var cover in new[] { Pause._uiRoot, InternalAds._internalAdRoot })
        {
            // Only the cover's direct children pass. For example, with the pause screen up,
            // "resume" (a child of PauseUI) is clicked, but "tap" (a child of Root) is refused.
            // The check uses activeSelf of the cover's root object.
            if (cover.activeSelf && button.transform.parent != cover.transform) return command + ": " + cover.name + " covers that button";
        }
        // OnClick reaches the button's UIButtonMessage, which forwards the function name to the
        // target. One frame then runs, so the status reflects its effects.
        button.SendMessage("OnClick");
        EngineHost.Step();
        return null;
    }

    public string Status()
    {
        var status = "frame " + EngineHost.Frame + " | " + Game.CurrentGameState + " | hero " + Hero.CurrentState
            + " x=" + Math.Round(Hero.transform.localPosition.x);
        // The score is shown only while its label is active in the hierarchy.
        if (Game._scoreLabel.gameObject.activeInHierarchy) status += " | score " + Game._scoreLabel.text;
        var screens = new List<string>();
        if (MainScreen._uiRoot.activeSelf) screens.Add("main");
        if (Pause._uiRoot.activeSelf) screens.Add("pause");
        if (GameOver._uiRoot.activeSelf) screens.Add("game over");
        if (InternalAds._internalAdRoot.activeSelf) screens.Add("in-house ad");
        status += " | screens: " + (screens.Count == 0 ? "none" : string.Join(", ", screens));
        if (GameOver._uiRoot.activeSelf)
        {
            // Array.Find gives null when no medal sprite is active, and the line below then
            // reports "none".
            var medal = Array.Find(GameOver._medals, m => m.MedalSprite.activeSelf);
            status += " | score " + GameOver._score.text + " bonus " + GameOver._bonus.text + " best " + GameOver._best.text
                + " medal " + (medal == null ? "none" : medal.MedalSprite.name) + (GameOver._newBestArrow.activeSelf ? " new best" : "");
        }
        return status;
    }

    // AdunionEntry's ad test scene.
    public static AdunionEntry LoadAdunion()
    {
        // This builds the scene inactive and then activates it, in the same order Load uses for
        // its root, so the entry's Awake runs only after it is fully added.
        var go = new GameObject("AdunionEntry");
        go.SetActive(false);
        var entry = go.AddComponent<AdunionEntry>();
        go.SetActive(true);
        return entry;
    }
}
