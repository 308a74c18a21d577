using System;
using System.IO;
using AppStore;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scene on a temp prefs file, captures what it prints, and runs typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        Launch();
    }

    protected void Launch(RuntimePlatform platform = RuntimePlatform.Android, int seed = 1)
    {
        Engine.Clear();
        Application.platform = platform;
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.path = prefs;
        Block.princessCount = 0;
        Block.initialDirection = -1;
        Scene.Build();
        Engine.Load();
    }

    /// <summary>Runs the commands, then returns the screen.</summary>
    protected static string Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Command(command);
        return Program.Screen();
    }

    protected static State_Game Game => GameManager.Instance.GetComponent<State_Game>();

    /// <summary>A landed block at (x, y) in the level, made from a piece's sub-block.</summary>
    protected static SubBlock Place(int x, int y)
    {
        var block = UnityEngine.Object.Instantiate(Game.availableBlocks[0].subBlocks[0], new Vector3(x, y), Quaternion.identity);
        block.transform.SetParent(Game.levelContainer);
        block.SetAsStatic();
        return block;
    }

    public void Dispose()
    {
        Engine.Clear();
        Console.SetOut(_console);
        File.Delete(prefs);
        Store.paid.Clear();
        Advertisement.videosReady = true;
    }
}
