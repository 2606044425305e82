/*
 * Drives the game without a player window through the Engine class. The constructor points saves
 * at a folder, seeds Random, hooks the log, registers builders for the Splash, Start and Main
 * scenes, loads Splash and runs one frame. Execute then parses one text command at a time. Input
 * commands act on UI components found by name or set the CnInputManager axes, while wait advances
 * frames through Step. After each frame and each command, ReportWindows compares every
 * WindowType's visibility with openWindows and prints the changes. Every output line, captured log
 * messages included, goes through Print into Lines and the optional echo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CnControls;
using Game.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part on the engine stand-in: builds the scenes, steps frames, takes input
/// commands and reports logs, analytics events and windows opened or closed.
/// </summary>
public class GameHost : IDisposable
{
    public const string FirstScene = "Splash";
    /// <summary>
    /// Every printed line in order, including log messages, so a caller can inspect the run
    /// afterwards.
    /// </summary>
    public readonly List<string> Lines = new List<string>();
    private readonly Action<string> echo;
    /// <summary>
    /// Windows seen open at the last report; ReportWindows prints only the difference against this
    /// set.
    /// </summary>
    private readonly HashSet<WindowType> openWindows = new HashSet<WindowType>();
    private static readonly WindowType[] windowTypes = (WindowType[])Enum.GetValues(typeof(WindowType));
    /// <summary>
    /// Found lazily: the ModuleManager exists only once the game creates it, and until then no
    /// windows are reported.
    /// </summary>
    private ModuleManager manager;

    public GameHost(string saveDir, int seed = 0, Action<string> echo = null)
    {
        this.echo = echo;
        // Set before the first scene loads, so every save file read through IOManager resolves
        // under saveDir.
        Application.persistentDataPath = saveDir;
        Engine.Reset();
        // With the same seed, Random yields the same sequence, so a command file can replay a
        // match.
        UnityEngine.Random.InitState(seed);
        // Subscribed before the first scene loads, so logs from its first frame are captured too.
        Application.logMessageReceived += OnLog;
        Engine.RegisterScene(FirstScene, () =>
        {
            new GameObject("GameStart").AddComponent<GameStart>();
            new GameObject("SplashWindowCtrl").AddComponent<SplashWindowCtrl>();
        });
        Engine.RegisterScene("Start", () => new GameObject("StartScene").AddComponent<StartScene>());
        Engine.RegisterScene("Main", BuildMain);
        SceneManager.LoadScene(FirstScene);
        Step();
    }

    /// <summary>
    /// The match scene: the scene object, a following camera, spawn points on both sides (enemy side
    /// z > 11, friend side z < 4) and the two coroutine hosts of the match windows.
    /// </summary>
    private static void BuildMain()
    {
        new GameObject("MainScene").AddComponent<MainScene>();
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMove>().vectorCorrection = new Vector3(0, 25, -18);
        camera.transform.rotation = Quaternion.Euler(55, 0, 0);
        // Five columns (x = -12, -6, 0, 6, 12) times five rows give 25 Pos1 points at z 15 to 35
        // and 25 Pos2 points at z -16 to 0.
        for (int x = -12; x <= 12; x += 6)
        {
            for (int i = 0; i < 5; i++)
            {
                new GameObject("Pos1") { tag = "Pos1" }.transform.position = new Vector3(x, 0, 15 + 5 * i);
                new GameObject("Pos2") { tag = "Pos2" }.transform.position = new Vector3(x, 0, -16 + 4 * i);
            }
        }
        new GameObject("GameWindowCtrl").AddComponent<GameWindowCtrl>();
        new GameObject("ReliveWindowCtrl").AddComponent<ReliveWindowCtrl>();
    }

    public bool Quit { get; private set; }

    /// <summary>
    /// Runs one command: wait S, click NAME [N], toggle NAME on|off, type NAME TEXT, stick X Y,
    /// release, show, quit. Returns false once the game has quit.
    /// </summary>
    public bool Execute(string line)
    {
        // The count of 3 keeps the rest of the line in the third part, so typed text may contain
        // spaces.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # run no frame and report nothing.
        if (parts.Length == 0 || parts[0].StartsWith("#"))
        {
            return !Quit;
        }
        switch (parts[0])
        {
            case "wait":
                Wait(Float(parts[1]));
                break;
            case "click":
                // N counts from 1, so "click Ok 2" takes the second active button named Ok;
                // without N the first is taken.
                Button button = Find<Button>(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1);
                Print(button != null && button.Click() ? $"[click] {parts[1]}" : $"[click] {parts[1]} not clickable");
                break;
            case "toggle":
                Toggle toggle = Find<Toggle>(parts[1], 1);
                if (toggle != null)
                {
                    // Any word other than "on" turns the toggle off.
                    toggle.isOn = parts[2] == "on";
                }
                Print($"[toggle] {parts[1]} {(toggle == null ? "not found" : parts[2])}");
                break;
            case "type":
                InputField field = Find<InputField>(parts[1], 1);
                string text = parts.Length > 2 ? parts[2] : "";
                if (field != null)
                {
                    field.text = text;
                    // Raising onEndEdit makes listeners react as if the user had finished editing.
                    field.onEndEdit.Invoke(text);
                }
                Print($"[type] {parts[1]} {(field == null ? "not found" : text)}");
                break;
            case "stick":
                CnInputManager.SetAxis("Horizontal", Float(parts[1]));
                CnInputManager.SetAxis("Vertical", Float(parts[2]));
                // Holding mouse button 0 together with the axes acts as a held joystick; release
                // zeroes both axes and lets go.
                Input.SetMouseButton(0, true);
                break;
            case "release":
                CnInputManager.SetAxis("Horizontal", 0);
                CnInputManager.SetAxis("Vertical", 0);
                Input.SetMouseButton(0, false);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Quit = true;
                break;
            default:
                Print($"[host] unknown command: {line}");
                break;
        }
        // Reports windows opened by a click at once, before any frame is stepped.
        ReportWindows();
        return !Quit;
    }

    public void Wait(float seconds)
    {
        // Taking off half a frame absorbs float rounding: with 0.02 s frames, waiting 1 s ends
        // after 50 steps even if Time.time reaches only 0.99999.
        float end = Time.time + seconds - Time.deltaTime / 2;
        while (Time.time < end && !Quit)
        {
            Step();
        }
    }

    private void Step()
    {
        Engine.Step();
        ReportWindows();
        // A quit request ends any wait loop and makes Execute return false.
        if (Application.isQuitRequested)
        {
            Print("[host] application quit");
            Quit = true;
        }
    }

    /// <summary>
    /// Prints each window that opened or closed since the last frame.
    /// </summary>
    private void ReportWindows()
    {
        if (manager == null)
        {
            manager = UnityEngine.Object.FindObjectOfType<ModuleManager>();
            if (manager == null)
            {
                return;
            }
        }
        foreach (WindowType type in windowTypes)
        {
            bool open = IsOpen(type);
            if (open != openWindows.Contains(type))
            {
                Print($"[window] {(open ? "open" : "close")} {type}");
                if (open)
                {
                    openWindows.Add(type);
                }
                else
                {
                    openWindows.Remove(type);
                }
            }
        }
    }

    public bool IsOpen(WindowType type)
    {
        // A closed window that is not resident has its object destroyed, and Unity's null check on
        // the transform catches that; a resident window hidden by Close fails activeInHierarchy.
        BaseWindow window = manager == null ? null : manager.windowManager.GetWindow(type);
        return window != null && window.transform != null && window.transform.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Prints each open window with the texts that are active in it.
    /// </summary>
    public void Show()
    {
        // Sorted by name so the output order stays the same from run to run; openWindows holds
        // entries only once manager is found.
        foreach (WindowType type in openWindows.OrderBy(t => t.ToString()))
        {
            Transform root = manager.windowManager.GetWindow(type).transform;
            // Only active Text and InputField components are listed, texts first, each as
            // name=text.
            var texts = root.GetComponentsInChildren<Text>().Select(t => $"{t.name}={t.text}")
                .Concat(root.GetComponentsInChildren<InputField>().Select(f => $"{f.name}={f.text}"));
            Print($"[show] {type}: {string.Join(" | ", texts)}");
        }
    }

    /// <summary>
    /// The n-th component of type T on an active object of the given name, in hierarchy order.
    /// </summary>
    public static T Find<T>(string name, int n) where T : Component
    {
        // Roots first, then each root's children depth first, inactive objects skipped; n of 0 or
        // less skips nothing and gives the first match.
        return Engine.AllGameObjects.Where(g => g.transform.parent == null)
            .SelectMany(g => g.GetComponentsInChildren<T>())
            .Where(c => c.name == name).Skip(n - 1).FirstOrDefault();
    }

    private static float Float(string value)
    {
        // The invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(value, CultureInfo.InvariantCulture);
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        // Plain logs print bare; warnings and errors are prefixed, as "[Warning] text".
        Print(type == LogType.Log ? condition : $"[{type}] {condition}");
    }

    private void Print(string line)
    {
        Lines.Add(line);
        echo?.Invoke(line);
    }

    public void Dispose()
    {
        // Without this, a later host would still route log messages into this host's Lines.
        Application.logMessageReceived -= OnLog;
    }
}
