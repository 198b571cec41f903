using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host from a clean world, with PlayerPrefs in a fresh temp folder, and
/// drives it with the host's typed commands.
/// </summary>
public abstract class HostTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("duck").FullName;
    protected readonly List<string> Log = new List<string>();

    protected HostTest()
    {
        Engine.Log = Log.Add;
        Game.Start(Data);
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    protected List<string> Run(string commands)
    {
        int from = Log.Count;
        foreach (string line in commands.Split('\n')) Game.Run(line);
        return Log.Skip(from).ToList();
    }

    protected static void Prefs(params (string key, object value)[] values)
    {
        foreach (var (key, value) in values)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
    }

    /// <summary>A new launch whose saved values are exactly these.</summary>
    protected static void Launch(params (string key, object value)[] values)
    {
        PlayerPrefs.DeleteAll();
        Prefs(values);
        PlayerPrefs.Save();
        Game.Start(PlayerPrefsFolder);
    }

    static string PlayerPrefsFolder => Application.persistentDataPath;

    protected static int Int(string key) => PlayerPrefs.GetInt(key);

    protected static bool Active(string path) => GameObject.Find(path) is GameObject go && go.activeInHierarchy;

    protected static string Screen() => ScreenManager.Instance.CurrentScreen;

    protected static string TextOf(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Past the splash, with the first reward claimed and its popups closed.</summary>
    protected void Claimed()
    {
        Run("wait 8.5\nclick ClaimsButton\nclick LaterButton");
    }

    public void Dispose()
    {
        Engine.Log = Console.WriteLine;
        Directory.Delete(Data, true);
    }
}
