using System;
using System.IO;
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, from an empty PlayerPrefs store and the scripts'
/// statics as a new program has them, and reads what the program prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string store = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.Load(store);
        UIController.counter = 0;
        UIController.isRestart = UIController.RewardPanelCheck = UIController.ChallengeRestart = false;
        Cube_Controller.Boosted = false;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(store);
    }

    /// <summary>Starts the program, with this many gems saved beforehand.</summary>
    protected static void Start(int gems = 0)
    {
        if (gems > 0)
        {
            PlayerPrefs.SetInt("GemsStore", gems);
        }
        Host.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    protected string Printed => output.ToString();

    protected static GameManager Game => GameManager.get;
    protected static Cube_Controller Ball => UnityEngine.Object.FindObjectOfType<Cube_Controller>();
    protected static UIController Ui => UnityEngine.Object.FindObjectOfType<UIController>();

    protected static MoveElement_Chunk[] Chunks =>
        UnityEngine.Object.FindObjectsOfType(typeof(MoveElement_Chunk)).Cast<MoveElement_Chunk>().ToArray();

    protected static void Crash()
    {
        Run("hit Hurdle", "wait 2");
    }

    protected static string[] GemLabels => new[] { Ball.Gems, Ball.Gems2, Ball.Gems3, Ball.Gems4 }.Select(t => t.text).ToArray();
}
