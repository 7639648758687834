/*
 * Runs the game without a player window, driven by text commands. Register fills Engine.scenes
 * with builder methods that create each scene's objects in code and installs Prefab as the loader
 * behind Resources.Load. Start sets the data and save folders, loads a scene and runs one frame.
 * Run and Do then read one command a line, turn it into a tap, key, drag, message or wait, and run
 * a frame after it; show prints the visible object tree with its texts, sprite names and toggle
 * states. Fill uses reflection to give scripts a child object for every public reference they
 * leave unset, so scripts that read those fields find something.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine player's part. It builds each scene's and each prefab's objects in code
/// (the scene files are not part of the source), loads the first scene and runs frames, taking the
/// player's taps, keys and drags as typed lines.
/// </summary>
public static class Game
{
    public static void Main()
    {
        // Reads commands from standard input, starts at the first registered scene and saves under
        // the default folder.
        Run(null, Console.In);
    }

    /// <summary>Plays from firstScene (scene 0 when null), one command a line, printing what show prints.</summary>
    public static void Run(string firstScene, TextReader commands, string saveFolder = null)
    {
        // Start runs before the first command, so the scene exists and its Start methods have run
        // when the first command arrives.
        Start(firstScene, saveFolder);
        string line;
        while ((line = commands.ReadLine()) != null)
        {
            string shown = Do(line);
            // Only show returns text; every other command returns an empty string and prints
            // nothing.
            if (shown != "") Console.Write(shown);
        }
    }

    public static void Start(string firstScene, string saveFolder = null)
    {
        // Climbs from the executable's folder towards the root until a folder holds
        // assets/userData.xml. GetDirectoryName returns null above the root, which ends the loop,
        // and the current directory is used instead.
        string data = AppContext.BaseDirectory;
        while (data != null && !File.Exists(Path.Combine(data, "assets", "userData.xml"))) data = Path.GetDirectoryName(data);
        Application.dataPath = data ?? Directory.GetCurrentDirectory();
        // PlayerPrefs writes under this folder, so passing saveFolder keeps one run's saves apart
        // from another's.
        Application.persistentDataPath = saveFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClawGame");
        // Registers only once, so repeated Start calls in one process don't add every scene a
        // second time.
        if (Engine.scenes.Count == 0) Register();
        // A null firstScene loads the first registered scene, LoadGame.
        Engine.LoadScene(firstScene ?? Engine.scenes[0].name);
        // One frame runs the Start methods of the new scene's scripts before any command is read.
        Engine.Frame();
    }

    /// <summary>Carries out one command, then runs a frame; returns what show prints.</summary>
    public static string Do(string line)
    {
        // Words are split on single spaces, and empty entries are dropped, so extra spaces between
        // words are ignored.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string shown = "";
        // A blank line does nothing and runs no frame.
        if (w.Length == 0) return shown;
        switch (w[0])
        {
            // press NAME sends pointer-down to every handler on the object, then calls Press on
            // whichever of the three tk2d button components it has; ?. skips the ones it lacks.
            case "press":
                GameObject g = Find(w[1]);
                foreach (IPointerDownHandler h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                g.GetComponent<tk2dButton>()?.Press();
                g.GetComponent<tk2dUIItem>()?.Press();
                g.GetComponent<tk2dUIToggleButton>()?.Press();
                break;
            // call NAME METHOD sends the message with no argument to every script on that object.
            case "call": Find(w[1]).SendMessage(w[2]); break;
            // The word must be a KeyCode member name, or Enum.Parse throws.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            // mouse down|up X Y sets the pointer position in screen pixels and raises the matching
            // flag for the frame that follows.
            case "mouse": Input.Mouse(w[1], float.Parse(w[2]), float.Parse(w[3])); break;
            // trigger enter|exit A B sends A the Collider of B. Any first word other than enter
            // sends OnTriggerExit.
            case "trigger": Find(w[2]).SendMessage(w[1] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[3]).GetComponent<Collider>()); break;
            case "wait":
                // Runs frames, subtracting deltaTime each time, until no more than 1e-4 seconds
                // remain; the tolerance absorbs float drift. With wait 0.1 and a deltaTime of 0.02
                // this runs exactly five frames. wait 0 runs none.
                for (float t = float.Parse(w[1]); t > 1e-4f; t -= Time.deltaTime) Engine.Frame();
                // Returns early so that wait runs no extra frame after the ones it counted.
                return shown;
            case "show":
                // show [NAME] prints the scene name, then the tree under NAME, or under every root
                // object when no name is given.
                shown = Application.loadedLevelName + "\n";
                foreach (GameObject root in w.Length > 1 ? new[] { Find(w[1]) } : Engine.Roots()) shown += Show(root, "  ");
                break;
            default: throw new ArgumentException("unknown command: " + line);
        }
        // Every other command is followed by exactly one frame, so a scene load it queued has
        // happened before the next command is read.
        Engine.Frame();
        return shown;
    }

    /// <summary>The active object of that name; NAME@N is the N-th of several (from 0).</summary>
    public static GameObject Find(string name)
    {
        string[] p = name.Split('@');
        // Searches every object depth-first, starting from the roots in creation order, and keeps
        // only active objects whose name matches exactly.
        List<GameObject> all = Engine.Roots().SelectMany(Tree).Where(g => g.name == p[0] && g.activeInHierarchy).ToList();
        if (all.Count == 0) throw new ArgumentException("no active object " + name);
        // The number after @ counts from 0; a number past the last match throws.
        return all[p.Length > 1 ? int.Parse(p[1]) : 0];
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        // Yields the object first and then each child's subtree, in child order.
        return new[] { g }.Concat(Children(g).SelectMany(Tree));
    }

    static IEnumerable<GameObject> Children(GameObject g)
    {
        // The children are copied into a list, so a later reparenting doesn't change a sequence
        // that is already being walked.
        return Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).ToList();
    }

    static string Show(GameObject g, string indent)
    {
        Vector3 s = g.transform.localScale;
        // Objects that are inactive, or whose x or y scale is zero, print nothing and hide their
        // whole subtree. The scene builders hide menus and pop-ups this way.
        if (!g.activeInHierarchy || s.x == 0 || s.y == 0) return "";
        string line = indent + g.name;
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is EasyFontTextMesh e) line += " \"" + e.Text + "\"";
            if (c is tk2dTextMesh m) line += " \"" + m.text + "\"";
            if (c is Text t) line += " \"" + t.text + "\"";
            // A sprite with an empty name adds nothing to the line.
            if (c is tk2dSprite sp && sp.spriteName != "") line += " [" + sp.spriteName + "]";
            if (c is tk2dUIToggleButton b) line += b.IsOn ? " (on)" : " (off)";
        }
        // Each level of children is indented two more spaces.
        return line + "\n" + string.Concat(Children(g).Select(ch => Show(ch, indent + "  ")));
    }

    // ---- building objects ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so x, y and z are local to the parent.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        // Setting the parent recomputes localScale to keep the world scale, which gives 0 under a
        // zero-scaled parent. Resetting the scale to one keeps children of hidden menus at full
        // size, so they appear once the menu is shown.
        g.transform.localScale = Vector3.one;
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component
    {
        // Creates the object and returns the new component rather than the object, so a script's
        // fields can be set straight away.
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    static GameObject With<T>(this GameObject g) where T : Component
    {
        // Returns the object rather than the component, so several components can be added in one
        // chain.
        g.AddComponent<T>();
        return g;
    }

    static bool Script(Type t)
    {
        // Only the game's own scripts count: MonoBehaviours in the global namespace that are not
        // tk2d classes, EasyFontTextMesh or iTween. Only their fields are filled.
        return t.Namespace == null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.Name.StartsWith("tk2d")
            && t != typeof(EasyFontTextMesh) && t != typeof(iTween);
    }

    /// <summary>
    /// Fills a script's unset inspector fields with child objects named after the field (a blank sprite
    /// each, the field's component, and the fields of a script in turn); arrays get the lengths given
    /// as name, length pairs.
    /// </summary>
    static T Fill<T>(T c, params object[] lengths) where T : Component
    {
        var spec = new Dictionary<string, int>();
        // The arguments are read as pairs of a name and a length. A trailing odd argument is
        // ignored, and a pair of the wrong types throws a cast error.
        for (int i = 0; i + 1 < lengths.Length; i += 2) spec[(string)lengths[i]] = (int)lengths[i + 1];
        FillFields(c, spec);
        return c;
    }

    static void FillFields(Component c, Dictionary<string, int> spec)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Skips fields declared by engine or plug-in base classes, so only the script's own
            // fields are filled.
            if (!Script(f.DeclaringType)) continue;
            Type t = f.FieldType;
            object v = f.GetValue(c);
            // An array is made only when it is null or empty and the spec gives it a length. Its
            // elements are named after the field and their index: dolls with 4 gives dolls0 to
            // dolls3. A length of 0 makes an empty array.
            if (t.IsArray && (v == null || ((Array)v).Length == 0) && spec.TryGetValue(f.Name, out int n))
            {
                Array a = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++) a.SetValue(Make(f.Name + i, t.GetElementType(), c.gameObject, spec), i);
                f.SetValue(c, a);
            }
            else if (!t.IsArray && !spec.ContainsKey(f.Name) && (v == null || (v is UnityEngine.Object o && !o)) && Placeable(t))
                f.SetValue(c, Make(f.Name, t, c.gameObject, spec));
        }
    }

    static bool Placeable(Type t)
    {
        // Camera fields are never filled, so Fill never creates an extra camera.
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t != typeof(Camera));
    }

    static object Make(string name, Type t, GameObject parent, Dictionary<string, int> spec)
    {
        // Every made object carries a blank tk2dSprite, so a field of type GameObject gets that
        // object.
        GameObject g = Obj(name, parent).With<tk2dSprite>();
        if (t == typeof(GameObject)) return g;
        // GetComponent comes first, so a tk2dSprite field reuses the blank sprite instead of
        // gaining a second one.
        Component c = g.GetComponent(t) ?? g.AddComponent(t);
        // A made script has its own fields filled with the same spec, so a spec name applies at
        // every depth.
        if (Script(t)) FillFields(c, spec);
        return c;
    }

    static GameObject View(string name, bool main, float x = 0, float y = 0, float z = -10, GameObject parent = null)
    {
        // Cameras sit at z -10 unless told otherwise.
        GameObject g = Obj(name, parent, x, y, z).With<UnityEngine.Camera>();
        // The tag is what Camera.main looks for.
        if (main) g.tag = "MainCamera";
        return g;
    }

    static GameObject Button(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        // A button is a sprite with a tk2dButton, which the press command calls.
        return Obj(name, parent, x, y).With<tk2dSprite>().With<tk2dButton>();
    }

    // ---- scenes, in build order ----

    public static readonly string[] Levels = { "Level1", "Level2", "Level3", "Level4" };

    static void Register()
    {
        // The list order is the build index, so LoadLevel(0) opens LoadGame.
        Engine.scenes.Add(("LoadGame", () => { View("Main Camera", true); Add<LoadGame>("LoadGame"); }));
        Engine.scenes.Add(("loading", () => { View("Main Camera", true); Add<DoadingCaver>("DoadingCaver"); }));
        Engine.scenes.Add(("StartScene", StartScene));
        Engine.scenes.Add(("SceneSelect", SceneSelect));
        // The four levels share one builder, so they differ only through the scene name that
        // scripts read.
        foreach (string level in Levels) Engine.scenes.Add((level, LevelScene));
        Engine.scenes.Add(("HandBook", HandBook));
        Engine.scenes.Add(("collectSence", CollectScene));
        Engine.scenes.Add(("Store", Store));
        // Resources.Load calls Prefab for each path it has not loaded before.
        Resources.loader = Prefab;
    }

    static CoinCountCtrl CoinCounter(bool hasTime, GameObject parent = null)
    {
        CoinCountCtrl coins = Fill(Add<CoinCountCtrl>("coinCount", parent));
        // Setting fields after Add still comes before Awake, because builders run while the engine
        // is loading and scripts wake only after the build.
        coins.hasTime = hasTime;
        return coins;
    }

    static void StartScene()
    {
        View("Main Camera", true);
        Add<GameData>("GameData");
        StartMuneCtrl menu = Add<StartMuneCtrl>("StartMune");
        menu.optionMenu = Obj("optionMenu", menu.gameObject);
        // The options menu starts hidden by zero scale; the toggles added to it below keep a scale
        // of one.
        menu.optionMenu.transform.localScale = Vector3.zero;
        menu.musicToggle = Add<tk2dUIToggleButton>("musicToggle", menu.optionMenu);
        menu.soundToggle = Add<tk2dUIToggleButton>("soundToggle", menu.optionMenu);
        menu.backButton = Button("backButton", menu.optionMenu).GetComponent<tk2dButton>();
        // Fill runs after the option fields are set by hand, so it leaves them alone and fills the
        // rest, with four dolls.
        Fill(menu, "dolls", 4);
        // These button objects are made by Fill above, so this line has to come after it.
        foreach (GameObject b in new[] { menu.b_colloct, menu.b_exit, menu.b_option, menu.b_start, menu.b_store }) b.AddComponent<tk2dButton>();
        Obj("optionbg").transform.localScale = Vector3.zero;
        CoinCounter(true);
        Button("RemoveAd").AddComponent<RemoveAd>();
        Button("GoShop").AddComponent<GoShop>();
        Fill(Add<SpecialOffer>("SpecialOffer"));
        ZallalinItemShowCtrl rate = Add<ZallalinItemShowCtrl>("RatePrompt");
        rate.showCount = new[] { 2, 5 };
        rate.transform.localScale = Vector3.one * 0.0025f;
        Fill(Add<ShareButtonCtrl>("Share"));
        Add<DestroyBtTime>("Interstitial");
    }

    static void SceneSelect()
    {
        View("Main Camera", true);
        Fill(Add<ScenceSelectCtrl>("SceneSelect"));
    }

    static void LevelScene()
    {
        View("Main Camera", true, 0, 25, -40).AddComponent<CameraConfig>();
        // The UI camera is not tagged as main, so Camera.main still finds the level camera.
        GameObject ui = View("UICamera", false, -83.59154f, 9.758243f, -20);
        Main main = Add<Main>("Main");
        main.clipCtrl = Obj("clipCtrl", main.gameObject, 0, 19, 0);
        main.jia = Fill(Add<Jia>("jia", main.clipCtrl));
        main.dollDetect = Add<Dolldetect>("dollDetect", main.clipCtrl, 0, -7.5f, 0);
        main.dropDetect = Add<DropDetect>("dropDetect", main.gameObject, -14, 0, -14);
        main.ctrlUI = Obj("ctrlUI", ui);
        main.dropUI = Obj("dropUI", ui);
        main.jiaButton = Button("jiaButton", main.ctrlUI, 0.4f, -0.6f).GetComponent<tk2dButton>();
        main.ctrl = Add<DirCtrl>("ctrl", main.ctrlUI, 0, -0.658243f, 10);
        // The drag control needs a collider box so that raycasts from the UI camera can hit it.
        main.ctrl.gameObject.AddComponent<Collider>().size = new Vector3(0.4f, 0.4f, 0.1f);
        main.ctrl.UIcamera = ui.GetComponent<Camera>();
        // Fill comes after UIcamera is set, because Fill never fills Camera fields.
        Fill(main.ctrl);
        main.startButton = Button("startButton", main.dropUI, 0.4f, -0.6f).GetComponent<tk2dButton>();
        main.refreshButton = Button("refreshButton", main.dropUI, -0.4f, -0.6f).GetComponent<tk2dButton>();
        main.coin = Add<DropCoin>("coin", ui, 0.4f, -0.4f, 10);
        main.showDoll = Fill(Add<ShowDollCtrl>("showDoll", ui, 0, 0, 5), "stars", 5);
        main.inSideXmax = -12;
        main.inSideZmax = -12;
        main.yMax = 5;
        main.insideyMax = 10;
        main.targetX = -14;
        main.targetZ = -14;
        main.moveSpeed = 10;
        main.fallSpeed = 20;
        Obj("Doll", main.gameObject);
        // Places 53 drop points named 1 to 53 on a grid of 8 columns, 4 units apart, at y 1. Point
        // 1 is at x -14, z -10; point 9 is at x -14, z -6; point 53 is at x 2, z 14.
        for (int i = 1; i < 54; i++) Obj("" + i, main.gameObject, -14 + (i - 1) % 8 * 4, 1, -10 + (i - 1) / 8 * 4);
        main.SpecialPoint = new[] { Obj("101", main.gameObject, 0, 1, 2), Obj("102", main.gameObject, 6, 1, 6), Obj("103", main.gameObject, -6, 1, 6) };
        Fill(main, "c0s", 2, "c1s", 2, "c2s", 2);

        PauseMenu pause = Fill(Button("pause", ui, 0.5f, 0.9f).AddComponent<PauseMenu>());
        // Fill made the pause menu and its buttons as children of the pause button. Here the menu
        // moves under the UI camera and the buttons move under the menu, so hiding the menu hides
        // them too; world positions are kept.
        pause.pauseMenu.transform.parent = ui.transform;
        foreach (Component c in new Component[] { pause.backButton, pause.collectButton, pause.storeButton, pause.backStartButton, pause.musicToggle, pause.soundToggle })
            c.transform.parent = pause.pauseMenu.transform;
        CoinCounter(true, ui);

        Add<Box>("box", null, 0, 20, 0).followTarget = main.clipCtrl;
        RopeFollow rope = Add<RopeFollow>("rope");
        // The rope follows the claw in both the horizontal plane and height.
        rope.xzTarget = rope.ytarget = main.clipCtrl;
        Add<RotateCtrl>("fan", main.gameObject, 10, 22, 10).y = 1;
        Fill(Add<Doll24>("doll24", main.gameObject, 10, 2, -10));
        // Each of the two glass panes gets a Renderer.
        foreach (GameObject glass in Fill(Add<GoldBoxCtrl>("goldBox", main.gameObject), "glasss", 2).glasss) glass.AddComponent<Renderer>();
        Fill(Add<TuBeLightCtrl>("tubeLight", main.gameObject));
        Fill(Add<ParticleEffects>("sparkle", main.gameObject, 0, 2, 0));
        foreach (GameObject b in Fill(Add<ShowCube>("showCube", main.gameObject), "buttons", 2).buttons) b.AddComponent<Collider>();
        Obj("shaderTest").With<Rigidbody>().With<Renderer>().AddComponent<shaderTest>();
        Add<tk2dDemoButtonController>("demoButton");
        Add<tk2dDemoReloadController>("demoReload");
    }

    static void HandBook()
    {
        GameObject camera = View("Main Camera", true, 0, 1);
        Fill(camera.AddComponent<HandBookCtrl>());
        Obj("pages");
        Obj("pagepoint");
    }

    static void CollectScene()
    {
        View("Main Camera", true, 0, 1);
        Fill(Add<CollectCtrl>("Collect"));
    }

    static void Store()
    {
        View("Main Camera", true);
        StoreCtrl store = Add<StoreCtrl>("Store");
        store.backButton = Obj("backButton", store.gameObject).With<tk2dUIItem>();
        Fill(store, "level", 3, "thing", 3, "buycoins", 3);
        // Fill made three things; the resize adds a fourth slot, which stays null.
        Array.Resize(ref store.thing, 4);
        CoinCounter(false);
    }

    // ---- prefabs, for Resources.Load ----

    static UnityEngine.Object Prefab(string path)
    {
        // A path without a slash is used whole: for "loading", IndexOf gives -1, so the name is
        // the full path. The first switch then misses and the second switch matches it by name.
        string name = path.Substring(path.IndexOf('/') + 1);
        switch (path.Split('/')[0])
        {
            case "ClipDoll":
                GameObject doll = Obj(name).With<Rigidbody>().With<Collider>().With<Renderer>();
                // Doll prefabs get layer 9 and the Doll tag.
                doll.layer = 9;
                doll.tag = "Doll";
                return doll;
            case "ShowDoll": return Obj(name).With<Renderer>();
            // Cover parts whose name ends in "name" are plain sprites; every other cover part is a
            // pressable button.
            case "LevelCover": return name.EndsWith("name") ? Obj(name).With<tk2dSprite>() : Button(name);
            case "SoundEffect": return Obj(name).With<AudioSource>();
            case "DailyBonus": return DailyBonus();
        }
        switch (name)
        {
            case "loading": case "dian": case "point": return Obj(name).With<tk2dSprite>();
            case "levelpage":
                LevelPage level = Fill(Add<LevelPage>(name), "parent", 0);
                // The number is moved under the lock object, so it shows and hides with it.
                level.number.transform.parent = level.lockobj.transform;
                level.unolcksucceed.transform.localScale = Vector3.zero;
                return level.gameObject;
            case "handbookpage":
                HandBookPage book = Fill(Add<HandBookPage>(name), "dolls", 9, "buttons", 9, "stars", 5, "dollLines", 12, "list", 5, "texts", 9);
                // The stars, detail texts, coin, sell button, dark background and unlock message
                // start hidden by zero scale.
                foreach (GameObject big in book.stars.Concat(new[] { book.bigText.gameObject, book.coinText.gameObject, book.coin, book.sellButton.gameObject, book.blackBg, book.lockview.unolcksucceed.gameObject }))
                    big.transform.localScale = Vector3.zero;
                return book.gameObject;
            case "CollectPage":
                CollctPage page = Fill(Add<CollctPage>(name), "sellButton", 8, "model", 8, "priceText", 8, "countText", 8, "points", 2);
                // Every sell button, including the special one, gets a tk2dButton so the press
                // command reaches it.
                foreach (GameObject b in page.sellButton.Append(page.specialSellButton)) b.AddComponent<tk2dButton>();
                return page.gameObject;
            case "AddCoinWindow": return Window<AddCoinWindow>(name);
            case "UnlockLevelWindow": return Window<UnlockLevelWindow>(name);
            case "CueWindow": return Window<CueWindow>(name);
            case "UpMaxCoinWindowInCollect": return Window<UpMaxCoinWindowInCollect>(name);
            case "UpMaxCoinWindowInHandBook": return Window<UpMaxCoinWindowInHandBook>(name);
            case "UpMaxCoinWindowInHandBookWithLine": return Window<UpMaxCoinWindowInHandBookWithLine>(name);
            case "SubMaxTimeWindow": return Window<SubMaxTimeByCoin>(name);
            case "UpCoinMaxWindow": return Window<UpCoinMax>(name);
            case "UpClipWindow": return Window<ClipUpWindow>(name);
        }
        // An unknown path gives null.
        return null;
    }

    /// <summary>A pop-up whose second texts (t2..t4, s2) start hidden.</summary>
    static GameObject Window<T>(string name) where T : Component
    {
        T window = Fill(Add<T>(name));
        // For CueWindow, t1 replaces the first entry in the list; for every other window t2 is
        // listed twice. Fields that are missing, or are not GameObjects, are skipped.
        foreach (string hidden in new[] { typeof(T) == typeof(CueWindow) ? "t1" : "t2", "t2", "t3", "t4", "s2" })
            if (typeof(T).GetField(hidden)?.GetValue(window) is GameObject text) text.transform.localScale = Vector3.zero;
        return window.gameObject;
    }

    static GameObject DailyBonus()
    {
        GameObject root = Obj("DailyBonus");
        DailyBonusCtrl bonus = Add<DailyBonusCtrl>("dailyBonusCtrl", root);
        // Only the controller under the root is hidden; the root object itself keeps a scale of
        // one.
        bonus.transform.localScale = Vector3.zero;
        Fill(bonus, "list", 5);
        bonus.closeButton.AddComponent<ButtonSound>();
        for (int i = 0; i < 5; i++)
        {
            // The five daily entries are worth 1 to 5 coins, in list order.
            bonus.list[i].coins = i + 1;
            bonus.list[i].gameObject.AddComponent<Animator>();
        }
        return root;
    }
}
