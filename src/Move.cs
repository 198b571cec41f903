/*
 * Slides this object toward lastPosition and, once it arrives, waits, hides it, resets it to
 * startPosition and moves on to the next screen. Activate starts the slide and disables UI input,
 * and Loading turns input back on. In the MainMenu scene, Loading shows a loaded interstitial or
 * opens the loading panel. In any other scene, it refreshes the player's current gun from the
 * saved bag values and resumes gameplay.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Move : MonoBehaviour {
  public GameObject startPosition;
  public GameObject lastPosition;

  public float speed = 3f;

  bool update = true;

  void Update() {
    if (gameObject.activeSelf && update == true) {
      float distance = Vector2.Distance(transform.position,lastPosition.transform.position);

      // Arrival means being within 0.5 units. MoveTowards steps deltaTime × speed without
      // overshooting, so speed 3 at 60 fps moves about 0.05 units per frame.
      if (distance < 0.5f) {
        update = false;
        Invoke("Deactivate",2f);
      }
      else {
        transform.position = Vector3.MoveTowards(transform.position,lastPosition.transform.position,Time.deltaTime * speed);
      }
    }
  }

  void Deactivate() {
    gameObject.SetActive(false);
    // The position is reset after hiding so the next Activate starts from startPosition.
    transform.position = startPosition.transform.position;
    Invoke("Loading",0.5f);
  }

  public void Activate() {
    update = true;
    gameObject.SetActive(true);
    GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = false;
  }

  public void Loading() {
    GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = true;

    if (SceneManager.GetActiveScene().name == "MainMenu") {
      print("Screen: " + PlayerPrefs.GetString("SceneName"));

      if (AdsIntegration.Instance.IsInterstitialLoaded()) {
        AdsIntegration.Instance.ShowInterstitial();
        // SceneName WaveMode stores WaveLoading in AdScreen; any other SceneName stores
        // InfinityLoading.
        if (PlayerPrefs.GetString("SceneName") == "WaveMode" ) {
          PlayerPrefs.SetString("AdScreen","WaveLoading");
        }
        else {
          PlayerPrefs.SetString("AdScreen","InfinityLoading");
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Hunt_ad","ad_shown",1);
      }
      else {
        ProcessInterstitial();
      }
    }
    else {
      ScreenManager.SetActive("Canvas","HudPanel");
      ScreenManager.Instance.CurrentScreen = "GamePlay";

      // The current gun takes its bag and capacity from PlayerPrefs, is reloaded only when out of
      // ammo, and is marked not empty before GamePlay sets the Started flags and a time scale of
      // 1.
      GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.bagCapacity = PlayerPrefs.GetInt("BagCapacity");
      GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.bag = PlayerPrefs.GetInt("Bag");

      if (GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.ammo <= 0) {
        GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.Reload();
      }
      
      GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.IsBagEmpty = false;
      ScreenManager.GamePlay();
    }
  }

  public void ProcessInterstitial() {
    GameObject loadingPanel = ScreenManager.SetActive("Canvas","LoadingPanel");
    // Passes the saved SceneName to the LoadingPanel's Loading component before Release is called.
    loadingPanel.GetComponent<Loading>().sceneName = PlayerPrefs.GetString("SceneName");
    loadingPanel.GetComponent<Loading>().Release();
  }
}
