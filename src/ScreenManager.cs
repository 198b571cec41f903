/*
 * Acts as a persistent singleton that switches the visible panel under a named canvas by hiding
 * every child and activating one, then records that child's name as the current screen. Start can
 * show a splash for lifeTime seconds, then load the trigger scene or panel and set the static
 * SplashShown flag that MainMenu reads. The static Menu, GamePlay and GameOver methods keep the
 * Started and Finished flags and the Started pref in step, and pause or resume the time scale. It
 * also builds platform-specific save paths.
 */
using System.IO;
using UnityEngine;

public class ScreenManager : MonoBehaviour {
  #region Singleton

  public static ScreenManager Instance = null;

  #endregion

  string currentScreen;

  public string CurrentScreen {
    get {
        return currentScreen;
    }
    set {
        currentScreen = value;
    }
  }

  public string canvas;
  public string splash;
  public string trigger;

  public bool triggerIsScene;
  public bool isSplash = true;

  public float lifeTime = 4f;

  public static bool SplashShown = false;

  public static bool Started = false;
  public static bool Finished = false;

  void Awake() {
    // A later instance, for example one in a reloaded scene, destroys itself, so the first one
    // kept by DontDestroyOnLoad stays as Instance.
    if (Instance) {
      Destroy(gameObject);
    }
    else {
      DontDestroyOnLoad(gameObject);

      Instance = this;
      Screen.sleepTimeout = SleepTimeout.NeverSleep;
      Screen.fullScreen = true;
    }
  }

  void Start() {
    if (isSplash && !SplashShown) {
      SetActive(canvas,splash);
      Invoke("LifeTime",lifeTime);
    }
  }

  void LifeTime() {
    // An empty or null trigger does nothing, but SplashShown is still set, so the splash runs once
    // per app session.
    if (triggerIsScene && (trigger != null) && (trigger != string.Empty) && (trigger.Length > 0)) {
      UnityEngine.SceneManagement.SceneManager.LoadScene(trigger);
    }
    else if (!triggerIsScene && (trigger != null) && (trigger != string.Empty) && (trigger.Length > 0)) {
      SetActive(canvas,trigger);
    }

    SplashShown = true;
  }

  /// <summary>
  /// The parent is looked up by name with GameObject.Find, which only returns active objects, so
  /// the parent must be active.
  /// </summary>
  static void HideAllChildren(string parentName) {
    int numChild = GameObject.Find(parentName).transform.childCount;

    for (int index = 0; index < numChild; index++) {
      Transform child = GameObject.Find(parentName).transform.GetChild(index);
      child.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Searches only direct children for an exact name match and returns the first one found; when
  /// none matches, it logs an error and returns null.
  /// </summary>
  public static GameObject GetChild(string parentName ,string childName) {
    print(parentName);
    print(childName);
    int numChild = GameObject.Find(parentName).transform.childCount;

    for (int index = 0; index < numChild; index++) {
      Transform child = GameObject.Find(parentName).transform.GetChild(index);

      if (childName == child.name) {
        return child.gameObject;
      }
    }
    
    Debug.LogError("Invalid name for parent or for : " + childName + ".");

    return null;
  }

  public static GameObject SetActive(string parent,string child) {
    // Hiding every child first leaves only the requested child active, and its name becomes the
    // current screen.
    HideAllChildren(parent);

    GameObject childGO = GetChild(parent,child);
    childGO.SetActive(true);

    Instance.currentScreen = child;

    return childGO;
  }

  public static string GetSavePath(string filename) {
    if (Application.platform == RuntimePlatform.IPhonePlayer) {
      // On iOS, drops the last five characters and the last path segment of dataPath, then appends
      // Documents and the file name.
      string path = Application.dataPath.Substring(0,Application.dataPath.Length - 5);
      path = path.Substring(0,path.LastIndexOf('/'));

      return Path.Combine(Path.Combine(path,"Documents"),filename);
    }
    else if (Application.platform == RuntimePlatform.Android) {
      string path = Application.persistentDataPath;
      // Android uses the parent folder of persistentDataPath, and other platforms use the parent
      // of dataPath; for example, "/game/App_Data" becomes "/game/save.dat".
      path = path.Substring(0,path.LastIndexOf('/'));

      return Path.Combine(path,filename);
    }
    else {
      string path = Application.dataPath;
      path = path.Substring(0,path.LastIndexOf('/'));

      return Path.Combine(path,filename);
    }
  }

  /// <summary>
  /// Menu clears both flags but leaves timeScale unchanged, unlike GamePlay and GameOver.
  /// </summary>
  public static void Menu() {
    Started = false;
    Finished = false;

    PlayerPrefs.SetInt("Started",0);
    PlayerPrefs.Save();
  }

  public static void GamePlay() {
    Started = true;
    Finished = false;

    PlayerPrefs.SetInt("Started",1);
    PlayerPrefs.Save();

    ScreenManager.TimeRelease();
  }

  public static void GameOver() {
    PlayerPrefs.SetInt("Started",0);
    PlayerPrefs.Save();

    Started = false;
    Finished = true;

    ScreenManager.TimePause();
  }

  public static void TimePause() {
    // A time scale of 0 freezes deltaTime-driven motion such as Move and Rotator.
    Time.timeScale = 0;
  }

  public static void TimeRelease() {
    Time.timeScale = 1;
  }

  public static void UpdateVolume(float volume) {
    
  }
}
