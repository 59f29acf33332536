// The start's setup, as the project's scenes, prefabs and settings would hold them: the scenes in
// build order, the prefab recipes, blank art placeholders and the input settings. Tests reuse it.
using System;
using System.Reflection;
using Colorful;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class GameSetup
{
    public static void Install(string dataPath)
    {
        Engine.Reset();
        Engine.DataPath = dataPath;
        Engine.LoadAsset = LoadAsset;
        // Scenes are registered in build order, so Intro is scene 0, the one Program loads first.
        // Each name is paired with the method that builds its objects.
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Level", Level);
        Engine.AddScene("LevelEditor", LevelEditor);
        // "Generated" has no builder of its own and is built by the same Level method as "Level".
        Engine.AddScene("Generated", Level);
        Engine.AddScene("EndGame", EndGame);
        // Horizontal pairs D with A, and Vertical pairs W with S. The Input stub turns a held
        // positive key into +1 and a held negative key into -1, so holding both gives 0.
        Engine.Axes["Horizontal"] = new InputAxis(KeyCode.D, KeyCode.A);
        Engine.Axes["Vertical"] = new InputAxis(KeyCode.W, KeyCode.S);
        // The mouse axes have no keys. Their last argument, 0 and 1, makes GetAxis read the x and
        // the y of Engine.MouseDelta, scaled by 0.1.
        Engine.Axes["Mouse X"] = new InputAxis(KeyCode.None, KeyCode.None, 0);
        Engine.Axes["Mouse Y"] = new InputAxis(KeyCode.None, KeyCode.None, 1);
        Engine.Axes["PickAxe"] = new InputAxis(KeyCode.Mouse0);
        Engine.Axes["Explosive"] = new InputAxis(KeyCode.Mouse1);
        Engine.Axes["Jump"] = new InputAxis(KeyCode.Space);
        Engine.Axes["Cancel"] = new InputAxis(KeyCode.Escape);
        Engine.Axes["Map"] = new InputAxis(KeyCode.JoystickButton3);
        Engine.Axes["Interact"] = new InputAxis(KeyCode.JoystickButton0);
        Engine.Axes["View X"] = new InputAxis(KeyCode.None);
        Engine.Axes["View Y"] = new InputAxis(KeyCode.None);
    }

    // ---- assets: prefab recipes by path, blank art by folder ----

    static UnityEngine.Object LoadAsset(string path)
    {
        // The name is the text after the last slash, or the whole path when there is none:
        // "Prefabs/Graphics/Segments/MineSegment_1" gives "MineSegment_1".
        string name = path.Substring(path.LastIndexOf('/') + 1);
        // Textures, sounds, music and fonts are blank objects named by their full path; the
        // textures are 4 by 4.
        if (path.StartsWith("Textures/")) return new Texture2D(4, 4) { name = path };
        if (path.StartsWith("Sounds/") || path.StartsWith("Music/")) return new AudioClip { name = path };
        if (path.StartsWith("Fonts/")) return new Font { name = path };
        // Known prefab paths get their own recipe, and the particle and segment folders get a
        // recipe chosen by name. Any other path gets an empty object named by its last part. The
        // build is handed to Engine.BuildAsset as a delegate.
        return Engine.BuildAsset(() =>
            path == "Prefabs/System/GridNode" ? GridNode()
            : path == "Prefabs/Player/Player" ? Player()
            : path == "Prefabs/Player/PlayerGui" ? PlayerGui()
            : path == "Prefabs/Inventory/Explosives" ? Explosives()
            : path.StartsWith("Particles/") ? Particles(name)
            : path.StartsWith("Prefabs/Graphics/Segments/") ? Segment(name)
            : new GameObject(name));
    }

    static GameObject GridNode()
    {
        var node = new GameObject("GridNode");
        GridNodeFX fx = node.AddComponent<GridNodeFX>();
        NodeGraphics graphics = node.AddComponent<NodeGraphics>();
        // The four effect objects hang under NodeFx, which NodeGraphics holds, so they sit two
        // levels below the node.
        graphics.nodeFx = Obj("NodeFx", node);
        fx.colorObj = new[] { Drawn("Color1", graphics.nodeFx), Drawn("Color2", graphics.nodeFx) };
        fx.numbersObj = new[] { Drawn("Number1", graphics.nodeFx), Drawn("Number2", graphics.nodeFx) };
        return node;
    }

    static GameObject Segment(string name)
    {
        GameObject g = Drawn(name, null);
        // kind is the text before the first underscore: "WoodSegment_3" gives "WoodSegment", and a
        // name without an underscore is its own kind.
        string kind = name.Split('_')[0];
        if (kind == "MineSegment")
        {
            g.tag = "Mine";
            g.AddComponent<BoxCollider>();
            // A mine gets a child light that starts disabled.
            Obj("MineLight", g).AddComponent<Light>().enabled = false;
        }
        if (kind == "LandSegment") { g.tag = "LandNode"; g.AddComponent<BoxCollider>(); }
        if (kind == "DetailSegment") g.AddComponent<BoxCollider>();
        if (kind == "BorderSegment") { g.tag = "BorderNode"; g.AddComponent<BoxCollider>(); }
        if (kind == "Portal")
        {
            g.tag = "ExitPortal";
            // The portal pad spans y 0 to 0.1 (centre 0.05, height 0.1) over a 1 by 1 footprint, a
            // thin plate rather than a full cube.
            BoxCollider pad = g.AddComponent<BoxCollider>();
            pad.center = new Vector3(0, 0.05f, 0);
            pad.size = new Vector3(1, 0.1f, 1);
        }
        if (kind == "WoodSegment")
        {
            // Placed as a ground block (0.5 below the cell): the wall stands 0.95 above it.
            g.tag = "LandNode-Wood";
            g.layer = 18;
            // The first box is a unit cube lifted to centre 0.95, so it spans 0.45 to 1.45; it is
            // the wall handed to WallWoodCollapse. The second box keeps the default unit size and
            // centre and covers the block itself.
            BoxCollider wall = g.AddComponent<BoxCollider>();
            wall.center = new Vector3(0, 0.95f, 0);
            g.AddComponent<BoxCollider>();
            g.AddComponent<WallWoodCollapse>().mainBoxCollider = wall;
            // Three planks stand at x -0.3, 0 and 0.3 on layer 20, each 0.25 wide and 0.9 tall,
            // centred at the wall's height of 0.95.
            for (int i = -1; i <= 1; i++)
            {
                GameObject plank = Drawn("Plank", g);
                plank.layer = 20;
                plank.transform.localPosition = new Vector3(0.3f * i, 0.95f, 0);
                plank.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.9f, 0.25f);
            }
        }
        return g;
    }

    static GameObject Particles(string name)
    {
        var g = new GameObject(name);
        // Each particle object gets a DestroyTimer and nothing else.
        g.AddComponent<DestroyTimer>();
        return g;
    }

    static GameObject Explosives()
    {
        var g = new GameObject("Explosives");
        // The Explosive's counter text is a TextMesh on a child named Label.
        g.AddComponent<Explosive>().textMesh = Obj("Label", g).AddComponent<TextMesh>();
        return g;
    }

    static GameObject Player()
    {
        var root = new GameObject("Player");
        // The root is an untagged holder. The child of the same name carries the Player tag, the
        // scripts, the collider and the rigidbody, and the camera and point light hang under it.
        // PlayerBody and MapHelper are its siblings under the root.
        GameObject player = Obj("Player", root, "Player");
        player.AddComponent<Player>();
        PlayerAnimation animation = player.AddComponent<PlayerAnimation>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Rigidbody>();

        GameObject camera = Obj("Main Camera", player, "MainCamera");
        camera.AddComponent<Camera>();
        CameraEffectsByQuality effects = camera.AddComponent<CameraEffectsByQuality>();
        // Each effect field gets its own component: the four generic effects are four separate
        // CameraEffect instances, and the two depth-of-field fields are two separate DepthOfField
        // components.
        effects.fxAO = camera.AddComponent<SSAOPro>();
        effects.fxAA = camera.AddComponent<CameraEffect>();
        effects.fxSharp = camera.AddComponent<CameraEffect>();
        effects.fxNaturalBloom = camera.AddComponent<CameraEffect>();
        effects.fog = camera.AddComponent<CameraEffect>();
        effects.vignette = camera.AddComponent<FastVignette>();
        effects.dofDead = camera.AddComponent<DepthOfField>();
        effects.dofInGame = camera.AddComponent<DepthOfField>();
        effects.fxPro = camera.AddComponent<FxPro>();

        Obj("Point light", player).AddComponent<Light>();
        // The pick axe model hangs under a helper under the camera, and PlayerAnimation is given
        // both.
        animation.pickAxeHelper = Obj("PickAxeHelper", camera);
        animation.pickAxeObject = Drawn("PickAxe", animation.pickAxeHelper);
        Obj("PlayerBody", root);
        Obj("MapHelper", root);
        return root;
    }

    static GameObject PlayerGui()
    {
        GameObject root = Obj("PlayerGui", null, "PlayerGui");
        GuiGame gui = root.AddComponent<GuiGame>();
        GameObject hud = Obj("HUD", root), dead = Obj("RestartAfterDead", root), exit = Obj("FindExit", root);
        // PlayerDamage starts inactive, and PressKey starts inactive inside LevelComplete.
        GameObject complete = Obj("LevelComplete", root), damage = Obj("PlayerDamage", root, null, false);
        GameObject pressKey = Obj("PressKey", complete, null, false);
        gui.guiElements = new GuiGame.GuiElements
        {
            playerHUD = hud, restartAfterDead = dead, findExit = exit,
            levelComplete = complete, levelCompletePressKey = pressKey, playerDamage = damage
        };
        gui.texts = new GuiGame.Texts
        {
            time = Txt(hud, "Time"), mines = Txt(hud, "Mines"), percents = Txt(hud, "Percents"), c4 = Txt(hud, "C4"),
            levelName = Txt(hud, "LevelName"), restartLevelAfterDead = Txt(dead, "Restart"), findExit = Txt(exit, "FindExit")
        };
        gui.textsOnGameEnd = new GuiGame.TextsOnGameEnd
        {
            levelName = Txt(complete, "LevelName"), levelDestroyedMines = Txt(complete, "Mines"),
            levelDestroyedBlocks = Txt(complete, "Blocks"), levelTime = Txt(complete, "Time"), pressKeyToNextLevel = Txt(pressKey, "PressKey")
        };
        gui.images = new GuiGame.Images
        {
            guiC4Placement = Img(hud, "C4Placement"), guiProgressBar = Img(hud, "ProgressBar"),
            guiPlayerDamage = Img(damage, "Damage"), guiBlackScreen = Img(root, "BlackScreen")
        };
        GameObject pause = Obj("InGameMenu", root, null, false);
        var buttons = new GuiGame.Buttons[4];
        // Four pause buttons with empty labels are made, each wired through UiCall to
        // GuiGame.SetButtonAction with its index, 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            (Button b, Text t) = Btn(pause, "", gui, "SetButtonAction", i);
            buttons[i] = new GuiGame.Buttons { button = b, buttonText = t };
        }
        // Unused lists are given empty arrays rather than left null.
        gui.windows.inGameMenu = new GuiGame.Window { go = pause, buttons = buttons, texts = new Text[0], rawImage = new RawImage[0] };
        // The options window's Back button calls ShowInGameMenu(0) on this GuiGame.
        gui.windows.optionsMenu = new GuiGame.Window { go = Options(root, gui, "ShowInGameMenu", 0), buttons = new GuiGame.Buttons[0], texts = new Text[0], rawImage = new RawImage[0] };

        InGameMessage tips = Obj("Tips", root).AddComponent<InGameMessage>();
        // The tips window starts inactive; the head, body and three images live inside it.
        tips.window = Obj("Window", tips.gameObject, null, false);
        tips.head = Txt(tips.window, "Head");
        tips.body = Txt(tips.window, "Body");
        tips.images = new[] { Img(tips.window, "Image1"), Img(tips.window, "Image2"), Img(tips.window, "Image3") };
        return root;
    }

    /// <summary>The options window of the menu and of the pause menu.</summary>
    static GameObject Options(GameObject parent, MonoBehaviour back, string backMethod, int backArg)
    {
        // The main menu and the pause menu share this window, and each caller passes the target,
        // method and argument of its Back button. The window starts inactive.
        GameObject w = Obj("Options", parent, null, false);
        GuiOptionsMenu o = w.AddComponent<GuiOptionsMenu>();
        o.optionsDescr = Txt(w, "Title");
        o.txtQualityDescr = Txt(w, "QualityDescr");
        o.txtQuality = Txt(w, "Quality");
        o.txtResolutionDescr = Txt(w, "ResolutionDescr");
        o.txtScreenResolution = Txt(w, "Resolution");
        o.txtFps = Txt(w, "Fps");
        o.soundSlider = Obj("SoundSlider", w).AddComponent<Slider>();
        o.musicSlider = Obj("MusicSlider", w).AddComponent<Slider>();
        o.sensitivitySlider = Obj("SensitivitySlider", w).AddComponent<Slider>();
        o.txtSliderSfx = Txt(w, "SoundValue");
        o.txtSliderMusic = Txt(w, "MusicValue");
        o.txtSliderSensitivity = Txt(w, "SensitivityValue");
        string[] steps = { "Quality -", "Quality +", "Resolution -", "Resolution +" };
        // Buttons 0 to 3 are labelled "Quality -", "Quality +", "Resolution -" and "Resolution +"
        // and call ButtonSetParameter with that index.
        for (int i = 0; i < 4; i++) Btn(w, steps[i], o, "ButtonSetParameter", i);
        // Apply and Back get empty labels, and only their Text is stored on the options script.
        o.buttonApply = Btn(w, "", o, "ButtonApplySettings").text;
        o.buttonBack = Btn(w, "", back, backMethod, backArg).text;
        return w;
    }

    // ---- scenes ----

    static void Intro()
    {
        // The camera sits 6 units back along z from the origin, where the logo and other intro
        // objects are left.
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -6);
        GameObject canvas = Obj("Canvas");
        GameObject intro = Obj("Intro");
        IntroAnim anim = intro.AddComponent<IntroAnim>();
        intro.AddComponent<SfxPlayer>();
        intro.AddComponent<StInit>();
        anim.cameraObj = camera;
        anim.logoObject = Drawn("Logo", null);
        anim.logoObjectUk = Drawn("LogoSecond", null);
        // The second logo starts hidden.
        anim.logoObjectUk.SetActive(false);
        // Explosives() is called directly, so the intro gets its own object rather than the one
        // Resources caches for "Prefabs/Inventory/Explosives".
        anim.explosiveObject = Explosives();
        // The Blast group starts inactive and empty.
        anim.explosiveGrp = Obj("Blast", null, null, false);
        anim.pickAxeHelper = Drawn("PickAxe", null);
        // The pick axe is placed at (0.4, 0, -1), between the camera and the origin.
        anim.pickAxeHelper.transform.position = new Vector3(0.4f, 0, -1);
        anim.blackScreen = Img(canvas, "BlackScreen");
        anim.textLicenseFailed = Txt(canvas, "LicenseFailed");
    }

    static void Menu()
    {
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 4, 8);
        camera.transform.eulerAngles = new Vector3(20, 230, 0);
        Obj("Sun", null, "Sun").AddComponent<Light>();
        GameObject canvas = Obj("Canvas", null, "Canvas");
        GameObject system = Obj("System", null, "System");
        system.AddComponent<LevelData>();
        system.AddComponent<SfxPlayer>();
        MainMenu menu = system.AddComponent<MainMenu>();
        menu.blackScreen = Img(canvas, "BlackScreen");
        MainMenu.Windows w = menu.windows;
        // The main menu has no texts and five buttons calling Button_MainMenu with 0 to 4. Btn
        // gets no parent here because Window moves each button under the window.
        w.mainMenu = Window(canvas, "MainMenu", 0, 5, i => Btn(null, "", menu, "Button_MainMenu", i));
        w.playGame = Window(canvas, "PlayGame", 1, 4, i => Btn(null, "", menu, "Button_PlayGame", i));
        // Quit has one text and two buttons, calling Button_Quit with 0 and 1.
        w.quit = Window(canvas, "Quit", 1, 2, i => Btn(null, "", menu, "Button_Quit", i));
        // The credits window's only button is labelled Back and calls Button_PlayGame(3), the same
        // call as the options window's Back.
        w.credits = Window(canvas, "Credits", 1, 1, i => Btn(null, "Back", menu, "Button_PlayGame", 3));
        w.credits.texts[0].text = "Credits";
        w.options = new MainMenu.Window { go = Options(canvas, menu, "Button_PlayGame", 3), buttons = new MainMenu.Buttons[0] };
        // On level select, buttons 0 to 19 call Button_SelectLevel with their index and
        // Button_LevelOver on hover. Button 20 calls it with -1 and button 21 with 21.
        w.selectEpisodeLevels = Window(canvas, "SelectEpisodeLevels", 2, 22, i =>
            i < 20 ? Btn(null, "", menu, "Button_SelectLevel", i, "Button_LevelOver") : Btn(null, "", menu, "Button_SelectLevel", i == 20 ? -1 : 21));
        // Every window is built inactive, so only the main menu shows at start.
        w.mainMenu.go.SetActive(true);
    }

    static void Level()
    {
        Obj("Sun", null, "Sun").AddComponent<Light>();
        GameObject system = Obj("System", null, "System");
        // LevelData gets a skybox material named Skybox, as in the level editor.
        system.AddComponent<LevelData>().skyBox = new Material { name = "Skybox" };
        system.AddComponent<SteamData>();
        system.AddComponent<LevelCreator>();
    }

    static void LevelEditor()
    {
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 14, -4);
        camera.transform.eulerAngles = new Vector3(75, 0, 0);
        Obj("Sun", null, "Sun").AddComponent<Light>();
        GameObject system = Obj("System", null, "System");
        system.AddComponent<LevelData>().skyBox = new Material { name = "Skybox" };
        system.AddComponent<GuiInGame>();
        // The editor's canvas is made inline, and LevelEditorPublic is given the LevelState text
        // under it.
        Obj("LevelEditorPublic").AddComponent<LevelEditorPublic>().levelState = Txt(Obj("Canvas"), "LevelState");
    }

    static void EndGame()
    {
        GameObject end = Obj("Endgame");
        end.AddComponent<SfxPlayer>();
        end.AddComponent<Endgame>().blackScreen = Img(Obj("Canvas"), "BlackScreen");
    }

    // ---- building helpers ----

    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        // A null parent leaves the object at the root and a null tag leaves it untagged.
        // Deactivation, when asked for, comes after parenting and tagging.
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (tag != null) g.tag = tag;
        if (!active) g.SetActive(false);
        return g;
    }

    static GameObject Drawn(string name, GameObject parent)
    {
        GameObject g = Obj(name, parent);
        // Drawn differs from Obj only by a Renderer.
        g.AddComponent<Renderer>();
        return g;
    }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static RawImage Img(GameObject parent, string name) => Obj(name, parent).AddComponent<RawImage>();

    /// <summary>A button with its label in a Text under it; a click (and a hover) calls target's method.</summary>
    static (Button button, Text text) Btn(GameObject parent, string label, MonoBehaviour target, string click, int arg = 0, string hover = null)
    {
        // Each button is an object named Button with an Image and a child Text named Text. That
        // direct child is what Commands.Find matches the label against.
        GameObject g = Obj("Button", parent);
        Button b = g.AddComponent<Button>();
        b.image = g.AddComponent<Image>();
        // UiCall keeps the target and the names of its click and hover methods, plus the one int
        // argument, which are resolved by name when called.
        UiCall call = g.AddComponent<UiCall>();
        call.target = target;
        call.click = click;
        call.hover = hover;
        call.arg = arg;
        return (b, Txt(g, "Text", label));
    }

    static MainMenu.Window Window(GameObject canvas, string name, int texts, int buttons, Func<int, (Button, Text)> make)
    {
        // The window object starts inactive, its texts are children named Text0, Text1 and so on,
        // and rawImage is empty.
        var w = new MainMenu.Window { go = Obj(name, canvas, null, false), texts = new Text[texts], buttons = new MainMenu.Buttons[buttons], rawImage = new RawImage[0] };
        for (int i = 0; i < texts; i++) w.texts[i] = Txt(w.go, "Text" + i);
        for (int i = 0; i < buttons; i++)
        {
            (Button b, Text t) = make(i);
            // Buttons made without a parent are moved under the window here.
            b.transform.parent = w.go.transform;
            w.buttons[i] = new MainMenu.Buttons { button = b, buttonText = t };
        }
        return w;
    }
}

/// <summary>What a scene's button event holds: the method (and int argument) a click or a hover calls.</summary>
public class UiCall : MonoBehaviour
{
    public MonoBehaviour target;
    public string click, hover;
    public int arg;

    /// <summary>
    /// The listener reads click when the button fires, not when Awake runs, so the click name set
    /// after AddComponent in Btn is still the one called.
    /// </summary>
    void Awake() => GetComponent<Button>().onClick.AddListener(() => Call(click));

    public void Call(string method)
    {
        if (method == null) return;
        // The method is looked up by name among the target's public methods on every call.
        MethodInfo m = target.GetType().GetMethod(method);
        // The method gets arg when it takes exactly one parameter and no arguments otherwise. An
        // exception thrown inside it is unwrapped and passed to Engine.Report under "Type.Method"
        // instead of escaping.
        try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
        catch (TargetInvocationException e) { Engine.Report(target.GetType().Name + "." + method, e.InnerException); }
    }
}

/// <summary>An image effect of the player's camera that src names only as a MonoBehaviour.</summary>
public class CameraEffect : MonoBehaviour { }
