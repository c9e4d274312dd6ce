// The start: does Unity's part for the gameplay scene and no more. It builds the scene "GamePlay" in code as the
// Unity scene holds it (blank placeholders for art), starts the level that the level-selection screen would, steps
// frames of a fixed length and plays it from typed commands, printing after each what a player would see.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel names in the order game.UI receives them, so an index always means one panel: 6 is
/// StartPanel, 9 HUDBar, 10 Tutorial and 12 MoreTime, and Show and the tests read panels by index.
/// </summary>
public static class Program
{
    /// <summary>
    /// Length in seconds of every frame that Wait and Park step; Wait(4) is 40 frames.
    /// </summary>
    public const float Frame = 0.1f;
    /// <summary>
    /// The GamePlay of the scene built last; Load replaces it, and Click, Park and Show all act on
    /// it.
    /// </summary>
    public static GamePlay game;
    static readonly string[] Panels = { "LevelComplete", "LevelFailed", "AllLevelsComplete", "Pause", "TimeUp",
        "Controls", "StartPanel", "UI7", "UI8", "HUDBar", "Tutorial", "MoreLife", "MoreTime" };

    static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        return made;
    }

    static GameObject Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var made = Make(name, parent);
        made.AddComponent<T>();
        return made;
    }

    // A prefab in the Prefabs folder: a vehicle with Unity's vehicle scripts, off until GamePlay enables them.
    static GameObject Vehicle(string name, GameObject prefabs)
    {
        // The Collider comes first so that Park can hand it to the parking area's OnTriggerEnter.
        var car = Make<Collider>(name, prefabs);
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<CarController>().enabled = false;
        car.AddComponent<CarAudio>().enabled = false;
        car.AddComponent<CarUserControl>().enabled = false;
        return car;
    }

    // Loads the scene "GamePlay" as Unity would; GamePlay starts on the first frame.
    public static GamePlay Load()
    {
        // Destroys the previous scene's objects and coroutines first, so a reload leaves a single
        // GamePlay and no old coroutine keeps running.
        Engine.Clear();
        Application.loadedLevelName = "GamePlay";
        // Main treats a non-null request as a scene change, so the request is reset before each
        // build.
        Application.requested = null;
        var root = Make<AudioSource>("GamePlay");
        root.AddComponent<LEVELManagement>();
        root.AddComponent<AD>();
        root.AddComponent<soundControll>();
        game = root.AddComponent<GamePlay>();
        var canvas = Make<Canvas>("Canvas");
        game.MainCanvas = canvas.GetComponent<Canvas>();
        game.UI = Panels.Select(name => Make(name, canvas)).ToArray();
        // Only LevelComplete, LevelFailed, AllLevelsComplete and TimeUp get a score_txt; hidden
        // panels hide their children, so GameObject.Find reaches only the one on a shown panel.
        foreach (var i in new[] { 0, 1, 2, 4 }) Make<Text>("score_txt", game.UI[i]);
        game.UI[6].AddComponent<Image>();
        Make<Text>("task", game.UI[6]);
        foreach (var panel in game.UI) panel.SetActive(false);
        game.tut = new[] { Make("tut0", game.UI[10]), Make("tut1", game.UI[10]) };
        foreach (var name in new[] { "FPS", "P_txt", "parking_txt", "coin_txt", "Distance_mesh" }) Make<Text>(name, canvas);
        Make<Text>("time", canvas).AddComponent<timer>();
        game.healthSlider = Make<Slider>("healthSlider", canvas);
        game.arrow = Make("arrow", root);
        game.StartSprite = new[] { new Sprite { name = "Ready" }, new Sprite { name = "Go" } };
        game.EnemyContainer = Make("EnemyContainer");
        game.levelPropsPostion = Make("levelPropsPostion");
        game._EnemyPosition = Make("_EnemyPosition");
        // Eighteen spawn points on a grid of six columns 40 apart in x and three rows 60 apart in
        // z, each turned 30 degrees further; point 7 sits at (40, 0, 60), turned 210.
        for (int i = 0; i < 18; i++)
        {
            var point = Make<Renderer>("point" + i, game._EnemyPosition).transform;
            point.position = new Vector3(40 * (i % 6), 0, 60 * (i / 6));
            point.eulerAngles = new Vector3(0, 30 * i, 0);
        }
        var prefabs = Make("Prefabs");
        // An inactive parent keeps the prefabs out of play: their behaviours get no Start or
        // Update, and Find skips them.
        prefabs.SetActive(false);
        game.Players = new[] { "Crane", "CementTruck", "RoadRoller" }.Select(name => Vehicle(name, prefabs)).ToArray();
        game.Enemy_ = new[] { Make<Collider>("ParkingArea", prefabs) };
        game.Enemy_[0].AddComponent<ParkingTrigger>();
        game.levelProps = Enumerable.Range(1, 20).Select(n => Make("LevelProps" + n, prefabs)).ToArray();
        Make<RandomAd>("RandomAd");
        Wait(Frame);
        return game;
    }

    // The level-selection screen saves the car and the level, then loads the scene.
    public static GamePlay Play(int car, int level)
    {
        PlayerPrefs.SetInt("car", car);
        // PlayerPrefs survive the Engine.Clear in Load, so these values reach the scene that Load
        // builds.
        PlayerPrefs.SetInt("CurrentLevel", level);
        return Load();
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: Wait(2.9f) is 29 frames, and anything under half a frame steps
        // none; frames still pass when the time scale is 0.
        for (int frames = (int)MathF.Round(seconds / Frame); frames > 0; frames--) Engine.Step(Frame);
    }

    // A button, or another script, calls GamePlay's public method; an IEnumerator runs as a coroutine.
    public static void Click(string name, params object[] args)
    {
        var method = typeof(GamePlay).GetMethod(name) ?? throw new ArgumentException("GamePlay has no public method " + name);
        // DoNotWrapExceptions lets the method's own exception reach Main's message instead of a
        // TargetInvocationException; a returned coroutine runs to its first yield at once.
        if (method.Invoke(game, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator steps)
            game.StartCoroutine(steps);
    }

    // The player's vehicle drives into the current parking area.
    public static void Park()
    {
        // The first child of EnemyContainer is taken as the current area; an empty container
        // throws.
        var area = game.EnemyContainer.transform.GetChild(0);
        game.PlayerVehicle.transform.position = area.position;
        // Delivers the trigger call that physics would make to each component of the area.
        area.gameObject.SendMessage("OnTriggerEnter", game.PlayerVehicle.GetComponent<Collider>());
        Wait(Frame);
    }

    static void Do(string[] words)
    {
        switch (words[0])
        {
            case "wait": Wait(float.Parse(words[1])); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(words[1]), Frame); break;
            // Numbers after the method name are passed as floats, so they only match float
            // parameters.
            case "click": Click(words[1], words.Skip(2).Select(n => (object)float.Parse(n)).ToArray()); break;
            case "park": Park(); break;
            case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            default: Console.WriteLine("commands: wait SECONDS | key Escape | click NAME [NUMBER] | park | pref KEY N"); break;
        }
    }

    static void Show()
    {
        var shown = game.UI.Where(panel => panel.activeSelf).ToList();
        Console.WriteLine("panels: " + string.Join(", ", shown.Select(panel => panel.name)));
        if (shown.Contains(game.UI[6]))
        {
            var sprite = game.UI[6].GetComponent<Image>().overrideSprite;
            // The task text is the start panel's first child; Trim drops its trailing newline, and
            // a null sprite prints no bracket.
            Console.WriteLine("start: " + game.UI[6].transform.GetChild(0).GetComponent<Text>().text.Trim() + (sprite ? " [" + sprite.name + "]" : ""));
        }
        if (shown.Contains(game.UI[10]))
            Console.WriteLine("tutorial: " + game.tut.First(t => t.activeSelf).name);
        // Hidden texts are not found and are dropped, so the line lists only what is on screen.
        var texts = new[] { "coin_txt", "P_txt", "parking_txt", "Distance_mesh", "time", "score_txt" }.Select(GameObject.Find).Where(found => found);
        Console.WriteLine("hud: coins " + string.Join(" | ", texts.Select(found => found.GetComponent<Text>().text)));
        var area = game.EnemyContainer.transform.GetChild(0);
        Console.WriteLine($"{game.PlayerVehicle.name} at {game.PlayerVehicle.transform.position}, arrow at {game.arrow.transform.position} "
            + $"turned {game.arrow.transform.eulerAngles.y:F0} deg, parking area at {area.position}");
        Console.WriteLine($"time scale {Time.timeScale}, sound {(AudioListener.pause ? "muted" : "on")}");
    }

    static void Main(string[] args)
    {
        // Makes float parsing and printing use a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Play(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? int.Parse(args[1]) : 1);
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            // A failing command prints its message, and the session goes on.
            try { Do(words); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            // LoadLevel records the scene asked for; GamePlay is rebuilt here, and any other scene
            // ends the run because no other scene is built.
            if (Application.requested == "GamePlay")
            {
                Console.WriteLine("scene GamePlay loaded again");
                Load();
            }
            else if (Application.requested != null)
            {
                Console.WriteLine("scene asked for: " + Application.requested + " (not part of this project)");
                return;
            }
            Show();
        }
    }
}
