// Runs the game as the example does: the same scene, the same typed commands, and a PlayerPrefs file of the test's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine state is static and shared, so two Games must never run side by side. The assembly
/// attribute above keeps the tests serial.
/// </summary>
public sealed class Game
{
    /// <summary>
    /// The saved wind setting at 0: the aircraft flies its glide path undrifted.
    /// </summary>
    public const string NoWind = "SettingsWind\tf:0";

    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Starts the program with these saved preferences ("key\ti:1", "key\tf:0.5", "key\ts:DAY").
    /// </summary>
    public Game(params string[] prefs)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", path);
        // From here on, console output goes to this writer until a later Game takes it over.
        Console.SetOut(output);
        Start();
    }

    /// <summary>
    /// Quits and starts the program again, as a new process: only what PlayerPrefs keeps is left.
    /// </summary>
    public Game Restart()
    {
        Application.Quit();
        Start();
        return this;
    }

    public Game Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
        return this;
    }

    /// <summary>
    /// From the main menu, opens the menu then starts the level by their buttons.
    /// </summary>
    public Game Play(string menuButton, string levelButton)
    {
        return Do("wait 3", "click " + menuButton, "click " + levelButton, "wait 2");
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    public List<DrawnControl> Controls
    {
        get { return PlayerLoop.Controls(); }
    }

    public bool Shows(string text)
    {
        return Controls.Any(c => c.Text == text);
    }

    public DrawnControl Control(string text)
    {
        // Matches either the text or the control name, and throws if nothing matches.
        return Controls.First(c => c.Text == text || c.Name == text);
    }

    public string Focused
    {
        get { return GUI.GetNameOfFocusedControl(); }
    }

    public Aereo Aereo
    {
        get { return Master.ActiveLevel.ActiveAereo; }
    }

    public T Hud<T>() where T : Component
    {
        return Master.ActiveLevel.Gui.GetComponentInChildren<T>();
    }

    public GUITexture Texture(string name)
    {
        return Master.FindInChildrens(Master.ActiveLevel.Gui.transform, name).GetComponent<GUITexture>();
    }

    private static void Start()
    {
        // These statics outlive a scene load, so every start resets them to stand as in a new
        // process.
        Master.ActiveMenuView = "MenuBackground";
        Master.SelectedLevelName = string.Empty;
        PlayerLoop.Start("Main", GameScene.Build);
    }
}
