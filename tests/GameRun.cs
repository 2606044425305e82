using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host, as a player starts it, on its own save folder.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string SaveDir;
    private readonly int seed;
    public GameHost Host { get; private set; }

    public GameRun(int seed = 1, Action<string> prepare = null)
    {
        this.seed = seed;
        SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        prepare?.Invoke(SaveDir);
        Host = new GameHost(SaveDir, seed);
    }

    /// <summary>
    /// A first launch, on the saves prepare writes if given, that has agreed to the privacy prompt
    /// and reached the home screen.
    /// </summary>
    public static GameRun AtHome(int seed = 1, Action<string> prepare = null)
    {
        var game = new GameRun(seed, prepare);
        game.Do("wait 3", "click AgreeBtn", "wait 1");
        return game;
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    public bool Logged(string text)
    {
        return Host.Lines.Any(line => line.Contains(text));
    }

    public string Text(string name, int n = 1)
    {
        return GameHost.Find<Text>(name, n)?.text;
    }

    public T Save<T>(string name)
    {
        return LitJson.JsonMapper.ToObject<T>(File.ReadAllText(Path.Combine(SaveDir, name + ".json")));
    }

    /// <summary>
    /// Writes a save file the way the game's IOManager does, e.g. from a prepare callback.
    /// </summary>
    public static void Write(string saveDir, string name, object value)
    {
        File.WriteAllText(Path.Combine(saveDir, name + ".json"), LitJson.JsonMapper.ToJson(value));
    }

    public static T Config<T>(string name)
    {
        return LitJson.JsonMapper.ToObject<T>(Resources.Load<TextAsset>("Config/" + name).text);
    }

    /// <summary>
    /// Quits and starts the game again on the same save folder.
    /// </summary>
    public void Restart()
    {
        Host.Dispose();
        Host = new GameHost(SaveDir, seed);
    }

    public void Dispose()
    {
        Host.Dispose();
        Directory.Delete(SaveDir, true);
    }
}
