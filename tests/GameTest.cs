/*
 * Base for the game tests: the constructor resets static state tests change (captured console,
 * language, ad and dialog outcomes, screen size), Load restarts the game on the test's own temp
 * prefs file, Play feeds it commands, Sees checks whole screen lines and Dispose deletes the file.
 * That shared static state is why parallel runs are off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean: its own PlayerPrefs file, the console captured, English, a phone screen.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected string prefs = Path.GetTempFileName();
    protected StringWriter log = new StringWriter();
    protected Scene scene;

    protected GameTest()
    {
        Console.SetOut(log);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        AndroidAdController.rewardOutcome = 0;
        CSJiOSAdController.rewardOutcome = 0;
        DialogController.answer = 0;
        Screen.width = 1080;
        Screen.height = 1920;
    }

    /// <summary>
    /// Starts the game as a new process would.
    /// </summary>
    protected void Load()
    {
        GameManager.isGameInit = false;
        scene = Scene.Load(prefs);
    }

    protected string Play(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
        {
            // Only the screen after the last command is returned; earlier ones are dropped.
            screen = scene.Do(line);
        }
        return screen;
    }

    protected static void Sees(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            // Each expected line must equal a whole screen line, not a substring.
            Assert.Contains(line, screen.Split('\n'));
        }
    }

    protected static GameManager Game
    {
        get { return GameManager.gameManagerInstace; }
    }

    protected static ComputerPrefab Computer
    {
        get { return Game.gamePanel.computer; }
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
