using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on its own saved-ints file, at Home, and drives it with the
/// example's typed commands; what the game prints is kept in output.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Time.timeScale = 1;
        Advertisement.result = ShowResult.Finished;
        Console.SetOut(output);
        Program.Register();
        Engine.Run(0.1f);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    /// <summary>Opens level (index) of a mode: 1 easy, 2 normal, 3 hard.</summary>
    protected static void Open(string mode, int level)
    {
        Do("click Home " + mode, "wait 0.3");
        for (int page = 0; page < level / 24; page++) Do("click Next next", "wait 0.2");
        Do("click Level" + (level % 24 + 1) + " loadLevel", "wait 0.3");
    }

    protected static JsonData Levels(string file) => JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".json")));

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static GamePlay Game => GameObject.Find("GamePlay").GetComponent<GamePlay>();

    /// <summary>Runs frames until the board is idle again.</summary>
    protected static void Settle()
    {
        for (int i = 0; i < 6000 && Game.getState() != 2; i++) Engine.Frame();
    }

    /// <summary>The object found by name, or its descendant along the child indices.</summary>
    protected static GameObject Child(string name, params int[] path)
    {
        Transform t = GameObject.Find(name).transform;
        foreach (int i in path) t = t.GetChild(i);
        return t.gameObject;
    }

    /// <summary>The cars' positions on the board, "x,y" each, sorted.</summary>
    protected static string Cars()
    {
        Transform board = GameObject.Find("GamePlay").transform;
        var cars = new List<string>();
        for (int i = 0; i < board.childCount; i++)
            cars.Add(FormattableString.Invariant($"{board.GetChild(i).localPosition.x:0.000},{board.GetChild(i).localPosition.y:0.000}"));
        cars.Sort(StringComparer.Ordinal);
        return string.Join(" ", cars);
    }

    /// <summary>Drags from one point to another and lets the board settle.</summary>
    protected static void Drag(float x, float y, float toX, float toY)
    {
        Do(FormattableString.Invariant($"down {x} {y}"), FormattableString.Invariant($"move {toX} {toY}"), "up");
        Settle();
    }
}
