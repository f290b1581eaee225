// The host's part, on the engine stand-in in stubs/: builds the level in code as the engine's
// loader would build it from a scene, takes typed keys and clicks, and prints what happens.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the built level in static fields so Do, the input loop and the tests can reach it; each
/// scene load reassigns them through Build.
/// </summary>
public static class Game
{
    const string Commands = "commands: start, quit, restart, left S, right S, wait S (S in seconds)";
    public static GameObject Cell, Camera, MainMenu, GameOverBanner, WinBanner;
    public static GameManager GM;
    public static MenuManager Menu;
    public static AnimationTrigger Title;
    public static BatteryMeter Meter;

    /// <summary>
    /// Registers Build as scene index 0 before any member of Game is first used, so Load, which
    /// asks for index 0, finds a builder to run.
    /// </summary>
    static Game() => SceneManager.Scenes.Add(Build);

    public static void Main()
    {
        Load();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>
    /// Marks every object of the old level gone and runs Build anew, so the static fields point at
    /// fresh objects.
    /// </summary>
    public static void Load() => SceneManager.LoadScene(0);

    static void Build()
    {
        GM = New("GameManager").AddComponent<GameManager>();

        Cell = New("PowerCell");
        Cell.tag = "PowerCell";
        // Each frame the engine multiplies velocity by 1 - 3 × 0.02 = 0.94, so a push fades by
        // about 6% a frame.
        Cell.AddComponent<Rigidbody>().drag = 3;
        Cell.AddComponent<Collider>();
        // Switched off before LoadScene's OnEnable pass, so the cell gets neither OnEnable nor
        // Start until it is enabled.
        Cell.AddComponent<PowerCellMovement>().enabled = false;
        Cell.AddComponent<CellStats>().GM = GM;

        Camera = New("Camera", 0, 20, 30);
        var sweep = Camera.AddComponent<CameraMove>();
        sweep.Camera = Camera;
        sweep.StartPos = New("IntroStart", 0, 20, 30).transform;
        sweep.StartPos.rotation = new Quaternion(0.5f, 0, 0, 0.866f);
        sweep.EndPos = New("BehindCell", 0, 3, -8).transform;
        var follow = Camera.AddComponent<Follow>();
        follow.FollowObject = Cell;
        follow.enabled = false;

        // Zone sets width along x and length along z: this charger covers x -10..10 and z
        // 39.5..40.5.
        Zone<WirelessCharger>("Charger", 0, 40, 20, 1);
        Zone<Puddle>("Puddle", 0, 80, 2, 2);
        // Off the centre line, covering x 2..6 and z 110..130; a unit-wide cell touches it only
        // between x 1.5 and 6.5, so one running at x 0 misses it.
        Zone<WirelessCharger>("LongCharger", 4, 120, 4, 20);
        var end = Zone<EndZone>("EndZone", 0, 160, 20, 4);
        end.GM = GM;
        end.Banner = WinBanner = Hidden("WinBanner");
        end.CannisterAnim = New("Cannister", 0, 0, 166).AddComponent<Animator>();
        var endSweep = end.gameObject.AddComponent<CameraMoveEnd>();
        endSweep.Camera = Camera;
        endSweep.EndPos = New("OverCannister", 0, 8, 172).transform;
        endSweep.enabled = false;

        MainMenu = New("MainMenu");
        Menu = New("Canvas").AddComponent<MenuManager>();
        Menu.MainMenu = MainMenu;
        Menu.GM = GM;
        var titleObject = New("Title");
        titleObject.AddComponent<Animator>();
        Title = titleObject.AddComponent<AnimationTrigger>();
        Meter = New("BatteryMeter").AddComponent<BatteryMeter>();
        // Parented to the meter so its GetComponentsInChildren finds all five images; Do counts
        // the enabled ones as units.
        for (int i = 1; i <= 5; i++)
        {
            var unit = New("Image" + i, i);
            unit.transform.parent = Meter.transform;
            unit.AddComponent<Image>();
        }
        Meter.GOBanner = GameOverBanner = Hidden("GameOverBanner");

        var sounds = New("Sounds").AddComponent<SoundEffectOrchestrator>();
        Set(sounds, "_voiceCount", 2);
        Set(sounds, "_pathsToLoad", new[] { "Sounds" });
    }

    static GameObject New(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Hidden(string name)
    {
        var o = New(name);
        o.SetActive(false);
        return o;
    }

    static T Zone<T>(string name, float x, float z, float width, float length) where T : Component, new()
    {
        var o = New(name, x, 0, z);
        o.AddComponent<Collider>().size = new Vector3(width, 1, length);
        return o.AddComponent<T>();
    }

    // [SerializeField] fields are private: the loader sets them by reflection.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or unreadable second word leaves seconds at 0, which fails every when guard
        // below and falls to the help text; the invariant culture reads 0.5 the same in any
        // locale.
        float.TryParse(words.ElementAtOrDefault(1), CultureInfo.InvariantCulture, out float seconds);
        switch (words.FirstOrDefault())
        {
            // The menu, the title animation and the camera sweep all start from one click, and
            // only while the main menu shows.
            case "start": Click("Start", () => { Menu.StartClicked(); Title.RunAnimation(); Camera.GetComponent<CameraMove>().SetIsMoving(true); }, MainMenu); break;
            case "quit": Click("Quit", Menu.QuitClicked, MainMenu); break;
            case "restart": Click("Restart", GM.RestartGame, GameOverBanner, WinBanner); break;
            case "left" when seconds > 0: Hold(seconds, KeyCode.A); break;
            case "right" when seconds > 0: Hold(seconds, KeyCode.D); break;
            case "wait" when seconds > 0: Hold(seconds); break;
            default: Console.WriteLine(Commands); return;
        }
        // Printed after every command but the help text, even when a click was refused.
        var at = Cell.transform.position;
        Console.WriteLine($"t={Time.time:0.00} x={at.x:0.00} z={at.z:0.00} energy={Cell.GetComponent<CellStats>().Energy}" +
            $" units={Meter.GetComponentsInChildren<Image>().Count(i => i.enabled)} menu={Shows(MainMenu)}" +
            $" gameover={Shows(GameOverBanner)} win={Shows(WinBanner)} camera={Camera.transform.position}");
    }

    // A click is handled inside a frame, and only by a button on a panel that shows.
    static void Click(string button, Action clicked, params GameObject[] panels)
    {
        // The frame runs before the check, so a refused click still advances time by one 0.02 s
        // step.
        Engine.Step();
        if (panels.Any(p => p.activeSelf)) clicked();
        else Console.WriteLine($"the {button} button is not showing");
    }

    static void Hold(float seconds, params KeyCode[] keys)
    {
        Input.Held.UnionWith(keys);
        // Frames = round(seconds / 0.02): 0.2 s gives 10 and 0.84 s gives 42, while 0.01 s gives
        // 0.5, which rounds half to even to 0 and steps nothing.
        for (int i = 0; i < Math.Round(seconds / 0.02); i++) Engine.Step();
        // Releasing every key after the hold keeps a steer from carrying into the next command.
        Input.Held.Clear();
    }

    static string Shows(GameObject panel) => panel.activeSelf ? "shown" : "hidden";
}
