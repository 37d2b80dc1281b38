// Every test plays the example's scene from the start as the console does, with PlayerPrefs in a temporary folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly string prefsFolder = Directory.CreateTempSubdirectory("farm").FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefsFolder);
        Application.logMessageReceived += Keep;
        FarmScene.Build();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Keep;
        Host.UnloadScene();
        Directory.Delete(prefsFolder, true);
    }

    void Keep(string condition, string stackTrace, LogType type)
    {
        log.Add(condition);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            FarmConsole.Execute(command);
    }

    // life icons shown (losing all lives hides them and leaves the count)
    protected static int Lives => _hud.Instance.lives.Count(l => l.activeSelf);

    protected static string Screen()
    {
        return FarmConsole.Screen();
    }

    // A saved game that has reached this level, then the menus to its begin screen and a key to play.
    protected static void PlayLevel(int level, int character = 1)
    {
        PlayerPrefs.SetInt(_game.MaxLevelKey, level);
        Do("click Play", "click Play", "click Character" + character, "click Level" + level, "press Space");
    }
}
