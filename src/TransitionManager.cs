/*
 * Runs the response to every UI button press that is wired to Click, choosing what to do from the
 * string id on the pressed object's ButtonTransition component. Click starts the Transit
 * coroutine. Transit checks the component, plays the optional pressed sprite and click sound, and
 * waits through transitionDelay and then triggerDelay. It then tests id against a long run of
 * separate if blocks, and only the block whose literal matches does anything. Those blocks share
 * state through PlayerPrefs: coins under TOTAL_COIN_KEY, Energy, Bag, BulletStock, WaveIndex,
 * StateIndex, SceneName, Sound and Music. They switch panels through ScreenManager and set
 * Escape.goBackPanel so the back action returns to the right panel. The helper methods clear
 * infinity-mode objects, keep the sound sliders in step with PlayerPrefs, and show limited-time
 * badges according to PlayerPrefs flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Firebase.Analytics;

/// <summary>
/// The click sound comes from an AudioSource that must sit on the same GameObject as this
/// component, because every sound branch calls GetComponent&lt;AudioSource&gt;() on this object.
/// </summary>
public class TransitionManager : MonoBehaviour {

	public Text rewardMessageText;

	/// <summary>
	/// Meant as a Button OnClick target that is passed the pressed object. Each call starts its own
	/// coroutine, so presses on different controls can be in flight at once, each following its own
	/// delays.
	/// </summary>
	public void Click(GameObject control) {
		StartCoroutine (Transit (control));
	}

	/// <summary>
	/// The control must carry a ButtonTransition. If it has none, or if useAudio is set with no
	/// clickAudio assigned, the coroutine logs an error and stops before any id logic runs. A yield
	/// break inside any later id block also ends the whole press, so blocks further down are
	/// skipped.
	/// </summary>
	private IEnumerator Transit(GameObject control) {

		// GetComponent returns a Unity null when the component is absent, and the bool test on the
		// next line catches it.
		ButtonTransition transit = control.GetComponent<ButtonTransition> ();
		if (!transit) 
		{
			Debug.LogError (control.name + " GameObject has no ButtonTransition Component attached!");
			yield break;
		}

		// This check runs before any sprite or sound is touched, so a misconfigured audio button
		// shows no pressed state at all.
		if (transit.useAudio && !transit.clickAudio)
		{
			Debug.LogError (control.name + " GameObject has no clickAudio variable assigned!");
			yield break;
		}

		// transit is known to be non-null here because of the first guard, so only useTransition
		// picks the branch.
		if (transit && transit.useTransition) {
			
			// The button stays non-interactable for the whole transition, so a second tap cannot
			// start another coroutine for the same control until both waits are over.
			control.GetComponent<Button>().interactable = false; 

			// ButtonPressed is static, so one flag is shared by every TransitionManager. It is
			// true from the pressed sprite until both waits are over.
			ButtonPressed = true;
			// A locked control uses the lockedPressed/lockedUnpressed sprite pair and the
			// lockedClickedAudio clip in place of the normal ones.
			control.GetComponent<Image>().sprite = transit.locked ? transit.lockedPressed : transit.pressed;

			if(transit.useAudio) {						
				// The volume comes from the Sound preference. PlayerPrefs.GetFloat returns 0 for a
				// missing key, so before Sound is ever written the click plays silently.
				GetComponent<AudioSource>().clip = transit.locked? transit.lockedClickedAudio : transit.clickAudio;
				GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("Sound");
				GetComponent<AudioSource>().Play ();
			}
			

			// Example: with transitionDelay 0.1 and triggerDelay 0.2, the sprite returns to
			// unpressed after 0.1 s. The button becomes interactable again, and the id logic below
			// runs, at about 0.3 s.
			yield return new WaitForSeconds (transit.transitionDelay);
			
			control.GetComponent<Image>().sprite = transit.locked ? transit.lockedUnpressed : transit.unpressed;

			yield return new WaitForSeconds (transit.triggerDelay);
			control.GetComponent<Button>().interactable = true;
			ButtonPressed = false;
			
		} else {

			// Without a transition there is no sprite change or wait, so only the sound plays, and
			// the id logic runs in the same frame as the click.
			if(transit.useAudio) {						
				GetComponent<AudioSource>().clip = transit.locked? transit.lockedClickedAudio : transit.clickAudio;
				GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("Sound");
				GetComponent<AudioSource>().Play ();
			}
		}
		// Each id below is compared with a separate if, not else-if. A matching block runs and the
		// rest are only tested, unless the block ends the coroutine with yield break.
		var id = transit.id;
		// GetComponentInParent also checks the control itself before walking up its parents, so
		// the Escape can sit on the button or on any panel above it.
		if (id == "BackButton") control.GetComponentInParent<Escape>().GoBack();

        // Starting reward: BulletStock is seeded with 93 only when the key has never been written,
        // so a second claim does not reset a stock that was already spent. Bag is set to 7 every
        // time. Claimed is then marked and everything is saved before the menu returns and
        // MiniGameManager shows its first-spin popup.
        if (id == "ClaimsButton")
        {
            if (!PlayerPrefs.HasKey("BulletStock"))
            {
                PlayerPrefs.SetInt("BulletStock", 93);
            }
            PlayerPrefs.SetInt("Bag", 7);
            // Save comes after Bag, BulletStock and Claimed are written, so all three reach disk
            // together.
            ScreenManager.SetActive("Canvas", "MainMenuPanel"); PlayerPrefs.SetInt("Claimed", 1); PlayerPrefs.Save();
            GameObject.Find("MiniGames").GetComponent<MiniGameManager>().showfirstspinpopup();
        } 
        
        // Same claim as ClaimsButton, plus a video ad and a firsttime flag. firsttime is written
        // after the Save call, so it reaches disk only on a later Save or when Unity writes
        // PlayerPrefs at a normal quit.
        if (id == "Claimswatch") {
            if (!PlayerPrefs.HasKey("BulletStock"))
            {
                PlayerPrefs.SetInt("BulletStock", 93);
            }
            PlayerPrefs.SetInt("Bag", 7);
            ScreenManager.SetActive("Canvas", "MainMenuPanel"); PlayerPrefs.SetInt("Claimed", 1); PlayerPrefs.Save();
            PlayerPrefs.SetInt("firsttime",1);
            VideoAds.instance.showad();
            GameObject.Find("MiniGames").GetComponent<MiniGameManager>().showfirstspinpopup();
        }if (id == "Claimsthanks") {
            if (!PlayerPrefs.HasKey("BulletStock"))
            {
                PlayerPrefs.SetInt("BulletStock", 93);
            }
            PlayerPrefs.SetInt("Bag", 7);
            ScreenManager.SetActive("Canvas", "MainMenuPanel"); PlayerPrefs.SetInt("Claimed", 1); PlayerPrefs.Save();
            GameObject.Find("MiniGames").GetComponent<MiniGameManager>().showfirstspinpopup();
        }         
        // The current screen name is read before switching, so Escape on MiniGame leads back to
        // whatever panel the player came from.
        if (id == "MiniGameButton") {
            var currentPanel = ScreenManager.Instance.CurrentScreen;
            GameObject screen = ScreenManager.SetActive("Canvas", "MiniGame");
            screen.GetComponent<Escape>().goBackPanel = currentPanel;
        }

		// The back target here is fixed to MainMenuPanel rather than the current screen.
		// ModeUnlocking.Reset runs on the newly shown panel after the switch.
		if (id == "StartButton") {
            GameObject screen = ScreenManager.SetActive("Canvas", "SelectModePanel");
            screen.GetComponent<Escape> ().goBackPanel = "MainMenuPanel";
            screen.GetComponent<ModeUnlocking>().Reset();
        }

        // The analytics event is logged before the ad request, so it is counted whether or not an
        // ad actually plays.
        if (id == "VideoAd")
        {
            FirebaseAnalytics.LogEvent("Video_ad", "video", 1);
            VideoAds.instance.showad();

        }
        // index is set to 0 before showad, so the ad code sees this value when it runs.
        if (id == "FreeCoinVideo")
        {
            FirebaseAnalytics.LogEvent("Video_ad", "video", 1);
            VideoAds.instance.index = 0;
            VideoAds.instance.showad();

        }
        // GameObject.Find only returns active objects, so MainMenuPanel must be active when this
        // button is pressed, or the GetComponent call fails.
        if (id == "Claimvideo") 
        {
            GameObject.Find("MainMenuPanel").GetComponent<MainMenu>().disableallrewards();

        }

        // The back target is fixed to MainMenuPanel, so backing out of ExitPanel always lands on
        // the main menu whatever was open before.
        if (id == "ExitButton") {
            GameObject screen = ScreenManager.SetActive ("Canvas", "ExitPanel");
            screen.GetComponent<Escape> ().goBackPanel = "MainMenuPanel";
		}

		// Declining exit returns to the main menu, and the menu's own back target becomes
		// ExitPanel.
		if (id == "NoButton") {
            GameObject screen = ScreenManager.SetActive ("Canvas", "MainMenuPanel");
            screen.GetComponent<Escape> ().goBackPanel = "ExitPanel";
		}

		// Application.Quit has no effect in the editor, only in a built player.
		if (id == "YesButton") {
			Application.Quit();
		}

		// The return panel is the name of whatever active Escape FindObjectOfType returns first.
		// With several active Escape objects, which one comes back is not defined. The block then
		// mirrors the stored Sound and Music values onto SoundPanel's on/off buttons and sliders.
		if (id == "SettingButton") {
            Escape esc = FindObjectOfType<Escape>();
            string currentPanel = esc.name;
            print ("Goback " + currentPanel);
            GameObject screen = ScreenManager.SetActive ("Canvas", "SoundPanel");
            screen.GetComponent<Escape>().goBackPanel = currentPanel;

            // Any value above 0 counts as on. A slider left at 0.3 shows the On button and a
            // visible slider, and only exactly 0 shows Off.
            if (PlayerPrefs.GetFloat("Sound") > 0f)
            {
                GameObject.Find("Canvas/SoundPanel/SoundOnButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/SoundOffButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/SoundSlider").SetActive(true);
            }
            else
            {
                GameObject.Find("Canvas/SoundPanel/SoundOnButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/SoundOffButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/SoundSlider").SetActive(false);
            }
            if (PlayerPrefs.GetFloat("Music") > 0f)
            {
                GameObject.Find("Canvas/SoundPanel/MusicOnButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/MusicOffButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/MusicSlider").SetActive(true);
            }
            else
            {
                GameObject.Find("Canvas/SoundPanel/MusicOnButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/MusicOffButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/MusicSlider").SetActive(false);
            }

            // The sliders are set after their visibility, so an enabled slider opens at the stored
            // volume, for example 0.6 for Sound 0.6.
            GameObject.Find("Canvas/SoundPanel/SoundSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound");
            GameObject.Find("Canvas/SoundPanel/MusicSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music");
        }

		// The share popup always returns to MainMenuPanel, not to the panel that opened it.
		if (id == "ShareButton") {
			GameObject screen = ScreenManager.SetActive ("Canvas", "SharePopup");
			screen.GetComponent<Escape> ().goBackPanel = "MainMenuPanel";
		}

		// Toggle for sound effects: any positive value becomes 0, and 0 becomes 1. Turning sound
		// back on sets full volume, not the slider's earlier value.
		if (id == "Sound") {
			if (PlayerPrefs.GetFloat("Sound") > 0f)
			{
				GameObject.Find("Canvas/SoundPanel/SoundOnButton").SetActive(false);
				GameObject.Find("Canvas/SoundPanel/SoundOffButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/SoundSlider").SetActive(false);
                PlayerPrefs.SetFloat("Sound", 0f);
			}
			else
			{
				GameObject.Find("Canvas/SoundPanel/SoundOnButton").SetActive(true);
				GameObject.Find("Canvas/SoundPanel/SoundOffButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/SoundSlider").SetActive(true);
                PlayerPrefs.SetFloat("Sound", 1f);

                // When this branch is taken, Sound was 0 while the press sound played at the top,
                // so the click was silent. It is replayed here at the new volume of 1 as feedback.
                if (transit.useAudio)
                {
                    GetComponent<AudioSource>().clip = transit.locked ? transit.lockedClickedAudio : transit.clickAudio;
                    GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound");
                    GetComponent<AudioSource>().Play();
                }
			}

            // The slider is updated after the toggle, so it shows 0 or 1 to match the new state.
            GameObject.Find("Canvas/SoundPanel/SoundSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound");
        }

		// Same toggle for music, except that the BackgroundMusic AudioSource volume is also set
		// directly, so the change is heard at once rather than on the next read of the preference.
		if (id == "Music") {
			if (PlayerPrefs.GetFloat("Music") > 0f)
			{
				GameObject.Find("Canvas/SoundPanel/MusicOnButton").SetActive(false);
				GameObject.Find("Canvas/SoundPanel/MusicOffButton").SetActive(true);
                GameObject.Find("Canvas/SoundPanel/MusicSlider").SetActive(false);
                PlayerPrefs.SetFloat("Music", 0f);
                     
                GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume = 0;
            }
			else
			{
				GameObject.Find("Canvas/SoundPanel/MusicOnButton").SetActive(true);
				GameObject.Find("Canvas/SoundPanel/MusicOffButton").SetActive(false);
                GameObject.Find("Canvas/SoundPanel/MusicSlider").SetActive(true);
                PlayerPrefs.SetFloat("Music", 1f);
                              
                GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume = 1;

            }

            GameObject.Find("Canvas/SoundPanel/MusicSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music");
        }

		// The shop event is logged before the switch. The shop returns to the screen that opened
		// it.
		if (id == "StoreButton") {
            FirebaseAnalytics.LogEvent("Shop", "shop", 1);
            var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "InAppPurchasePanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// The three panels below (coins, energy, in-app purchases) each capture the current screen
		// first, so Escape returns the player to where they opened it from.
		if (id == "CoinsPlusButton") {
            var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "CoinsPanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		if (id == "EnergyPlusButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "EnergyPanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// Free coins always return to CoinsPanel, the panel this button is expected to live on.
		if (id == "EarnFreeCoinsButton") {
			GameObject screen = ScreenManager.SetActive ("Canvas", "EarnFreeCoinsPanel");
			screen.GetComponent<Escape> ().goBackPanel = "CoinsPanel";
		}

		if (id == "InAppPurchasesButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "InAppPurchasePanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// Opens the store page. The 15-coin reward depends only on whether an interstitial is
		// loaded, not on anything the player does on the page. Example: 100 coins become 115. The
		// new total is not saved here.
		if (id == "RateButton") {
			Application.OpenURL ("market://details?id=com.telrarix.duck.hunting");
			if (AdsIntegration.Instance.IsInterstitialLoaded())
			{
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + 15);
			}

		}

		// Same reward rule as RateButton: plus 15 coins when an interstitial is loaded.
		if (id == "MoreButton") {
			Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
			if (AdsIntegration.Instance.IsInterstitialLoaded())
			{
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + 15);
			}
		}

		// The three social and score calls below go through singletons that must exist in the
		// scene.
		if (id == "FacebookButton") {
			FacebookIntegration.Instance.OpenFacebook ();
		}

		if (id == "TwitterButton") {
			TwitterIntegration.Instance.OpenTwitter ();
		}

		if (id == "LeaderboardButton") {
			Leaderboard.instance.openLeaderboard ();
		}

        // For the coin packs, the control's id is passed to InAppPurchase.Purchase as the product
        // id, so a pack button's id must match the purchase id exactly. Only the analytics event
        // name differs between packs.
        if (id == "3000_coins")
            {
                FirebaseAnalytics.LogEvent("IAP3k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }
            if (id == "7500_coins")
            {
                FirebaseAnalytics.LogEvent("IAP7k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }
            if (id == "15000_coins")
            {
                FirebaseAnalytics.LogEvent("IAP15k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }
            if (id == "28000_coins")
            {
                FirebaseAnalytics.LogEvent("IAP28k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }
            if (id == "35000_coins")
            {
                FirebaseAnalytics.LogEvent("IAP35k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }
            if (id == "75000_coins")
            {
                FirebaseAnalytics.LogEvent("IAP75k", "IAP", 1);
                InAppPurchase.Purchase(id);
            }


		// Energy.Reload runs on the confirm panel before its back target is set, so the panel is
		// refreshed when it appears.
		if (id == "EnergyBuyButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "EnergyConfirmPanel");
			screen.GetComponent<Energy> ().Reload ();
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// Up and down both act on the Energy component of dependencies[0], so the buttons and the
		// confirm panel must share that same object.
		if (id == "EnergyUpButton") {
			Energy energyToPurchase = transit.dependencies [0].GetComponent<Energy> (); 	
			energyToPurchase.Add ();
		}

		if (id == "EnergyDownButton") {
			Energy energyToPurchase = transit.dependencies [0].GetComponent<Energy> (); 
			energyToPurchase.Subtract ();
		}

		if (id == "EnergyConfirmButton") {
			// EnergyConfirmButton expects dependencies[0] to carry Energy and Escape.
			Energy energyToPurchase = transit.dependencies[0].GetComponent<Energy>();

			// If the chosen amount equals the current Energy, there is nothing to buy and the
			// coroutine ends with no popup.
			if (energyToPurchase.GetEnergiesPurchased() == PlayerPrefs.GetInt ("Energy"))
				yield break;

			// Energy is overwritten with GetEnergiesPurchased, not added to, so that value is the
			// new total. Example: Energy 2, a chosen total of 5 costing 300, and 1000 coins give
			// Energy 5 and 700 coins, saved at once.
			int currentCoins = PlayerPrefs.GetInt ("TOTAL_COIN_KEY");
			if (currentCoins >= energyToPurchase.GetCoins()) 
			{
				PlayerPrefs.SetInt ("Energy", energyToPurchase.GetEnergiesPurchased());
				PlayerPrefs.SetInt ("TOTAL_COIN_KEY", currentCoins - energyToPurchase.GetCoins());
				PlayerPrefs.Save ();
				energyToPurchase.Reset ();

                // When the confirm panel's own back target is EnergyPanel, GoBack runs on
                // dependencies[3] instead of dependencies[0]. Such a button therefore needs at
                // least four dependencies, with an Escape on the fourth.
                if (transit.dependencies[0].GetComponent<Escape>().goBackPanel == "EnergyPanel")
                {
                    transit.dependencies[3].GetComponent<Escape>().GoBack();
                }
                else
                {
                    transit.dependencies[0].GetComponent<Escape>().GoBack();
                }
			} else
			{
				// GetChild plus SetActive shows the popup on top of the current panel instead of
				// switching screens, so the purchase panel stays underneath.
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}			
		}

		// The lake map costs 1500 coins the first time. Once Map1Unlocked is 1, the button goes to
		// weapon selection for the stored WeaponIndex. SceneName is set to WaveMode at the end of
		// every path, including the not-enough-coins path.
		if (id == "LakeButton") {
			
			int lakeUnlocked = PlayerPrefs.GetInt("Map1Unlocked");
            // Weapon1Unlocked is written as 1 before the map check, so the weapon panel
            // choice below always resolves to SelectWeapon1Panel.
            PlayerPrefs.SetInt("Weapon1Unlocked", 1);

            // WeaponIndex 0 opens weapon 1. Any other value opens the weapon 2 panel, each with
            // the badges for its own limited-time upgrades.
            if (lakeUnlocked == 1) {
				
				int weaponIndex = PlayerPrefs.GetInt("WeaponIndex");
				if (weaponIndex == 0) {
					GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Weapon1Unlocked") == 0) ? "SelectWeapon1ConfirmPanel" : "SelectWeapon1Panel");
                    screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                    showgun1limitedupdates();
                } else {
					GameObject screen = ScreenManager.SetActive ("Canvas", "SelectWeapon2Panel");
                    screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                    showgun2limitedupdates();
                }
            } else {
				// Example: 2000 coins become 500, the map is marked unlocked and saved, and the
				// unlocked popup appears. The player has to press again to reach weapon selection.
				int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
				if (currentCoins >= 1500) 
				{					
					PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 1500);
					PlayerPrefs.SetInt("Map1Unlocked", 1);
					PlayerPrefs.Save ();
					ScreenManager.GetChild ("Canvas", "LakeUnlockedPopup").SetActive (true);
				} else {
					GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
					screen.SetActive (true);
					screen.GetComponent<Escape> ().goBackPanel = "SelectModePanel";
				}

			}
			// SceneName is read later by BagNextButton and by the private Loading helper to choose
			// the wave or infinity path.
			PlayerPrefs.SetString ("SceneName", "WaveMode");
		}

		// Jungle map: unlocked players go to weapon selection as with the lake. A locked jungle
		// can be bought for 2500 coins only once LastLevelUnlocked is above 3, that is 4 or more.
		// Below that, JungleLockedPopup is shown.
		if (id == "JungleButton") {
			
			int jungleUnlocked = PlayerPrefs.GetInt("Map2Unlocked");
			if (jungleUnlocked == 1) {

				int weaponIndex = PlayerPrefs.GetInt("WeaponIndex");
				if (weaponIndex == 0) {
					GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Weapon1Unlocked") == 0) ? "SelectWeapon1ConfirmPanel" : "SelectWeapon1Panel");
                    screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                    showgun1limitedupdates();
                } else {
					GameObject screen = ScreenManager.SetActive ("Canvas", "SelectWeapon2Panel");
                    screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                    showgun2limitedupdates();

                }
			} else {
				int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");
				if (lastLevelUnlocked > 3) {
					int currentCoins = PlayerPrefs.GetInt ("TOTAL_COIN_KEY");
					if (currentCoins >= 2500) {
						PlayerPrefs.SetInt ("TOTAL_COIN_KEY", currentCoins - 2500);
						PlayerPrefs.SetInt ("Map2Unlocked", 1);
						PlayerPrefs.Save ();
						ScreenManager.GetChild ("Canvas", "JungleUnlockedPopup").SetActive (true);
					} else {
						GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
						screen.SetActive (true);
						screen.GetComponent<Escape> ().goBackPanel = "SelectModePanel";
					}
				} else {
					ScreenManager.GetChild ("Canvas", "JungleLockedPopup").SetActive (true);
				}
			}
			// InfinityMode is stored even when the map is still locked, as with the lake.
			PlayerPrefs.SetString ("SceneName", "InfinityMode");
		}

		// Weapon 1 costs 1500 coins. There is no Save call here, so the new coin total and unlock
		// are written by a later Save or by Unity at quit.
		if (id == "Weapon1ConfirmButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 1500) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 1500);
				PlayerPrefs.SetInt("Weapon1Unlocked", 1);
				GameObject screen = ScreenManager.SetActive ("Canvas", "SelectWeapon1Panel");
                screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                showgun1limitedupdates();
            } else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		// Weapon 2 becomes reachable only after LastLevelUnlocked is above 3. Before that, the
		// locked panel is shown. After that, the confirm panel is shown if it is not yet bought,
		// and the select panel if it is.
		if (id == "Weapon1NextWeaponButton") {
			
			int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");
			if (lastLevelUnlocked > 3) {
				GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Weapon2Unlocked") == 0) ? "SelectWeapon2ConfirmPanel" : "SelectWeapon2Panel");
                screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                showgun2limitedupdates();
            } else {
				GameObject screen = ScreenManager.SetActive ("Canvas", "SelectWeapon2LockedPanel");
                screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
            }
		}

		if (id == "Weapon1NextButton") {

			PlayerPrefs.SetInt("WeaponIndex", 0);
			// Bag1 is written as 1 just before it is read, so the next line opens BagConfirmPanel.
			PlayerPrefs.SetInt ("Bag1", 1);
			GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Bag1") == 0) ? "BagPurchasePanel" : "BagConfirmPanel");
			screen.GetComponent<Escape> ().goBackPanel = "SelectWeapon1Panel";
            showbaglimitedupdates();
        }

		// When LastLevelUnlocked is below 2, the upgrade is refused with GunUpgradePopup, which
		// returns to the current screen. Otherwise 500 coins are taken before UpgradeWeapon runs
		// on the pressed control's Upgrade component. Example: 650 coins leave 150.
		if (id == "Weapon1GripUpgradeButton") {
            print("pressed");
			int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");
			if (lastLevelUnlocked < 2) {
				var currentPanel = ScreenManager.Instance.CurrentScreen;
				GameObject gunUpgradePopup = ScreenManager.GetChild ("Canvas", "GunUpgradePopup");
				gunUpgradePopup.SetActive (true);
				gunUpgradePopup.GetComponent<Escape> ().goBackPanel = currentPanel;
			} else {
				int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
				if (currentCoins >= 500) {
					PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
					Upgrade upgrade = control.GetComponent<Upgrade> ();
					upgrade.UpgradeWeapon ();
				} else {
					GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
					screen.SetActive (true);
				}
			}
		}

		// Same rule as the grip upgrade: blocked below level 2, otherwise 500 coins and
		// UpgradeWeapon on this control's Upgrade.
		if (id == "Weapon1RangeUpgradeButton") {
			int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");
			if (lastLevelUnlocked < 2) {
				var currentPanel = ScreenManager.Instance.CurrentScreen;
				GameObject gunUpgradePopup = ScreenManager.GetChild ("Canvas", "GunUpgradePopup");
				gunUpgradePopup.SetActive (true);
				gunUpgradePopup.GetComponent<Escape> ().goBackPanel = currentPanel;
			} else {
				int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
				if (currentCoins >= 500) {
					PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
					Upgrade upgrade = control.GetComponent<Upgrade> ();
					upgrade.UpgradeWeapon ();
				} else {
					GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
					screen.SetActive (true);
				}
			}
		}

		// Weapon 2 costs 2200 coins, and like weapon 1 it is not saved explicitly.
		if (id == "Weapon2ConfirmButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 2200) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 2200);
				PlayerPrefs.SetInt("Weapon2Unlocked", 1);
				GameObject screen = ScreenManager.SetActive ("Canvas", "SelectWeapon2Panel");
                screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
                showgun2limitedupdates();
            } else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		// Going back from weapon 2 leads to the weapon 1 confirm panel if weapon 1 is not yet
		// unlocked, and to its select panel if it is.
		if (id == "Weapon2PreviousWeaponButton") {
			GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Weapon1Unlocked") == 0) ? "SelectWeapon1ConfirmPanel" : "SelectWeapon1Panel");
            screen.GetComponent<Escape>().goBackPanel = "SelectModePanel";
        }

		// Unlike Weapon1NextButton, Bag1 is not forced to 1 here, so a player without Bag1 reaches
		// BagPurchasePanel.
		if (id == "Weapon2NextButton") {
			PlayerPrefs.SetInt("WeaponIndex", 1);
			GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetInt ("Bag1") == 0) ? "BagPurchasePanel" : "BagConfirmPanel");
			screen.GetComponent<Escape> ().goBackPanel = "SelectWeapon2Panel";
            showbaglimitedupdates();
        }

		// The four weapon 2 upgrades have no LastLevelUnlocked gate. Each takes 500 coins first
		// and then calls UpgradeWeapon on the pressed control.
		if (id == "Weapon2MagazineUpgradeButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 500) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
				Upgrade upgrade = control.GetComponent<Upgrade> ();
				upgrade.UpgradeWeapon ();
			} else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		if (id == "Weapon2GripUpgradeButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 500) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
				Upgrade upgrade = control.GetComponent<Upgrade> ();
				upgrade.UpgradeWeapon ();
			} else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		if (id == "Weapon2RangeUpgradeButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 500) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
				Upgrade upgrade = control.GetComponent<Upgrade> ();
				upgrade.UpgradeWeapon ();
			} else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		if (id == "Weapon2RecoilUpgradeButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 500) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 500);
				Upgrade upgrade = control.GetComponent<Upgrade> ();
				upgrade.UpgradeWeapon ();
			} else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		// Picks the upgrade screen for the stored WeaponIndex. Both return to WeaponUpdatePopup.
		if (id == "WeaponUpdateButton") {
			var weaponIndex = PlayerPrefs.GetInt ("WeaponIndex");
			if (weaponIndex == 0) {
				GameObject screen = ScreenManager.SetActive ("Canvas", "Weapon1Update");
				screen.GetComponent<Escape> ().goBackPanel = "WeaponUpdatePopup";
			} else {
				GameObject screen = ScreenManager.SetActive ("Canvas", "Weapon2Update");
				screen.GetComponent<Escape> ().goBackPanel = "WeaponUpdatePopup";
			}
		}

		// The bullet shop returns to whichever screen opened it.
		if (id == "BulletPlusButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "BulletPurchasePanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// Up and down change the pending amount on the Cartridge component of dependencies[0].
		// Nothing is spent until the confirm button.
		if (id == "BulletPurchasedUpButton") {
			Cartridge cartridgesToPurchase = transit.dependencies [0].GetComponent<Cartridge> (); 
			cartridgesToPurchase.Add ();
		}

		if (id == "BulletPurchasedDownButton") {
			Cartridge cartridgesToPurchase = transit.dependencies [0].GetComponent<Cartridge> (); 
			cartridgesToPurchase.Subtract ();
		}

		// The cost is checked against the balance before the zero test, so a zero cost passes the
		// balance check and then ends the coroutine quietly with no popup. Example: 800 coins,
		// cost 200 for 30 bullets, stock 50 give coins 600 and stock 80. Then Cartridge.Reset runs
		// and the purchased popup is shown.
		if (id == "BulletPurchasedConfirmButton") {
			Cartridge cartridgesToPurchase = transit.dependencies [0].GetComponent<Cartridge> ();
			int coins = cartridgesToPurchase.GetCoins ();
			int currentCoins = PlayerPrefs.GetInt ("TOTAL_COIN_KEY");
			if (currentCoins >= coins) {
				if (coins == 0)
					yield break
						;
				PlayerPrefs.SetInt ("TOTAL_COIN_KEY", currentCoins - coins);
				PlayerPrefs.SetInt ("BulletStock", PlayerPrefs.GetInt ("BulletStock") + cartridgesToPurchase.GetBulletsPurchased ());
				cartridgesToPurchase.Reset ();
				GameObject purchasedPopup = ScreenManager.GetChild ("Canvas", "CartrigdesPurchasedPopup");
				purchasedPopup.SetActive (true);
			} else {
				// GetComponentInParent also checks the popup itself, so the Escape that gets the
				// return target may be on the popup or on a parent.
				var currentPanel = ScreenManager.Instance.CurrentScreen;
				GameObject notEnoughCoinsPopup = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				notEnoughCoinsPopup.SetActive (true);
				notEnoughCoinsPopup.GetComponentInParent<Escape> ().goBackPanel = currentPanel;
			}
		}

		// The bag costs 300 coins and is saved at once. The confirm panel takes over the back
		// target from dependencies[0]'s Escape, read before the panel switch.
		if (id == "Bag1BuyButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= 300) {
				PlayerPrefs.SetInt("TOTAL_COIN_KEY", currentCoins - 300);
				PlayerPrefs.SetInt ("Bag1", 1);
				PlayerPrefs.Save ();
				string previousPanel = transit.dependencies [0].GetComponent<Escape> ().goBackPanel;
				GameObject screen = ScreenManager.SetActive ("Canvas", "BagConfirmPanel");
				screen.GetComponent<Escape> ().goBackPanel = previousPanel;
                showbaglimitedupdates();
            } else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		// This block only compares the balance with BagManager.GetRequiredCoins and then calls
		// Upgrade. It changes no coin value itself.
		if (id == "BagUpgradeButton") {
			int currentCoins = PlayerPrefs.GetInt("TOTAL_COIN_KEY");
			if (currentCoins >= transit.dependencies[0].GetComponent<BagManager>().GetRequiredCoins()) {
				transit.dependencies[0].GetComponent<BagManager>().Upgrade();
			} else {
				GameObject screen = ScreenManager.GetChild ("Canvas", "NotEnoughCoinsPopup");
				screen.SetActive (true);
			}
		}

		// Adds to the bag through the BagManager on dependencies[0].
		if (id == "Bag1UpButton") {
			transit.dependencies [0].GetComponent<BagManager> ().AddCartridge ();
		}

		// In the MainMenu scene, this opens wave or infinity selection according to SceneName. In
		// other scenes, the back target of dependencies[0]'s Escape decides among returning to
		// play, returning to the rewarded-game popup, or opening selection.
		if (id == "BagNextButton") {
			if(SceneManager.GetActiveScene().name == "MainMenu") 	{			
				GameObject screen = ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetString ("SceneName") == "WaveMode") ? "SelectWavePanel" : "SelectInfinityPanel");
				screen.GetComponent<Escape> ().goBackPanel = "BagConfirmPanel";
			}
			else {
				var previousPanel = control.GetComponent<ButtonTransition>().dependencies[0].GetComponent<Escape> ().goBackPanel;


				if(previousPanel== "HudPanel")
				{
					
					ScreenManager.SetActive ("Canvas", "HudPanel");
					// CurrentScreen is set to the name GamePlay, which is not a panel name.
					// GetCartridgesButton and GetCartridgesButton1 turn GamePlay back into
					// HudPanel as their return target.
					ScreenManager.Instance.CurrentScreen = "GamePlay";
					// The current gun takes its bag capacity and bag count from PlayerPrefs. Then,
					// if its ammo is 0 or less, it reloads, and it is marked as having a non-empty
					// bag before play resumes.
					GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.bagCapacity = PlayerPrefs.GetInt("BagCapacity");
                    GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.bag = PlayerPrefs.GetInt("Bag");
                   
                    if (GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.ammo <= 0)
                    {
                        if (GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().gunIndex == 0)
                        {
                            GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.Reload();
                        }
                        else
                        {
                            GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.Reload();
                        }

                    }
                    GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.IsBagEmpty = false;
                    ScreenManager.GamePlay();
                }
                else if (previousPanel == "RewardedGame Popup")
                {
                    ScreenManager.SetActive("Canvas", previousPanel);
                    ScreenManager.Menu();
                }
                else
                {
                    // Outside MainMenu, the selection panel's back target is BagPanel rather than
                    // BagConfirmPanel.
                    GameObject screen = ScreenManager.SetActive("Canvas", (PlayerPrefs.GetString("SceneName") == "WaveMode") ? "SelectWavePanel" : "SelectInfinityPanel");
                    screen.GetComponent<Escape>().goBackPanel = "BagPanel";
                }
			}
		}
			
		if (id == "HuntButton") {
            // Outside infinity mode, the locked-wave message on SelectWavePanel is hidden before
            // the energy check.
            if (PlayerPrefs.GetString("SceneName") != "InfinityMode")
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").SetActive(false);
            }
            int energy = PlayerPrefs.GetInt ("Energy");
			// Only a positive Energy count starts the hunt. With 0, the NoMoreEnergyPopup is shown
			// and nothing is spent.
			if (energy > 0) {
				control.GetComponent<Button>().interactable = false;
				GameObject background = transit.dependencies [0];
				background.GetComponent<Move> ().Activate();
				// Energy is spent after the background Move starts. The hunt button stays disabled,
				// because this code never turns it back on.
				PlayerPrefs.SetInt ("Energy", (PlayerPrefs.GetInt ("Energy") - 1));
			} else {
				GameObject noEnergyPopup = ScreenManager.GetChild ("Canvas", "NoMoreEnergyPopup");
				noEnergyPopup.SetActive (true);
			}
		}
        
		// In-game hunt: the bag is checked first, so with no loaded bullets the cartridge popup
		// appears and energy is untouched. Gun upgrades are applied and the gun reset before the
		// energy check, so they also happen when the energy popup is shown.
		if (id == "GamePlayHuntButton") {
            if (PlayerPrefs.GetString("SceneName") != "InfinityMode")
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").SetActive(false);
            }
            int loadedBullets = PlayerPrefs.GetInt("Bag");
			if (loadedBullets <= 0) {
				GameObject noBulletsPopup = ScreenManager.GetChild ("Canvas", "PutCartridgesPopup");
				noBulletsPopup.SetActive (true);
				yield break;
			}
			GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().checkgunupgrades();

			Gun weapon = GameObject.FindWithTag ("Gun").GetComponent<Gun> ();
			weapon.resetvalues ();

			int energy = PlayerPrefs.GetInt ("Energy");
			if (energy > 0) {
				PlayerPrefs.SetInt ("Energy", (PlayerPrefs.GetInt ("Energy") - 1));
				ScreenManager.Menu();
				GameObject browseSceneTransition = ScreenManager.SetActive ("Canvas", "LoadingPanel");
				// The loading panel is pointed at the active scene's own name, so this reloads the
				// current scene rather than changing scenes.
				browseSceneTransition.GetComponent<Loading> ().sceneName = SceneManager.GetActiveScene ().name;
				browseSceneTransition.GetComponent<Loading> ().Release ();
			} else {
				GameObject noEnergyPopup = ScreenManager.GetChild ("Canvas", "NoMoreEnergyPopup");
				noEnergyPopup.SetActive (true);
			}
		}

		if (id == "ProceedButton") {
			// The selection panel is shown before energy is checked, so it appears even when
			// NoMoreEnergyPopup follows.
			ScreenManager.SetActive ("Canvas", (PlayerPrefs.GetString("SceneName") == "WaveMode") ? "SelectWavePanel" : "SelectInfinityPanel");
			int energy = PlayerPrefs.GetInt ("Energy");
			if (energy > 0) {
				GameObject background = transit.dependencies[0];
                background.GetComponent<Move>().Activate();
				PlayerPrefs.SetInt ("Energy", (PlayerPrefs.GetInt ("Energy") - 1));
			} else {
				GameObject noEnergyPopup = ScreenManager.GetChild ("Canvas", "NoMoreEnergyPopup");
				noEnergyPopup.SetActive (true);
			}
		}

		// Wave buttons store a zero-based WaveIndex: "Wave 1" stores 0 and "Wave 12" stores 11.
		// All wave animators under dependencies[0] are switched off first, so only the pressed
		// button animates. Wave 1 has no lock check.
		if (id == "Wave 1") {
			PlayerPrefs.SetInt ("WaveIndex", 0);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		// Waves 2 to 12 all follow this pattern. A locked wave shows LockedWaveMessage through its
		// Deactivator and ends the coroutine before WaveIndex changes.
		if (id == "Wave 2") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 1);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 3") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 2);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 4") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 3);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 5") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 4);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 6") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 5);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 7") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 6);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 8") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 7);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 9") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 8);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 10") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 9);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 11") {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate();
                yield break;
            }
			PlayerPrefs.SetInt ("WaveIndex", 10);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

		if (id == "Wave 12") {
			if (transit.locked) {
				ScreenManager.GetChild ("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator> ().Activate ();
				yield break;
			}
			PlayerPrefs.SetInt ("WaveIndex", 11);
			transit.dependencies [0].GetComponent<WaveUnlocking> ().DisableAllAnimators ();
			control.GetComponent<Animator> ().enabled = true;
		}

        // The numbered ids do the same as the "Wave N" ids and also call StartWaveN on the
        // Player-tagged object. This happens before the animators change, right after WaveIndex is
        // stored.
        if (id == "1")
        {
            PlayerPrefs.SetInt("WaveIndex", 0);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave1();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        // Ids "2" to "12" repeat this: the lock check first, then a zero-based WaveIndex (for
        // example "7" stores 6), then the matching StartWave call.
        if (id == "2")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 1);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave2();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "3")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 2);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave3();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "4")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 3);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave4();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "5")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 4);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave5();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "6")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 5);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave6();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "7")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 6);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave7();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "8")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 7);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave8();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "9")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 8);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave9();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "10")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 9);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave10();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "11")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 10);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave11();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
        }
        if (id == "12")
        {
            if (transit.locked)
            {
                ScreenManager.GetChild("SelectWavePanel", "LockedWaveMessage").GetComponent<Deactivator>().Activate();
                yield break;
            }
            PlayerPrefs.SetInt("WaveIndex", 11);
            GameObject.FindWithTag("Player").GetComponent<Player>().StartWave12();
            transit.dependencies[0].GetComponent<WaveUnlocking>().DisableAllAnimators();
            control.GetComponent<Animator>().enabled = true;
		}

		// State buttons store a one-based StateIndex equal to the label, so "State 1" stores 1,
		// unlike the zero-based WaveIndex. The highlighted animator is on the control's child
		// named Name, which must exist.
		if (id == "State 1") {
			PlayerPrefs.SetInt ("StateIndex", 1);
            transit.dependencies [0].GetComponent<InfinityUnlocking>().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 2") {
			PlayerPrefs.SetInt ("StateIndex", 2);
            transit.dependencies [0].GetComponent<InfinityUnlocking>().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 3") {
			PlayerPrefs.SetInt ("StateIndex", 3);
            transit.dependencies[0].GetComponent<InfinityUnlocking>().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 4") {
			PlayerPrefs.SetInt ("StateIndex", 4);
            transit.dependencies[0].GetComponent<InfinityUnlocking>().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 5") {
			PlayerPrefs.SetInt ("StateIndex", 5);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 6") {
			PlayerPrefs.SetInt ("StateIndex", 6);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 7") {
			PlayerPrefs.SetInt ("StateIndex", 7);
            transit.dependencies[0].GetComponent<InfinityUnlocking>().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 8") {
			PlayerPrefs.SetInt ("StateIndex", 8);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 9") {
			PlayerPrefs.SetInt ("StateIndex", 9);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 10") {
			PlayerPrefs.SetInt ("StateIndex", 10);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 11") {
			PlayerPrefs.SetInt ("StateIndex", 11);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 12") {
			PlayerPrefs.SetInt ("StateIndex", 12);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 13") {
			PlayerPrefs.SetInt ("StateIndex", 13);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 14") {
			PlayerPrefs.SetInt ("StateIndex", 14);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 15") {
			PlayerPrefs.SetInt ("StateIndex", 15);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 16") {
			PlayerPrefs.SetInt ("StateIndex", 16);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 17") {
			PlayerPrefs.SetInt ("StateIndex", 17);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 18") {
			PlayerPrefs.SetInt ("StateIndex", 18);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 19") {
			PlayerPrefs.SetInt ("StateIndex", 19);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 20") {
			PlayerPrefs.SetInt ("StateIndex", 20);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 21") {
			PlayerPrefs.SetInt ("StateIndex", 21);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 22") {
			PlayerPrefs.SetInt ("StateIndex", 22);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 23") {
			PlayerPrefs.SetInt ("StateIndex", 23);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 24") {
			PlayerPrefs.SetInt ("StateIndex", 24);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 25") {
			PlayerPrefs.SetInt ("StateIndex", 25);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
		}

		if (id == "State 26") {
			PlayerPrefs.SetInt ("StateIndex", 26);
            transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
            control.transform.Find("Name").GetComponent<Animator> ().enabled = true;

		}
		// GState ids store StateIndex like the State ids. Then ResetInfinity clears the previous
		// run before StartInfinity starts a new one on the Player. None of these ids checks
		// transit.locked.
		if (id == "GState 1") {
			PlayerPrefs.SetInt ("StateIndex", 1);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 2") {
			PlayerPrefs.SetInt ("StateIndex", 2);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 3") {
			PlayerPrefs.SetInt ("StateIndex", 3);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 4") {
			PlayerPrefs.SetInt ("StateIndex", 4);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 5") {
			PlayerPrefs.SetInt ("StateIndex", 5);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 6") {
			PlayerPrefs.SetInt ("StateIndex", 6);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 7") {
			PlayerPrefs.SetInt ("StateIndex", 7);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 8") {
			PlayerPrefs.SetInt ("StateIndex", 8);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 9") {
			PlayerPrefs.SetInt ("StateIndex", 9);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 10") {
			PlayerPrefs.SetInt ("StateIndex", 10);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 11") {
			PlayerPrefs.SetInt ("StateIndex", 11);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 12") {
			PlayerPrefs.SetInt ("StateIndex", 12);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 13") {
			PlayerPrefs.SetInt ("StateIndex", 13);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 14") {
			PlayerPrefs.SetInt ("StateIndex", 14);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 15") {
			PlayerPrefs.SetInt ("StateIndex", 15);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 16") {
			PlayerPrefs.SetInt ("StateIndex", 16);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 17") {
			PlayerPrefs.SetInt ("StateIndex", 17);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 18") {
			PlayerPrefs.SetInt ("StateIndex", 18);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 19") {
			PlayerPrefs.SetInt ("StateIndex", 19);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 20") {
			PlayerPrefs.SetInt ("StateIndex", 20);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 21") {
			PlayerPrefs.SetInt ("StateIndex", 21);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 22") {
			PlayerPrefs.SetInt ("StateIndex", 22);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 23") {
			PlayerPrefs.SetInt ("StateIndex", 23);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 24") {
			PlayerPrefs.SetInt ("StateIndex", 24);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 25") {
			PlayerPrefs.SetInt ("StateIndex", 25);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		if (id == "GState 26") {
			PlayerPrefs.SetInt ("StateIndex", 26);
			transit.dependencies [0].GetComponent<InfinityUnlocking> ().DisableAllAnimators ();
			control.transform.Find("Name").GetComponent<Animator> ().enabled = true;
            ResetInfinity();
            GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
        }

		// Resume is the inverse of PauseButton. It returns to the HUD, shows the crosshair, and
		// makes each active duck's Rigidbody non-kinematic again so physics moves it. Inactive
		// ducks are left as they are.
		if (id == "ResumeButton") {
			ScreenManager.SetActive ("Canvas", "HudPanel");
			ScreenManager.GamePlay ();
			GameObject.FindWithTag("Player").GetComponentInChildren<GunManager>().CurrentGun.showCrosshair = true;

			GameObject[] ducks = GameObject.FindGameObjectsWithTag ("Duck");
			if (ducks.Length > 0) {
				for (int i = 0; i < ducks.Length; i++)
				{
					if(ducks[i].activeSelf)
					{
						ducks[i].GetComponent<Rigidbody> ().isKinematic = false;
					}
				}
			}
		}
	
		// When an interstitial is loaded, it is shown and AdScreen records where the restart came
		// from. Build index 1 counts as wave mode and any other scene as infinity mode, and the
		// current screen picks pause, fail or pass. A screen matching none of these leaves
		// AdScreen unchanged.
		if (id == "RestartButton") {
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    if (ScreenManager.Instance.CurrentScreen == "PausedPanel")
                    {
                        PlayerPrefs.SetString("AdScreen", "WavePauseRestart");
                    }
                    else if (ScreenManager.Instance.CurrentScreen == "GameOverPanel")
                    {
                        PlayerPrefs.SetString("AdScreen", "WaveFailRestart");

                    }
                    else if (ScreenManager.Instance.CurrentScreen == "SeasonCompletedMessage")
                    {
                        PlayerPrefs.SetString("AdScreen", "WavePassRestart");

                    }
                }
                else
                {
                    if (ScreenManager.Instance.CurrentScreen == "PausedPanel")
                    {
                        PlayerPrefs.SetString("AdScreen", "InfinityPauseRestart");

                    }
                    else if (ScreenManager.Instance.CurrentScreen == "GameOverPanel")
                    {
                        PlayerPrefs.SetString("AdScreen", "InfinityFailRestart");

                    }
                    else if (ScreenManager.Instance.CurrentScreen == "StateCompletedMessage")
                    {
                        PlayerPrefs.SetString("AdScreen", "InfinityPassRestart");

                    }
                }
                FirebaseAnalytics.LogEvent("restart_ad", "ad_shown", 1);
            }
            // A new video ad is requested whether or not an interstitial was shown.
            VideoAds.instance.loadad();
            // The restart costs one energy. Only then are this run's coins and score added to the
            // totals, for example 1000 total plus 120 current gives 1120, before the active scene
            // reloads. With 0 energy, the totals stay unchanged and NoMoreEnergyPopup appears.
            int energy = PlayerPrefs.GetInt ("Energy");
			if (energy > 0) {
				PlayerPrefs.SetInt ("Energy", PlayerPrefs.GetInt ("Energy") - 1);
				PlayerPrefs.SetInt ("TOTAL_COIN_KEY", PlayerPrefs.GetInt ("TOTAL_COIN_KEY") + PlayerPrefs.GetInt ("CURRENT_COINS_KEY"));
				PlayerPrefs.SetInt ("TOTAL_SCORE_KEY", PlayerPrefs.GetInt ("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt ("CURRENT_SCORE_KEY"));
				ScreenManager.Menu ();
				GameObject browseSceneTransition = ScreenManager.SetActive ("Canvas", "LoadingPanel");
				browseSceneTransition.GetComponent<Loading> ().sceneName = SceneManager.GetActiveScene ().name;
				browseSceneTransition.GetComponent<Loading> ().Release ();
			} else {
				GameObject popup = ScreenManager.GetChild ("Canvas", "NoMoreEnergyPopup");
				popup.SetActive (true);
			} 
		}

		// Leaving for the menu costs no energy, always banks the run's coins and score, and loads
		// MainMenu. A quit event is logged only if the player's elapsed time is above 0.
		if (id == "MenuButton") {
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    PlayerPrefs.SetString("AdScreen", "WaveMapHome");
                }
                else
                {
                    PlayerPrefs.SetString("AdScreen", "InfinityMapHome");

                }
                FirebaseAnalytics.LogEvent("home_ad", "ad_shown", 1);
            }
            VideoAds.instance.loadad();
            Player p = GameObject.Find("Player").GetComponent<Player>();
            if (p.elapsed > 0)
            {
                if (p.isWaveMode)
                {
                    // The wave event name is one-based: WaveIndex 2 gives L1_W3_quit. The infinity
                    // name uses StateIndex as stored, so StateIndex 5 gives L2_W5_quit.
                    FirebaseAnalytics.LogEvent("L1_W" + (PlayerPrefs.GetInt("WaveIndex") + 1) + "_quit", "quit", 1);

                }
                else
                {
                    FirebaseAnalytics.LogEvent("L2_W" + (PlayerPrefs.GetInt("StateIndex")) + "_quit", "quit", 1);

                }
            }

            PlayerPrefs.SetInt ("TOTAL_COIN_KEY", PlayerPrefs.GetInt ("TOTAL_COIN_KEY") + PlayerPrefs.GetInt ("CURRENT_COINS_KEY"));
			PlayerPrefs.SetInt ("TOTAL_SCORE_KEY", PlayerPrefs.GetInt ("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt ("CURRENT_SCORE_KEY"));
			ScreenManager.Menu ();
			GameObject backToHomeSceneTransition = ScreenManager.SetActive ("Canvas", "LoadingPanel");
			backToHomeSceneTransition.GetComponent<Loading> ().sceneName = "MainMenu";
			backToHomeSceneTransition.GetComponent<Loading> ().Release ();
		}

		// Banks the run and returns to MainMenu like MenuButton, without the AdScreen or
		// quit-event steps. The JungleSeasonButton flag is written after the load is started.
		if (id == "JungleSeasonButton") {
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();

            }
            VideoAds.instance.loadad();
            PlayerPrefs.SetInt ("TOTAL_COIN_KEY", PlayerPrefs.GetInt ("TOTAL_COIN_KEY") + PlayerPrefs.GetInt ("CURRENT_COINS_KEY"));
			PlayerPrefs.SetInt ("TOTAL_SCORE_KEY", PlayerPrefs.GetInt ("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt ("CURRENT_SCORE_KEY"));
			ScreenManager.Menu ();
			GameObject backToHomeSceneTransition = ScreenManager.SetActive ("Canvas", "LoadingPanel");
			backToHomeSceneTransition.GetComponent<Loading> ().sceneName = "MainMenu";
			backToHomeSceneTransition.GetComponent<Loading> ().Release ();
            PlayerPrefs.SetInt("JungleSeasonButton",1);
		}

		// Pausing freezes each active duck by making its Rigidbody kinematic, and hides the
		// crosshair. ResumeButton undoes both.
		if (id == "PauseButton") {
			ScreenManager.SetActive ("Canvas", "PausedPanel");
			ScreenManager.Menu ();
			GameObject.FindWithTag ("Player").GetComponentInChildren<GunManager> ().CurrentGun.showCrosshair = false;
			GameObject[] ducks = GameObject.FindGameObjectsWithTag ("Duck");
			if (ducks.Length > 0) {
				for (int i = 0; i < ducks.Length; i++)
				{
					if(ducks[i].activeSelf)
					{
						ducks[i].GetComponent<Rigidbody> ().isKinematic = true;
					}
				}
			}
		}
		
		// Firing is allowed only while Variable.Killed is below Variable.Target. The gun comes
		// from the Guns child of the Player-tagged object, and a gun whose IsLocked is true uses
		// SpecialFire in place of Fire.
		if (id == "FireButton") {
			if ((Variable.Killed < Variable.Target))
			{
				Transform weaponManager = GameObject.FindWithTag ("Player").transform.Find ("Guns");
				Gun weapon = weaponManager.GetComponent<GunManager> ().CurrentGun;
				if (weapon.IsLocked) {
					weapon.SpecialFire ();
				} else {
					weapon.Fire();
				}
                
            }
		}

		// The button is disabled after the transition has already made it interactable again, so
		// it stays disabled until other code turns it back on.
		if (id == "WhistleButton") {
            GameObject whistleTarget = GameObject.FindWithTag("Group");
            whistleTarget.GetComponent<DuckGroup>().Whistle();
            control.GetComponent<AudioSource>().Play();
            control.GetComponent<Button>().interactable = false;
		}

		// A press during play records HudPanel rather than GamePlay as the back target, which
		// BagNextButton needs to resume play. The confirm panel's Escape component is disabled.
		if (id == "GetCartridgesButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "BagConfirmPanel");
			screen.GetComponent<Escape> ().goBackPanel = (currentPanel == "GamePlay") ? "HudPanel" : currentPanel;
			screen.GetComponent<Escape>().enabled = false;
            showbaglimitedupdates();
        }

		// Same GamePlay-to-HudPanel mapping as GetCartridgesButton, but it opens the bullet shop
		// and leaves its Escape enabled.
		if (id == "GetCartridgesButton1") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "BulletPurchasePanel");
			screen.GetComponent<Escape> ().goBackPanel = (currentPanel == "GamePlay") ? "HudPanel" : currentPanel;
		}

		if (id == "GetEnergyButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "EnergyConfirmPanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		if (id == "GetCoinsButton") {
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "CoinsPanel");
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
		}

		// Hides the object in dependencies[0], usually the popup that holds the button.
		if (id == "InactiveButton") {
			control.GetComponent<ButtonTransition> ().dependencies [0].SetActive (false);
		}

		// Hides dependencies[0] and then opens BagConfirmPanel with the current screen as its back
		// target, showing the bag badge if its flag is set.
		if (id == "InactiveButton1") {
			control.GetComponent<ButtonTransition> ().dependencies [0].SetActive (false);
			var currentPanel = ScreenManager.Instance.CurrentScreen;
			GameObject screen = ScreenManager.SetActive ("Canvas", "BagConfirmPanel");
			screen.SetActive (true);
			screen.GetComponent<Escape> ().goBackPanel = currentPanel;
            showbaglimitedupdates();
		}

		// Hides the purchased popup in dependencies[0]. The back target of dependencies[1]'s
		// Escape then decides between reopening BagConfirmPanel and going back. Whichever panel
		// results gets its bag filled if it has a BagManager.
		if (id == "BulletsPurchasedOKButton") {
			control.GetComponent<ButtonTransition> ().dependencies [0].SetActive (false);
			GameObject panel = null;
			if (transit.dependencies [1].GetComponent<Escape> ().goBackPanel == "BagConfirmPanel") {
				panel = ScreenManager.SetActive ("Canvas", "BagConfirmPanel");
                showbaglimitedupdates();
            } else {
				// Uses the panel that GoBack returns. If GoBack returned null, the BagManager
				// check below would throw.
				panel = transit.dependencies [1].GetComponent<Escape> ().GoBack ();
			}

			if (panel.GetComponent<BagManager> ()) {
				panel.GetComponent<BagManager> ().FillBag ();
			}
		}

        // Opens the mini-game with the current screen as its back target, resets MiniGameManager's
        // text, and turns on the MiniCamera. BackFromMiniGame turns that camera off again.
        if (id == "PlayRewardedGame")
        {
            var currentPanel = ScreenManager.Instance.CurrentScreen;
            print(currentPanel);
            GameObject screen = ScreenManager.SetActive("Canvas", "MiniGame");
            screen.GetComponent<Escape>().goBackPanel = currentPanel;
            GameObject.Find("MiniGames").GetComponent<MiniGameManager>().resettext();
            GameObject.Find("MiniCamera").GetComponent<Camera>().enabled = true;
        }
        if (id == "BackFromMiniGame")
        {
            // When the mini-game was opened from "RewardedGame Popup", leaving it resumes play on
            // the HUD with the fire and pause buttons shown. Otherwise Escape.GoBack returns to
            // the recorded panel.
            var currentPanel = control.GetComponentInParent<Escape>().goBackPanel;
            if (currentPanel == "RewardedGame Popup")
            {
                GameObject.Find("MiniCamera").GetComponent<Camera>().enabled = false;
                ScreenManager.SetActive("Canvas", "HudPanel");
                ScreenManager.GetChild("HudPanel", "FireButton").SetActive(true);
                ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(true);
                ScreenManager.GamePlay();
            }
            else
            {
                GameObject.Find("MiniCamera").GetComponent<Camera>().enabled = false;
                control.GetComponentInParent<Escape>().GoBack();
              }

        }
        // Returns to the HUD with the fire and pause buttons visible and sets Time.timeScale back
        // to 1.
        if (id == "ContinueHunting")
        {
            ScreenManager.SetActive("Canvas", "HudPanel");
            ScreenManager.GetChild("HudPanel", "FireButton").SetActive(true);
            ScreenManager.GetChild("HudPanel", "PauseButton").SetActive(true);
            ScreenManager.GamePlay();
            Time.timeScale = 1;

        }
        // Time.timeScale is set back to 1 first. Then an interstitial is shown if loaded, a quit
        // event is logged as in MenuButton, and the run is banked before MainMenu loads. The
        // GunUpgradeWave2 flag is written after the load has started.
        if (id == "GunUpgradeWave2")
        {
            Time.timeScale = 1;
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();
                FirebaseAnalytics.LogEvent("WeaponUpgrade_ad", "ad_shown", 1);
            }
            Player p = GameObject.Find("Player").GetComponent<Player>();
            if (p.elapsed > 0)
            {
                if (p.isWaveMode)
                {
                    FirebaseAnalytics.LogEvent("L1_W" + (PlayerPrefs.GetInt("WaveIndex") + 1) + "_quit", "quit", 1);

                }
                else
                {
                    FirebaseAnalytics.LogEvent("L2_W" + (PlayerPrefs.GetInt("StateIndex")) + "_quit", "quit", 1);

                }
            }
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            ScreenManager.Menu();
            GameObject backToHomeSceneTransition = ScreenManager.SetActive("Canvas", "LoadingPanel");
            backToHomeSceneTransition.GetComponent<Loading>().sceneName = "MainMenu";
            backToHomeSceneTransition.GetComponent<Loading>().Release();
            PlayerPrefs.SetInt("GunUpgradeWave2", 1);

        }
        // Hides the upgrades popup and sets Time.timeScale back to 1, staying in play.
        if (id == "ContinueHuntingGunUpgrade")
        {
            ScreenManager.GetChild("Canvas", "UpgradesAvailablePopup").SetActive(false);
            Time.timeScale = 1;

        }

        // Same sequence as GunUpgradeWave2 with its own analytics event and the
        // LocationUnlockWave4 flag.
        if (id == "LocationUnlockWave4")
        {
            Time.timeScale = 1;
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();
                FirebaseAnalytics.LogEvent("Locationunlock_ad", "ad_shown", 1);
            }
            Player p = GameObject.Find("Player").GetComponent<Player>();
            if (p.elapsed > 0)
            {
                if (p.isWaveMode)
                {
                    FirebaseAnalytics.LogEvent("L1_W" + (PlayerPrefs.GetInt("WaveIndex") + 1) + "_quit", "quit", 1);

                }
                else
                {
                    FirebaseAnalytics.LogEvent("L2_W" + (PlayerPrefs.GetInt("StateIndex")) + "_quit", "quit", 1);

                }
            }
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            ScreenManager.Menu();
            GameObject backToHomeSceneTransition = ScreenManager.SetActive("Canvas", "LoadingPanel");
            backToHomeSceneTransition.GetComponent<Loading>().sceneName = "MainMenu";
            backToHomeSceneTransition.GetComponent<Loading>().Release();
            PlayerPrefs.SetInt("LocationUnlockWave4", 1);
        }

        // Same sequence again with the Weaponunlock event and the WeaponUnlockWave4 flag.
        if (id == "WeaponUnlockWave4")
        {
            Time.timeScale = 1;
            if (AdsIntegration.Instance.IsInterstitialLoaded())
            {
                AdsIntegration.Instance.ShowInterstitial();
                FirebaseAnalytics.LogEvent("Weaponunlock_ad", "ad_shown", 1);
            }
            Player p = GameObject.Find("Player").GetComponent<Player>();
            if (p.elapsed > 0)
            {
                if (p.isWaveMode)
                {
                    FirebaseAnalytics.LogEvent("L1_W" + (PlayerPrefs.GetInt("WaveIndex") + 1) + "_quit", "quit", 1);

                }
                else
                {
                    FirebaseAnalytics.LogEvent("L2_W" + (PlayerPrefs.GetInt("StateIndex")) + "_quit", "quit", 1);

                }
            }
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            ScreenManager.Menu();
            GameObject backToHomeSceneTransition = ScreenManager.SetActive("Canvas", "LoadingPanel");
            backToHomeSceneTransition.GetComponent<Loading>().sceneName = "MainMenu";
            backToHomeSceneTransition.GetComponent<Loading>().Release();
            PlayerPrefs.SetInt("WeaponUnlockWave4", 1);
        }

        // Hides Gun2AvailablePopup and sets Time.timeScale back to 1.
        if (id == "ContinueLocationUnlock")
        {
            ScreenManager.GetChild("Canvas", "Gun2AvailablePopup").SetActive(false);
            Time.timeScale = 1;

        }
        // Later closes the rating prompt without setting RateUs. RateUs and NoThanks both set
        // RateUs to 1 before going back.
        if (id == "Later")
        {
            control.GetComponentInParent<Escape>().GoBack();
        }
        if (id == "RateUs")
        {
            PlayerPrefs.SetInt("RateUs", 1);
            control.GetComponentInParent<Escape>().GoBack();
            // The store page opens after the prompt's Escape has gone back.
            Application.OpenURL("market://details?id=com.telrarix.duck.hunting");

        }
        if (id == "NoThanks")
        {
            PlayerPrefs.SetInt("RateUs", 1);
            control.GetComponentInParent<Escape>().GoBack();


        }


    }

	/// <summary>
	/// Static, so it is shared by all instances. It is set only while a transition's waits are
	/// running.
	/// </summary>
	public static bool ButtonPressed = false;
    /// <summary>
    /// Calls DuckManager.Reset and then destroys every active Group- and Duck-tagged object.
    /// FindGameObjectsWithTag skips inactive objects, and Destroy takes effect at the end of the
    /// frame, so the objects still exist when StartInfinity runs right after this in the same
    /// frame.
    /// </summary>
    public void ResetInfinity()
    {
        GameObject.Find("DuckManager").GetComponent<DuckManager>().Reset();
        GameObject[] groups = GameObject.FindGameObjectsWithTag("Group");
        if (groups.Length > 0)
        {
            for (int i = 0; i < groups.Length; i++)
            {
                Destroy(groups[i]);
            }
        }
        GameObject[] ducks = GameObject.FindGameObjectsWithTag("Duck");
        if (ducks.Length > 0)
        {
            for (int i = 0; i < ducks.Length; i++)
            {
                Destroy(ducks[i]);
            }
        }
    }

	/// <summary>
	/// Loads the scene named by the SceneName preference through the LoadingPanel's Loading
	/// component.
	/// </summary>
	private void Loading() {
		GameObject backToHomeSceneTransition = ScreenManager.SetActive ("Canvas", "LoadingPanel");
		backToHomeSceneTransition.GetComponent<Loading> ().sceneName = PlayerPrefs.GetString("SceneName");
		backToHomeSceneTransition.GetComponent<Loading> ().Release ();
	}

	/// <summary>
	/// Switches to the HUD and to play without loading a scene.
	/// </summary>
	private void QuickLoading() {
		ScreenManager.SetActive ("Canvas", "HudPanel");
		ScreenManager.GamePlay ();
	}

	/// <summary>
	/// Makes the HuntButton inside BuyCartridgesPopup interactable again. It is found by name under
	/// the popup.
	/// </summary>
	private void EnableHuntInteractivity() {
		GameObject popup = ScreenManager.GetChild ("Canvas", "BuyCartridgesPopup");
		Button huntButton = popup.transform.Find ("HuntButton").GetComponent<Button> ();
		huntButton.interactable = true;
	}

    /// <summary>
    /// Sets the music volume on BackgroundMusic at once and stores the same slider value, 0 to 1,
    /// as the Music preference.
    /// </summary>
    public void musicslider(Slider sl)
    {
        GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume = sl.value;        
        PlayerPrefs.SetFloat("Music", sl.value);
    }
    public void soundslider(Slider sl)
    {
        PlayerPrefs.SetFloat("Sound", sl.value);
    }
    /// <summary>
    /// A limited-time badge on weapon 1 is shown when fullupdatedgun or its own flag (fullrangegun
    /// or fullgripgun) is 1. This method only switches badges on, never off.
    /// </summary>
    private void showgun1limitedupdates()
    {
        if (PlayerPrefs.GetInt("fullupdatedgun") == 1 || PlayerPrefs.GetInt("fullrangegun") == 1)
        {
            GameObject.Find("Canvas/SelectWeapon1Panel/DialogBox/LimitedTimeRange").SetActive(true);
        }
        if (PlayerPrefs.GetInt("fullupdatedgun") == 1 || PlayerPrefs.GetInt("fullgripgun") == 1)
        {
            GameObject.Find("Canvas/SelectWeapon1Panel/DialogBox/LimitedTimeGrip").SetActive(true);
        }
    }
    /// <summary>
    /// Weapon 2 badges appear only once Weapon2Unlocked is 1. fullupdatedgun shows all four, and
    /// each of the other flags shows its own badge.
    /// </summary>
    private void showgun2limitedupdates()
    {
        if (PlayerPrefs.GetInt("Weapon2Unlocked") == 1)
        {
            if (PlayerPrefs.GetInt("fullupdatedgun") == 1)
            {
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeRange").SetActive(true);
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeGrip").SetActive(true);
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeMagazine").SetActive(true);
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeRecoil").SetActive(true);
            }
            if (PlayerPrefs.GetInt("fullrangegun") == 1)
            {
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeRange").SetActive(true);
            }
            if (PlayerPrefs.GetInt("fullgripgun") == 1)
            {
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeGrip").SetActive(true);
            }
            if (PlayerPrefs.GetInt("fullcapacitygun") == 1)
            {
                GameObject.Find("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeMagazine").SetActive(true);
            }
        }
    }
    /// <summary>
    /// Shows the bag badge when fullupdatedbag is 1. Otherwise the badge is left as it was.
    /// </summary>
    private void showbaglimitedupdates()
    {
        if (PlayerPrefs.GetInt("fullupdatedbag") == 1)
            GameObject.Find("Canvas/BagConfirmPanel/DialogBox/LimitedTimeBag").SetActive(true);
    }


    
}
