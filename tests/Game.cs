using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for one test: its own PlayerPrefs file, default progress, the
/// shared flags cleared, and the main menu loaded by the host. What the game prints is kept.
/// </summary>
public class Game
{
    public readonly StringWriter Output = new StringWriter();

    public Game(Action<Preferences> setup = null)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "taxi-tests-playerprefs.json");
        Console.SetOut(Output);
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Preferences.Instance.Reset();
        if (setup != null) setup(Preferences.Instance);
        Time.timeScale = 1;
        AudioListener.pause = false;
        Host.Start();
    }

    public Game Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
        return this;
    }

    /// <summary>Whether an object of that name is active.</summary>
    public bool Shows(string name)
    {
        return GameObject.Find(name) != null;
    }

    public T Get<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Count of printed lines that contain the text.</summary>
    public int Printed(string text)
    {
        return Output.ToString().Split('\n').Count(l => l.Contains(text));
    }
}

public static class Play
{
    /// <summary>From the menu into a career level with car 1, its story board closed.</summary>
    public static Game Career(int level, int unlocked = 6)
    {
        Game g = new Game(p => p.LevelUnlock = unlocked);
        return g.Do("click MainMenuUI.CarrerMode", "click LevelSelection.LevelsCommon " + level,
            "click PlayerSelection.NextGamePlay", "wait 0.1", "click LevelManager.closeObjective");
    }
}
