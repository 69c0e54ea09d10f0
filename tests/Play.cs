using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new install on a new launch: the engine stand-in and PlayerPrefs reset, the
/// Host's scenes registered, and what the game prints captured. No script may throw.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Relaunch();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The next launch of the game: PlayerPrefs are read back from their file.</summary>
    protected static void Relaunch()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    protected string Out { get { return output.ToString(); } }

    protected int Count(string line) { return Out.Split('\n').Count(l => l.Trim() == line); }

    protected static IGame Game { get { return GameCore.Game; } }

    protected static T One<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Execute(command));
    }

    /// <summary>A press on the hero, where it starts, then a drag to that height in pixels.</summary>
    protected static void StartRound(int dragTo = 700)
    {
        Do("wait 0.1", "touch 0 began 360 340", "wait 0.1", "touch 0 moved 360 " + dragTo, "wait 0.1");
    }

    /// <summary>The first finger lifts and another drags: the round is over.</summary>
    protected static void EndRound()
    {
        Do("touch 0 ended 360 700", "wait 0.1", "touch 1 began 200 600", "wait 0.1", "touch 1 moved 220 640", "wait 0.1");
    }
}
