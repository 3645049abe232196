using System;
using System.IO;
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

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static GamePlay Game => GameObject.Find("GamePlay").GetComponent<GamePlay>();

    /// <summary>Runs frames until the board is idle again.</summary>
    protected static void Settle()
    {
        for (int i = 0; i < 6000 && Game.getState() != 2; i++) Engine.Frame();
    }

    protected static Vector3 At(string car) => GameObject.Find(car).transform.localPosition;

    /// <summary>Drags from one point to another and lets the board settle.</summary>
    protected static void Drag(float x, float y, float toX, float toY)
    {
        Do(FormattableString.Invariant($"down {x} {y}"), FormattableString.Invariant($"move {toX} {toY}"), "up");
        Settle();
    }
}
