using System;
using System.IO;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The engine's state is static: one case at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each case starts from an empty world, empty prefs and no ad ready, with the start's own build
/// list, and reads what the game printed from `output`.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Engine.Reset();
        Engine.Scenes = Scenes.List;
        PlayerPrefs.DeleteAll();
        Advertisement.ready = false;
        Advertisement.result = ShowResult.Finished;
        HZIncentivizedAd.Reset();
    }

    /// <summary>Loads a scene as the start does and runs its first frame.</summary>
    protected static void Open(int scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static void Run(double seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / 0.02); frame++)
            Engine.Frame();
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>The last lines printed.</summary>
    protected string[] Lines(int count) => output.ToString().TrimEnd().Split(Environment.NewLine)[^count..];

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
}
