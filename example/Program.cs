// The start: does the engine's part and no more. It builds the three scenes that the scripts find
// and load (Home, Level_Easy, GamePlay), loads Home, and runs frames as typed commands ask.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register only queues Home, and Run(0.1f) plays 6 frames. Home is built at the end of the
        // first frame, and its scripts' Start runs in the second.
        Register();
        Engine.Run(0.1f);
        // Reads commands until the input ends. Each command plays its own frames, so nothing
        // advances while the program waits for a line.
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    /// <summary>Registers the scene builders and asks for Home, which loads at the end of the next frame.</summary>
    public static void Register()
    {
        Engine.AddScene("Home", BuildHome);
        Engine.AddScene("Level_Easy", BuildLevels);
        Engine.AddScene("GamePlay", BuildGamePlay);
        Application.LoadLevel("Home");
    }

    /// <summary>Runs one typed command; what it can't do it says in one line.</summary>
    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            // A case whose when clause fails falls to default and is reported as unknown: "click
            // Home" with two words is one example, and "down 1" is another.
            switch (w[0])
            {
                // A fourth word is passed as the method's one argument. Engine.Send converts the
                // text to that parameter's type, so a method taking an int receives 2 from "2".
                case "click" when w.Length >= 3:
                    // Find sees only objects that are active in the hierarchy, so an object under
                    // an inactive parent can't be clicked.
                    GameObject target = GameObject.Find(w[1]);
                    if (target == null) Console.WriteLine("no active object " + w[1]);
                    else if (!Engine.Send(target, w[2], w.Length > 3, w.Length > 3 ? w[3] : null)) Console.WriteLine(w[1] + " has no " + w[2]);
                    // A click plays exactly one frame, not the 0.1 s that pointer commands play. A
                    // scene load queued by the clicked method is still carried out at the end of
                    // that frame.
                    Engine.Frame();
                    return;
                case "down" when w.Length == 3:
                    // The pointer commands only set flags. The press or release takes effect in
                    // the first of the 6 frames that Run(0.1f) plays after the switch.
                    Engine.PointerDown(Number(w[1]), Number(w[2]));
                    break;
                case "move" when w.Length == 3:
                    Engine.PointerMove(Number(w[1]), Number(w[2]));
                    break;
                // Any extra words are ignored. The object pressed last gets OnMouseUp only if it
                // is still in the scene.
                case "up":
                    Engine.PointerUp();
                    break;
                case "wait" when w.Length == 2:
                    // Run rounds seconds times 60, so "wait 1" plays 60 frames and "wait 0.005"
                    // plays none.
                    Engine.Run(Number(w[1]));
                    return;
                case "show":
                    foreach (GameObject o in Engine.Roots()) Show(o.transform, "");
                    return;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
            Engine.Run(0.1f);
        }
        catch (FormatException)
        {
            // Both a bad coordinate and a click value that is not a number for a numeric parameter
            // throw FormatException and end up here.
            Console.WriteLine("not a number in: " + line);
        }
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "1.5" reads the same on any system. "1,5" or "abc"
    /// throws FormatException.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show(Transform t, string indent)
    {
        GameObject o = t.gameObject;
        // A Text shows its text in quotes; otherwise a Toggle shows on or off. An object with both
        // shows only the text.
        string value = o.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : o.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? " on" : " off") : "";
        Console.WriteLine(FormattableString.Invariant($"{indent}{o.name} ({t.localPosition.x:0.###}, {t.localPosition.y:0.###}){value}"));
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        // The object is parented before its position is set, so x and y are relative to the
        // parent. A null parent leaves the object at the root.
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The component goes on a new child object with the given name, not on the parent itself. For
    /// example, Home's sound_on is a child called sound_on.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>A sprite button or car: the object with a box of the given size.</summary>
    static GameObject Boxed(string name, Transform parent, float x, float y, string tag, float width, float height)
    {
        GameObject o = Make(name, parent, x, y, tag);
        // The box is centred on the object's world position. The engine uses it for pointer hits
        // and for trigger overlaps.
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    static void BuildHome()
    {
        // Setting and its Panel both start inactive, so the Sound and Music toggles under Panel
        // are hidden from show, Find and click while either one is inactive.
        GameObject setting = Make("Setting", active: false);
        GameObject panel = Make("Panel", setting.transform, active: false);
        Home home = Make("Home").AddComponent<Home>();
        home.gameObject.AddComponent<initAds>();
        home.settingPanel = setting;
        home.sound_on = Add<AudioSource>("sound_on", home.transform);
        home.sound = Add<Toggle>("Sound", panel.transform);
        home.music = Add<Toggle>("Music", panel.transform);
    }

    static void BuildLevels()
    {
        Canvas canvas = Make("Canvas").AddComponent<Canvas>();
        // This object is made without Make because Make can't give an object a RectTransform.
        // Clones of this object keep the RectTransform, and the tag lets FindGameObjectWithTag
        // reach it.
        var content = new GameObject("content", typeof(RectTransform)) { tag = "content" };
        content.transform.SetParent(canvas.transform, false);
        for (int i = 0; i < 24; i++)
        {
            // The buttons form four columns 1.2 apart, from x -1.8 to 1.8, and six rows from y 3.5
            // down to -2.5. For example, Level6 (i = 5) sits at (-0.6, 2.3).
            GameObject button = Make("Level" + (i + 1), content.transform, -1.8f + 1.2f * (i % 4), 3.5f - 1.2f * (i / 4), "typeBtn");
            button.AddComponent<menu>().level = Add<Text>("Text", button.transform);
            // The three stars sit at x -0.3, 0 and 0.3, 0.4 below the button's centre.
            for (int s = 1; s <= 3; s++) Make("Star" + s, button.transform, 0.3f * s - 0.6f, -0.4f);
        }
        Make("Prev", null, -2, -4).AddComponent<menu>();
        Make("Next", null, 2, -4).AddComponent<menu>();
        // Prefabs is inactive, so the templates under it stay hidden and take no pointer hits or
        // overlaps. Their own activeSelf is true, though, so copies placed outside Prefabs are
        // active.
        GameObject prefabs = Make("Prefabs", active: false);
        ChooseLv choose = Make("ChooseLv").AddComponent<ChooseLv>();
        choose.sound_on = Add<AudioSource>("sound_on", choose.transform);
        choose.type = Add<Text>("Type", choose.transform);
        choose.square = Make("Square", prefabs.transform);
        choose.easy = Make("EasyBanner", prefabs.transform);
        choose.normal = Make("NormalBanner", prefabs.transform);
        choose.hard = Make("HardBanner", prefabs.transform);
        choose.parentMode = canvas;
        choose.contentlevel = content;
        Boxed("bth", null, -2.4f, 5, "bth", 0.8f, 0.8f).AddComponent<Btn>();
        Boxed("prev100", null, 2.4f, -5, "prev100", 0.8f, 0.8f).AddComponent<Btn>();
        Boxed("next100", null, 2.4f, 5, "next100", 0.8f, 0.8f).AddComponent<Btn>();
    }

    static void BuildGamePlay()
    {
        GameObject prefabs = Make("Prefabs", active: false);
        GamePlay game = Make("GamePlay").AddComponent<GamePlay>();
        // Car3's box is longer than Car2's (2.45 against 1.6). MainCar differs from Car2 only in
        // its name and its "mainCar" tag.
        game.hCar = Boxed("Car2", prefabs.transform, 0, 0, "car", 1.6f, 0.7f);
        game.vCar = Boxed("Car3", prefabs.transform, 0, 0, "car", 2.45f, 0.7f);
        game.mCar = Boxed("MainCar", prefabs.transform, 0, 0, "mainCar", 1.6f, 0.7f);
        foreach (GameObject car in new[] { game.hCar, game.vCar, game.mCar }) car.AddComponent<CarScript>();
        game.topG = Make("Top", prefabs.transform);

        Transform ui = Make("UI").transform;
        game.level = Add<Text>("level", ui);
        game.type = Add<Text>("type", ui);
        game.max = Add<Text>("max", ui);
        game.move = Add<Text>("move", ui);
        game.hintc = Add<Text>("hintc", ui);
        game.hintc.gameObject.AddComponent<Animator>();
        game.btnWatchVideo = Make("WatchVideo", ui);
        game.hintPanel = Make("HintPanel", ui, active: false);
        game.sound = Add<AudioSource>("sound", ui);
        game.music = Add<AudioSource>("music", ui);
        Transform score = Make("score", ui).transform;
        game.record = Add<Text>("record", score);
        for (int s = 1; s <= 3; s++) Make("Star" + s, score);

        game.successPanel = Make("SuccessPanel", ui, active: false);
        Transform panel = game.successPanel.transform;
        game.sp_move = Add<Text>("sp_move", panel);
        game.sp_pfm = Add<Text>("sp_pfm", panel);
        // The array has four slots so that stars[s] matches the name Star s. Index 0 stays null,
        // and Star1's toggle is not handed to GamePlay.
        var stars = new Toggle[4];
        for (int s = 1; s <= 3; s++)
        {
            Transform slot = Make("Star" + s, panel).transform;
            stars[s] = Add<Toggle>("Star", slot);
            Make("Cover", slot);
        }
        game.sp_star2 = stars[2];
        game.sp_star3 = stars[3];

        // sound2 sits at the root and is shared by the GamePlay2 components on both buttons.
        AudioSource sound2 = Add<AudioSource>("sound2", null);
        Transform buttons = Make("Buttons").transform;
        Boxed("Previous", buttons, -2, 3, "previous", 1, 0.8f).AddComponent<GamePlay2>().sound2 = sound2;
        Boxed("Next", buttons, 2, 3, "next", 1, 0.8f).AddComponent<GamePlay2>().sound2 = sound2;
        // Goal overlaps an unturned Car2 or MainCar when the x gap is under 1.0 and the y gap is
        // under 0.7. For example, a MainCar at (2.3, -0.57) overlaps, since its x gap is 0.9, and
        // Win gets OnTriggerEnter2D once.
        Boxed("Goal", null, 3.2f, -0.57f, "Untagged", 0.4f, 0.7f).AddComponent<Win>();
    }
}
