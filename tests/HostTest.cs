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

    /// <summary>A launch with these saved values, then through the menu into the wave or state hunt.</summary>
    protected void Hunt(params (string key, object value)[] values)
    {
        Launch(new (string, object)[] { ("Claimed", 1), ("Bag", 7), ("BulletStock", 50), ("Weapon1Unlocked", 1) }.Concat(values).ToArray());
        bool jungle = values.Any(v => v.key == "Map2Unlocked" && (int)v.value == 1), second = values.Any(v => v.key == "WeaponIndex" && (int)v.value == 1);
        Run("wait 4.5\nclick LaterButton\nclick StartButton\nclick " + (jungle ? "JungleButton" : "LakeButton") +
            "\nclick " + (second ? "Weapon2NextButton" : "Weapon1NextButton") + "\nclick BagNextButton\nclick HuntButton");
        WaitForScene();
        Run("wait 1.5");
    }

    /// <summary>Runs frames until a new scene has loaded, then one more.</summary>
    protected static void WaitForScene()
    {
        string from = Engine.ActiveScene;
        for (int i = 0; i < 1000 && Engine.ActiveScene == from; i++) Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Turns the view with the look command to where the target will be when a shot
    /// fired by the FireButton reaches it.</summary>
    protected void Aim(GameObject target, bool lead = true)
    {
        Vector3 from = target.transform.position;
        if (lead) Engine.Frame();
        Vector3 velocity = lead ? (target.transform.position - from) / Engine.FrameStep : Vector3.zero;
        // The eye turns about the player's feet, so a second, small turn corrects the first.
        for (int pass = 0; pass < 2; pass++)
        {
            Transform eye = Camera.main.transform;
            Vector3 at = target.transform.position;
            Vector3 d = at + velocity * (Vector3.Distance(at, eye.position) / 50f + Engine.FrameStep) - eye.position, f = eye.forward;
            double yaw = Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z), pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) - Math.Asin(f.y);
            Run(FormattableString.Invariant($"look {yaw * 180 / Math.PI} {pitch * 180 / Math.PI}"));
        }
    }

    protected void Shoot(GameObject target)
    {
        Aim(target);
        Run("click FireButton");
    }

    protected static Player ThePlayer => GameObject.Find("Player").GetComponent<Player>();

    protected static Gun TheGun => ThePlayer.gunManager.CurrentGun;

    public void Dispose()
    {
        Engine.Log = Console.WriteLine;
        Directory.Delete(Data, true);
    }
}
