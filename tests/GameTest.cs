using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no objects, the start's scenes and prefabs registered, and PlayerPrefs in
/// a fresh temporary folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = _folder;
        Application.systemLanguage = SystemLanguage.English;
        Scenes.RegisterAll();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, true);
        }
    }

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static void Tap(string name = null) => Commands.Tap(name, TextWriter.Null);

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// What the action writes to the console, as the stand-in's Android side and Debug do.
    /// </summary>
    protected static string Log(Action action)
    {
        var saved = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(saved);
        }
        return log.ToString();
    }
}
