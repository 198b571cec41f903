/*
 * Prepares the main menu when its scene starts. It writes PlayerPrefs defaults that are missing,
 * applies the saved music volume, and schedules either the first-time reward panel or the
 * free-spin popup. That popup is delayed by the splash lifetime until ScreenManager.SplashShown is
 * set. It then checks one-shot PlayerPrefs flags in a fixed order and opens the panel for the
 * first one that is set through ScreenManager.SetActive, clearing that flag. It points the panel's
 * Escape.goBackPanel back at the menu. When no flag applies, it may open the rate-us or share
 * popup based on the Played count, and it finally starts the banner and interstitial loading.
 */
using UnityEngine;
using System.Text;

public class MainMenu : MonoBehaviour
{
  public GameObject soundButton;
  public GameObject coinreward;
  public GameObject energyreward;
  public GameObject bulletreward;

  public MiniGameManager minigame;

  void Start() {
    // Defaults are written only when the key is absent, so saved progress is kept; energy starts
    // at 7, the same cap MonitorEnergy displays.
    if (!PlayerPrefs.HasKey("Energy")) {
      PlayerPrefs.SetInt("Energy",7);
    }

    if (!PlayerPrefs.HasKey("SelectedBagIndex")) {
      PlayerPrefs.SetInt("SelectedBagIndex",-1);
    }

    ScreenManager.Instance.CurrentScreen = "MainMenuPanel";

    // Music and Sound are seeded together but keyed only on Music, and Save flushes both at once.
    if (!PlayerPrefs.HasKey("Music")) {
      PlayerPrefs.SetFloat("Music",1f);
      PlayerPrefs.SetFloat("Sound",1f);
      PlayerPrefs.Save();
    }

    float musicVol = PlayerPrefs.GetFloat("Music");
    GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume = musicVol;

    // A first launch (no Claimed key) gets the reward panel instead of the free spin; when the
    // splash has already finished, the spin opens at once, otherwise after lifeTime seconds so it
    // appears once the splash ends.
    if(PlayerPrefs.HasKey("Claimed") == false){
        Invoke("FirstTimeReward", ScreenManager.Instance.lifeTime);
    }

    else if (ScreenManager.SplashShown) {
      freespin();
    }

    else {
      Invoke("freespin", ScreenManager.Instance.lifeTime);
    }

    
    if (!PlayerPrefs.HasKey("StateIndex")) {
      PlayerPrefs.SetInt("StateIndex",1);
    }

    if (!PlayerPrefs.HasKey("LastStateUnlocked")) {
      PlayerPrefs.SetInt("LastStateUnlocked",1);
    }

    // Only the first set flag in this chain is handled; the others stay set and are handled on a
    // later Start, since each branch resets just its own flag to 0.
    if (PlayerPrefs.GetInt("JungleSeasonButton") == 1) {
      int map2Unlocked = PlayerPrefs.GetInt("Map2Unlocked");

      if (map2Unlocked == 0) {
        GameObject selectMode = ScreenManager.SetActive("Canvas","SelectModePanel");
        selectMode.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
        selectMode.GetComponent<ModeUnlocking>().Reset();
      }
      else {
        // SceneName is set to InfinityMode just before, so the ternary on the next line picks
        // SelectInfinityPanel.
        PlayerPrefs.SetString("SceneName","InfinityMode");

        GameObject infinityWave = ScreenManager.SetActive("Canvas",PlayerPrefs.GetString("SceneName") == "WaveMode" ? "SelectWavePanel" : "SelectInfinityPanel");
        infinityWave.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
        infinityWave.GetComponent<InfinityUnlocking>().Reload();
      }

      PlayerPrefs.SetInt("JungleSeasonButton",0);
    }
    else if (PlayerPrefs.GetInt("PlayRewardedGame") == 1) {
      // The current screen is read before SetActive replaces it, so backing out of the mini game
      // returns to the screen that was current at this point.
      string lastScreen = ScreenManager.Instance.CurrentScreen;

      GameObject adPanel = ScreenManager.SetActive("Canvas","MiniGame");
      adPanel.GetComponent<Escape>().goBackPanel = lastScreen;

      PlayerPrefs.SetInt("PlayRewardedGame",0);
    }
    else if (PlayerPrefs.GetInt("GunUpgradeWave2") == 1) {
      int weaponIndex = PlayerPrefs.GetInt("WeaponIndex");

      // Weapon index 0 leads to the weapon 1 panels, with the confirm panel while Weapon1Unlocked
      // is 0; any other index opens SelectWeapon2Panel.
      if (weaponIndex == 0) {
        int weapon1Unlocked = PlayerPrefs.GetInt("Weapon1Unlocked");

        GameObject weaponSelection = ScreenManager.SetActive("Canvas",weapon1Unlocked == 0 ? "SelectWeapon1ConfirmPanel" : "SelectWeapon1Panel");

        weaponSelection.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
      }
      else {
        GameObject weaponSelection = ScreenManager.SetActive("Canvas","SelectWeapon2Panel");

        weaponSelection.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
      }

      PlayerPrefs.SetInt("GunUpgradeWave2",0);
    }
    else if (PlayerPrefs.GetInt("LocationUnlockWave4") == 1) {
      GameObject selectMode = ScreenManager.SetActive("Canvas","SelectModePanel");

      selectMode.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
      selectMode.GetComponent<ModeUnlocking>().Reset();

      PlayerPrefs.SetInt("LocationUnlockWave4",0);
    }
    else if (PlayerPrefs.GetInt("WeaponUnlockWave4") == 1) {
      int weapon2Unlocked = PlayerPrefs.GetInt("Weapon2Unlocked");

      GameObject weaponSelection = ScreenManager.SetActive("Canvas",weapon2Unlocked == 0 ? "SelectWeapon2ConfirmPanel" : "SelectWeapon2Panel");

      weaponSelection.GetComponent<Escape>().goBackPanel = "MainMenuPanel";

      PlayerPrefs.SetInt("WeaponUnlockWave4",0);
    }

    else if (PlayerPrefs.GetInt("RateUs") == 0 && (PlayerPrefs.GetInt("Played") % 5) == 0) {
      

      // Rate-us needs RateUs 0 and Played a multiple of 5, for example 0, 5 or 10, so a missing
      // Played key also qualifies.
      if (ScreenManager.SplashShown) {
        openrateuspopup();
      }
      else {
        Invoke("openrateuspopup", ScreenManager.Instance.lifeTime);
      }
    }

    else if (PlayerPrefs.GetInt("Share") == 0 && (PlayerPrefs.GetInt("Played") % 11) == 0) {
      

      // Share is reached only when rate-us does not apply; with RateUs still 0, Played 55 opens
      // rate-us, while Played 11 or 22 opens share.
      if (ScreenManager.SplashShown) {
        opensharepopup();
      }
      else {
        Invoke("opensharepopup", ScreenManager.Instance.lifeTime);
      }
    }
    
    AdsIntegration.Instance.ShowBanner();
    AdsIntegration.Instance.LoadInterstitial();
  }

  /// <summary>
  /// Turns UI input back on, which Move.Activate switches off, before showing the mini game's
  /// first-spin popup.
  /// </summary>
  void freespin() {
    GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = true;

    minigame.showfirstspinpopup();
  }

  void FirstTimeReward(){
      // Claimed is checked again because this runs after the Invoke delay.
      if(PlayerPrefs.HasKey("Claimed") == false){
          GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().enabled = true;
          // RewardPanel is shown only when a VideoAds instance exists and its rewarded video is
          // loaded; otherwise RewardPanel 2 is shown. GetChild is used, so other canvas children
          // stay visible and CurrentScreen is unchanged.
          if(VideoAds.instance) {
            if(VideoAds.instance.rewardBasedVideo.IsLoaded()){
              ScreenManager.GetChild("Canvas", "RewardPanel").SetActive(true);
            } else {
              ScreenManager.GetChild("Canvas", "RewardPanel 2").SetActive(true);
            }
          } else {
            ScreenManager.GetChild("Canvas", "RewardPanel 2").SetActive(true);
          }
      }
  }

  void openrateuspopup() {
    GameObject ratePopup = ScreenManager.SetActive("Canvas", "RateUsPopup");
    ratePopup.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
  }

  void opensharepopup() {
    GameObject sharePopup = ScreenManager.SetActive("Canvas", "SharePopup");
    sharePopup.GetComponent<Escape>().goBackPanel = "MainMenuPanel";
    
    // Share is set to 1 so the popup is not offered again.
    PlayerPrefs.SetInt("Share",1);
  }
  
  void Update() {
    // The L key starts the slide on MainMenuPanel's third child (index 2), whose Move disables
    // input and later starts loading.
    if (Input.GetKeyDown(KeyCode.L)) {
      Transform slide = GameObject.Find("MainMenuPanel").transform.GetChild(2);
      slide.GetComponent<Move>().Activate();
    }
  }

  public void disableallrewards(){
    coinreward.SetActive(false);
    energyreward.SetActive(false);
    bulletreward.SetActive(false);
    }

}
