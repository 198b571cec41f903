// Stand-in for the game engine (not the engine itself): saved preferences, the application,
// scenes, input, the screen and the console, doing the plain work described in shared/design.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Preferences are kept in a tab-separated text file under persistentDataPath in this stub,
        /// whereas Unity stores them in a platform-specific place such as the registry or a plist.
        /// </summary>
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>Every key with its value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key, StringComparer.Ordinal);

        // One line a key: type, key and value, separated by tabs.
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" +
                (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString().Replace("\n", "\\n"))));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] part = line.Split('\t');
                if (part.Length != 3) continue;
                if (part[0] == "i") values[part[1]] = int.Parse(part[2], CultureInfo.InvariantCulture);
                else if (part[0] == "f") values[part[1]] = float.Parse(part[2], CultureInfo.InvariantCulture);
                else values[part[1]] = part[2].Replace("\\n", "\n");
            }
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static string dataPath { get; internal set; } = Directory.GetCurrentDirectory();
        public static string persistentDataPath { get; internal set; } = Directory.GetCurrentDirectory();
        /// <summary>
        /// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the player
        /// really runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Only logs the address here; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);

        public static void Quit()
        {
            foreach (GameObject go in Engine.AllObjects().ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Engine.Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string levelName) => new AsyncOperation(levelName);

        // No renderer here: the capture is a blank 1x1 placeholder image.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            string path = Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
            Engine.Log("Screenshot " + path);
        }
    }

    public class AsyncOperation
    {
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        readonly string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
            pending.Add(this);
        }

        internal static void Check()
        {
            foreach (AsyncOperation op in pending.ToList())
                if (op.allowSceneActivation)
                {
                    pending.Remove(op);
                    op.isDone = true;
                    Engine.pendingScene = op.scene;
                }
        }

        internal static void Clear() => pending.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void LogError(object message) => Engine.Log("ERROR " + message);
    }

    public enum KeyCode { A, C, F, I, L, O, P, T, Y, Space, Delete, Insert, F1, F2, F12 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? Engine.lookX : axisName == "Mouse Y" ? Engine.lookY : 0f;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which gives the current window or
        /// display size in pixels.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { name = Engine.ActiveScene, buildIndex = Array.IndexOf(Engine.Scenes, Engine.ActiveScene) };

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.Scenes[sceneBuildIndex];
    }
}
