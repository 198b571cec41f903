// The start: plays the engine's part. It empties the world, names the scenes in build order,
// builds each scene when it loads, runs frames and passes the typed commands on to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static driver for a run: Start prepares the engine and loads the first scene, then each typed
/// line goes through Run, which finds the scene's objects by name and advances frames itself.
/// </summary>
public static class Game
{
    public static readonly string[] Scenes = { "MainMenu", "WaveMode", "InfinityMode" };

    /// <summary>Starts a clean run whose PlayerPrefs file lives in dataPath, and loads MainMenu.</summary>
    public static void Start(string dataPath, int seed = 1)
    {
        // Engine state and the scripts' statics are cleared before the seed is set, and the scene
        // list and builder are assigned before the first LoadScene call so that loading MainMenu
        // can use them.
        Engine.Reset(dataPath);
        ResetStatics();
        UnityEngine.Random.InitState(seed);
        Engine.Scenes = Scenes;
        // Any name other than "MainMenu" builds a play scene, and the flag is true only for
        // "WaveMode", so "InfinityMode" builds the flock version.
        Engine.BuildScene = name => { if (name == "MainMenu") MainMenuScene.Build(); else PlayScene.Build(name == "WaveMode"); };
        Engine.LoadScene("MainMenu");
        // One frame runs after loading, so the scene has stepped once before the first command
        // arrives.
        Engine.Frame();
    }

    // A new run starts from the scripts' first values: every static field is cleared (the
    // scripts' static flags all start at their defaults, or are set again in Awake).
    static void ResetStatics()
    {
        // Types come from the scripts' assembly plus four listed types from elsewhere; open
        // generic definitions are skipped because reflection cannot set fields on a type whose
        // parameters are unbound.
        var types = typeof(ScreenManager).Assembly.GetTypes()
            .Concat(new[] { typeof(AdsIntegration), typeof(VideoAds), typeof(Prime31.GPGManager), typeof(Prime31.PlayGameServices) });
        foreach (Type t in types.Where(t => !t.IsGenericTypeDefinition))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    public static void Wait(float seconds)
    {
        // The wait is rounded to whole frames: with a step of 0.05, 0.4 seconds gives 8 frames,
        // and anything under half a step gives none. The loop stops early once a quit is
        // requested.
        int frames = (int)Math.Round(seconds / Engine.FrameStep);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>The active object with a Button whose ButtonTransition id or name is name.</summary>
    public static GameObject FindButton(string name) =>
        Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<Button>() != null &&
            (g.name == name || g.GetComponent<ButtonTransition>()?.id == name));

    /// <summary>
    /// Unlike FindButton, this matches any active object by name alone; when names repeat, the
    /// first in AllObjects order wins.
    /// </summary>
    static GameObject FindActive(string name) =>
        Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    /// <summary>
    /// The invariant culture keeps "0.5" meaning one half whatever the machine's locale; a
    /// malformed number throws.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one typed command; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped so repeated spaces make no blank words; blank lines and lines
        // starting with # return true without being logged.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        Engine.Log("> " + line.Trim());
        // The remaining words are joined again with single spaces, so multi-word ids such as "Wave
        // 3" reach FindButton whole.
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            case "click":
                GameObject button = FindButton(rest);
                if (button == null) Engine.Log("no active button " + rest);
                else if (!button.GetComponent<Button>().Press()) Engine.Log(rest + " takes no click");
                // The same 0.4 s wait follows whether or not a button was found or pressed.
                Wait(0.4f);
                break;
            case "hold":
                // The syntax is "hold <name...> <seconds>": every word between the command and the
                // last word forms the button name.
                string held = string.Join(" ", w.Skip(1).Take(w.Length - 2));
                GameObject control = FindButton(held);
                if (control == null) { Engine.Log("no active button " + held); break; }
                // The bag handler is used if present, otherwise the cartridge one; these are the
                // handlers that BagScreen and BulletScreen put on their up and down buttons.
                Component handler = control.GetComponent<BagPointerHandler>() ?? (Component)control.GetComponent<BulletPurchasePointerHandler>();
                Engine.Send(handler, "OnPointerDown", control);
                Wait(F(w[w.Length - 1]));
                Engine.Send(handler, "OnPointerUp", control);
                Engine.Frame();
                break;
            case "drag":
                // The syntax is "drag <name...> <dx> <dy>", with the last two words as the delta.
                GameObject area = FindActive(string.Join(" ", w.Skip(1).Take(w.Length - 3)));
                if (area == null) { Engine.Log("nothing to drag"); break; }
                var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
                // The delta is set before OnBeginDrag and the position moves by it once before
                // OnDrag, so the whole drag is a single step; every handler on the object gets
                // each event in turn.
                var data = new PointerEventData(EventSystem.current) { position = start, delta = new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1])) };
                foreach (var h in area.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                data.position = start + data.delta;
                foreach (var h in area.GetComponents<IDragHandler>()) h.OnDrag(data);
                foreach (var h in area.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
                Engine.Frame();
                break;
            case "slider":
                // The syntax is "slider <name...> <value>", with the last word as the new value.
                GameObject slider = FindActive(string.Join(" ", w.Skip(1).Take(w.Length - 2)));
                if (slider == null) { Engine.Log("no active slider"); break; }
                slider.GetComponent<Slider>().value = F(w[w.Length - 1]);
                Engine.Frame();
                break;
            case "look":
                Engine.Look(F(w[1]), F(w[2]));
                Engine.Frame();
                break;
            case "key":
                // Key names match case-insensitively, so "l" and "L" both give KeyCode.L; an
                // unknown name throws.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Engine.Frame();
                break;
            case "wait":
                Wait(F(w[1]));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.All)
                    if (w.Length == 1 || w.Contains(p.Key)) Engine.Log(p.Key + " = " + p.Value);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Engine.Log("unknown command " + w[0]);
                break;
        }
        // The result reflects Engine.QuitRequested after the command has run, whichever command
        // caused the quit.
        return !Engine.QuitRequested;
    }

    static void Show()
    {
        // The screen part is empty when no ScreenManager instance exists.
        Engine.Log("scene: " + Engine.ActiveScene + ", screen: " + (ScreenManager.Instance ? ScreenManager.Instance.CurrentScreen : ""));
        foreach (string root in new[] { "Canvas", "MiniGames" })
        {
            GameObject r = GameObject.Find(root);
            if (r == null) continue;
            // Direct children are filtered by activeSelf, so a child switched on under an inactive
            // parent is still listed.
            var open = Enumerable.Range(0, r.transform.childCount).Select(r.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name);
            Engine.Log(root + ": " + string.Join(", ", open));
        }
        // Every Text on an active object is listed with its current string in quotes.
        var texts = Engine.AllObjects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null)
            .Select(g => g.name + " \"" + g.GetComponent<Text>().text + "\"");
        Engine.Log("texts: " + string.Join(", ", texts));
    }
}
