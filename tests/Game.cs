using System;
using System.IO;
using System.Numerics;
using UnityEngine;

/// <summary>Starts the game as the start program does, on a fresh prefs folder.</summary>
static class Game
{
    public static string PrefsFolder;

    public static string Start(string prefsFolder = null)
    {
        PrefsFolder = prefsFolder ?? Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        PlayerPrefs.Folder = PrefsFolder;
        return Player.Start();
    }

    /// <summary>Straight to the main scene, past the intro.</summary>
    public static string StartMain(string prefsFolder = null)
    {
        Start(prefsFolder);
        return Player.Execute("click DDIntroScene.OnSkipButtonClicked") + Player.Execute("wait 0.1");
    }

    public static string Run(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output += Player.Execute(command);
        return output;
    }

    /// <summary>Lets frames run until the loading lock of a server request is released.</summary>
    public static string WaitForServer()
    {
        string output = Run("wait 0.1");
        for (int i = 0; i < 100 && DDLoadingLockPanel.Instance.isActiveAndEnabled; i++) output += Run("wait 0.1");
        return output + Run("wait 0.1");
    }

    public static string Text(string path) { return Show().Split('\n').FirstOrDefaultValue(path); }

    public static string Show(string type = "") { return Player.Execute("show " + type); }

    static string FirstOrDefaultValue(this string[] lines, string path)
    {
        foreach (string line in lines)
            if (line.StartsWith(path + ": ")) return line.Substring(path.Length + 2);
        return null;
    }
}
