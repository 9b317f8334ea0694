using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with scene 0 as the player builds it, started, and drives
/// it with the player's own commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(log);
        SceneManager.scenes[0] = Scene.Build;
        SceneManager.LoadScene(0);
        Run("frames 2");
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
    }

    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();
    protected static bool Active(string path) => Program.Find(path).activeInHierarchy;
    protected static Vector3 Pos(string path) => Program.Find(path).transform.position;
    protected static string Label(string path) => Get<Text>(path).text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static Ball Ball => Get<Ball>("Classic");

    /// <summary>Plays the stored level until its ball is set.</summary>
    protected static void Play() => Run("send MainMenu PlayButton", "frames 150");

    /// <summary>Throws the ball and lets the auto reset run out.</summary>
    protected static void Miss() => Run("swipe 0 0 10 10", "frames 200");
}
