using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a fresh persistentDataPath.</summary>
public abstract class TestGame
{
    protected string dataPath = Path.Combine(Path.GetTempPath(), "wall-bird-test-" + Guid.NewGuid());

    protected TestGame()
    {
        Application.persistentDataPath = dataPath;
        UnityEngine.Random.InitState(1);
        Restart();
    }

    /// <summary>A new start of the app: empty scene, new GameDate, the boot scene to the menu.</summary>
    protected void Restart()
    {
        Engine.Reset();
        typeof(GameDate).GetField("gameDate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        AndroidJavaObject.Calls.Clear();
        Host.Start();
    }

    protected static GameManager Manager { get { return Sington<SceneController>.Instance.gameManager; } }
    protected static Transform Ui(string path) { return GameObject.Find(GameConst.Canvas).transform.Find(path); }
    protected static string UiText(string path) { return Ui(path).GetComponent<Text>().text; }
    protected static Transform Scene(string path) { return GameObject.Find(GameConst.SceneParent).transform.Find(path); }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    /// <summary>Starts a single-player game and holds the bird still, so the test can score and place things.</summary>
    protected static GameManager HeldGame()
    {
        Run("click Main/Begin", "wait 0.3");
        Manager.GameBegin = false;
        return Manager;
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }
}
