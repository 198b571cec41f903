/*
 * Checks the main menu from the outside. Each test starts from the fresh world HostTest builds,
 * then sets saved values in one of two ways: Launch saves them and restarts the game, while Prefs
 * changes them in memory for the game already running. It then types host commands through Run and
 * asserts on the current screen, active objects, label texts and PlayerPrefs values. The tests are
 * named M1 to M13, one menu job each, and several trace coin, cartridge and energy sums. Prices
 * are inferred from the before and after values they assert.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs M1 to M13 of the main menu, then the rules they rest on.</summary>
public class MenuTests : HostTest
{
    /// <summary>
    /// From the fresh world, 8.5 seconds carry the splash into the menu with the first reward popup
    /// on top. The asserts pin the first-launch defaults: 7 energy, no bag chosen (-1), full music
    /// and sound, and StateIndex, LastStateUnlocked and Played at 1.
    /// </summary>
    [Fact]
    public void M1_FirstLaunchShowsSplashThenMenuWithDefaultsAndTheRewardPopup()
    {
        Assert.Equal("SplashPanel", Screen());
        Run("wait 8.5");
        Assert.Equal("MainMenuPanel", Screen());
        Assert.True(Active("Canvas/RewardPanel 2"));
        Assert.Equal(7, Int("Energy"));
        Assert.Equal(-1, Int("SelectedBagIndex"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal((1, 1, 1), (Int("StateIndex"), Int("LastStateUnlocked"), Int("Played")));
        Assert.Equal(1f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void M1_ClaimedLaunchOpensTheDailySpinAndCountsTheLaunch()
    {
        // With a claimed save 4.5 seconds of waiting reach the daily spin. This launch raises
        // Played from 2 to 3, records a non-empty SpinDate and resets the saved GunUpgradeWave2
        // flag to 0.
        Launch(("Claimed", 1), ("Played", 2), ("GunUpgradeWave2", 1));
        Run("wait 4.5");
        Assert.True(Active("Canvas/FirstSpinPopup"));
        Assert.Equal(1, Int("SpinnerGame"));
        Assert.NotEqual("", PlayerPrefs.GetString("SpinDate"));
        Assert.Equal(3, Int("Played"));
        Assert.Equal(0, Int("GunUpgradeWave2"));
    }

    [Fact]
    public void M1_EveryFifthLaunchAsksForARatingAndEveryEleventhToShare()
    {
        // The launch itself raises Played, so 4 becomes 5 and the rating popup shows, while 10
        // becomes 11 and the share popup shows instead and sets Share to 1.
        Launch(("Claimed", 1), ("Played", 4));
        Run("wait 4.5");
        Assert.Equal("RateUsPopup", Screen());
        Launch(("Claimed", 1), ("Played", 10), ("RateUs", 1));
        Run("wait 4.5");
        Assert.Equal("SharePopup", Screen());
        Assert.Equal(1, Int("Share"));
    }

    [Fact]
    public void M1_JungleSeasonFlagOpensTheModeChoiceOnce()
    {
        // The flag sends the launch straight to the mode choice and is cleared to 0 in the same
        // launch.
        Launch(("Claimed", 1), ("JungleSeasonButton", 1));
        Run("wait 4.5");
        Assert.Equal("SelectModePanel", Screen());
        Assert.Equal(0, Int("JungleSeasonButton"));
    }

    [Fact]
    public void M2_ClaimingGivesCartridgesAndBagThenTheFreeSpin()
    {
        // Claiming on a fresh save ends with 93 cartridges in stock and 7 in the bag, marks
        // Claimed, stays on the menu and opens the free spin popup.
        Run("wait 8.5\nclick ClaimsButton");
        Assert.Equal((93, 7, 1), (Int("BulletStock"), Int("Bag"), Int("Claimed")));
        Assert.Equal("MainMenuPanel", Screen());
        Assert.True(Active("Canvas/FirstSpinPopup"));
    }

    [Fact]
    public void M2_ClaimAndWatchSetsFirstTimeAndKeepsAnExistingStock()
    {
        // With 20 already in stock, the watch variant keeps the stock at 20 rather than the 93 a
        // plain claim gives, still fills the bag to 7 and sets firsttime. With no ad loaded, it
        // logs that.
        Prefs(("BulletStock", 20));
        var log = Run("wait 8.5\nclick Claimswatch");
        Assert.Equal((20, 7, 1), (Int("BulletStock"), Int("Bag"), Int("firsttime")));
        Assert.Contains("No video ad loaded", log);
    }

    [Fact]
    public void M3_NavigationButtonsOpenTheirPanelsAndGoBack()
    {
        Claimed();
        // Each pair is a click and the screen expected after it, so order matters: every
        // BackButton returns to the panel that opened the current one, as CoinsPanel shows after
        // the two purchase panels.
        Prefs(("Energy", 5));
        (string click, string screen)[] steps =
        {
            ("StartButton", "SelectModePanel"), ("BackButton", "MainMenuPanel"), ("ExitButton", "ExitPanel"), ("NoButton", "MainMenuPanel"),
            ("StoreButton", "InAppPurchasePanel"), ("BackButton", "MainMenuPanel"), ("CoinsPlusButton", "CoinsPanel"),
            ("EarnFreeCoinsButton", "EarnFreeCoinsPanel"), ("BackButton", "CoinsPanel"), ("InAppPurchasesButton", "InAppPurchasePanel"),
            ("BackButton", "CoinsPanel"), ("BackButton", "MainMenuPanel"), ("EnergyPlusButton", "EnergyPanel"), ("BackButton", "MainMenuPanel"),
            ("MiniGameButton", "MiniGame"), ("BackButton", "MainMenuPanel"), ("ShareButton", "SharePopup"),
        };
        foreach (var (click, screen) in steps)
        {
            Run("click " + click);
            Assert.Equal(screen, Screen());
        }
    }

    [Fact]
    public void M3_YesQuitsAndSavesTheRefillTime()
    {
        Claimed();
        Run("click ExitButton\nclick YesButton");
        Assert.True(Engine.QuitRequested);
        // Save writes one tab-separated line per key, so Time followed by a tab shows that
        // quitting wrote the refill time to PlayerPrefs.txt in this test's data folder.
        Assert.Contains("Time\t", File.ReadAllText(Path.Combine(Data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void M3_RatePopupButtonsGoBackAndOnlyLaterAsksAgain()
    {
        // Played 4 becomes 5 on each launch, so both halves open the rating popup. Later closes it
        // leaving RateUs at 0, while RateUs stores 1 and opens a store address, which the stub's
        // OpenURL only logs.
        Launch(("Claimed", 1), ("Played", 4));
        Run("wait 4.5\nclick Later");
        Assert.Equal(("MainMenuPanel", 0), (Screen(), Int("RateUs")));
        Launch(("Claimed", 1), ("Played", 4));
        var log = Run("wait 4.5\nclick RateUs");
        Assert.Equal(("MainMenuPanel", 1), (Screen(), Int("RateUs")));
        Assert.Contains(log, l => l.StartsWith("OpenURL market://"));
    }

    [Fact]
    public void M4_SettingsShowAndToggleSoundAndMusic()
    {
        Claimed();
        // Tapping Sound turns sound off, saved as 0, and swaps the slider for the off button. The
        // music slider writes its value both to the Music pref and to the background AudioSource,
        // and tapping Music silences that source.
        Run("click SettingButton\nclick Sound");
        Assert.Equal("SoundPanel", Screen());
        Assert.Equal(0f, PlayerPrefs.GetFloat("Sound"));
        Assert.True(Active("Canvas/SoundPanel/SoundOffButton"));
        Assert.False(Active("Canvas/SoundPanel/SoundSlider"));
        Run("slider MusicSlider 0.25");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.25f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
        Run("click Music");
        Assert.Equal(0f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
        // The muted music still shows as off after leaving and reopening settings.
        Run("click BackButton\nclick SettingButton");
        Assert.True(Active("Canvas/SoundPanel/MusicOffButton"));
    }

    [Fact]
    public void M5_LakeOpensTheWeaponPanelAndSetsWaveMode()
    {
        Claimed();
        // Choosing the lake records Map1Unlocked and the WaveMode scene name, the scene the hunt
        // loads in M12.
        Run("click StartButton\nclick LakeButton");
        Assert.Equal("SelectWeapon1Panel", Screen());
        Assert.Equal((1, "WaveMode"), (Int("Map1Unlocked"), PlayerPrefs.GetString("SceneName")));
    }

    [Fact]
    public void M5_JungleIsLockedThenBoughtForCoins()
    {
        // The jungle starts locked. With LastLevelUnlocked at 4, 2000 coins are too few and 3000
        // leave 500, a price of 2500, and SceneName switches to InfinityMode.
        Claimed();
        Run("click StartButton\nclick JungleButton");
        Assert.True(Active("Canvas/JungleLockedPopup"));
        // activeSelf reads the lock's own flag, which holds even when its parent panel is not
        // active in the hierarchy.
        Assert.True(GameObject.Find("Canvas/SelectModePanel/JungleLock").activeSelf);
        Prefs(("LastLevelUnlocked", 4), ("TOTAL_COIN_KEY", 2000));
        Run("click InactiveButton\nclick JungleButton");
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
        Prefs(("TOTAL_COIN_KEY", 3000));
        Run("click InactiveButton\nclick JungleButton");
        Assert.True(Active("Canvas/JungleUnlockedPopup"));
        Assert.Equal((500, 1, "InfinityMode"), (Int("TOTAL_COIN_KEY"), Int("Map2Unlocked"), PlayerPrefs.GetString("SceneName")));
        // Once bought, tapping the jungle goes on to the weapon confirm panel and the lock is
        // hidden.
        Run("click InactiveButton\nwait 0.1\nclick JungleButton");
        Assert.Equal("SelectWeapon1ConfirmPanel", Screen());
        Assert.False(GameObject.Find("Canvas/SelectModePanel/JungleLock").activeSelf);
    }

    [Fact]
    public void M6_SecondWeaponIsLockedThenBoughtAndChosen()
    {
        // Stepping right from the first weapon shows the second one locked. 2000 coins fall short,
        // while 2500 leave 300, a price of 2200. With fullupdatedgun set its panel shows the
        // recoil offer, and Next saves WeaponIndex 1.
        Claimed();
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextWeaponButton");
        Assert.Equal("SelectWeapon2LockedPanel", Screen());
        Prefs(("LastLevelUnlocked", 4), ("TOTAL_COIN_KEY", 2000));
        Run("click Weapon2PreviousWeaponButton\nclick Weapon1NextWeaponButton\nclick Weapon2ConfirmButton");
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
        Prefs(("TOTAL_COIN_KEY", 2500), ("fullupdatedgun", 1));
        Run("click InactiveButton\nclick Weapon2ConfirmButton");
        Assert.Equal(("SelectWeapon2Panel", 300, 1), (Screen(), Int("TOTAL_COIN_KEY"), Int("Weapon2Unlocked")));
        Assert.True(Active("Canvas/SelectWeapon2Panel/DialogBox/LimitedTimeRecoil"));
        Run("click Weapon2NextButton");
        Assert.Equal(("BagPurchasePanel", 1), (Screen(), Int("WeaponIndex")));
    }

    [Fact]
    public void M6_FirstWeaponCostsFifteenHundredWhenNotYetOwned()
    {
        // On the jungle path an unowned first weapon asks for confirmation. 1600 coins drop to
        // 100, a price of 1500, and Next reaches the bag confirm panel with WeaponIndex 0.
        Launch(("Claimed", 1), ("Map2Unlocked", 1), ("TOTAL_COIN_KEY", 1600));
        Run("wait 4.5\nclick LaterButton\nclick StartButton\nclick JungleButton");
        Assert.Equal("SelectWeapon1ConfirmPanel", Screen());
        Run("click Weapon1ConfirmButton");
        Assert.Equal(("SelectWeapon1Panel", 100, 1), (Screen(), Int("TOTAL_COIN_KEY"), Int("Weapon1Unlocked")));
        Run("click Weapon1NextButton");
        Assert.Equal(("BagConfirmPanel", 0), (Screen(), Int("WeaponIndex")));
    }

    [Fact]
    public void M7_UpgradesWaitForWaveTwoThenCostFiveHundredUpToTheMaximum()
    {
        // Before LastLevelUnlocked reaches 2 the grip upgrade only shows a popup and spends
        // nothing. Afterwards three taps take 5000 to 3500, 500 each. At level 3 the button is no
        // longer interactable, Level3 is shown and the label reads 3 / 3.
        Claimed();
        Prefs(("TOTAL_COIN_KEY", 5000));
        Run("click StartButton\nclick LakeButton\nclick Weapon1GripUpgradeButton");
        Assert.True(Active("Canvas/GunUpgradePopup"));
        Assert.Equal((5000, 0), (Int("TOTAL_COIN_KEY"), Int("Weapon1Grip")));
        Prefs(("LastLevelUnlocked", 2));
        Run("click InactiveButton\nclick Weapon1GripUpgradeButton\nclick Weapon1GripUpgradeButton\nclick Weapon1GripUpgradeButton");
        Assert.Equal((3500, 3), (Int("TOTAL_COIN_KEY"), Int("Weapon1Grip")));
        GameObject grip = GameObject.Find("Canvas/SelectWeapon1Panel/Weapon1GripUpgradeButton");
        Assert.False(grip.GetComponent<Button>().interactable);
        Assert.True(grip.transform.Find("Level3").gameObject.activeSelf);
        Assert.Equal("3 / 3", TextOf("Canvas/SelectWeapon1Panel/GripLevel"));
    }

    [Fact]
    public void M7_SecondWeaponUpgradesCostFiveHundredOrShowTheCoinsPopup()
    {
        // 700 coins pay one 500 upgrade and leave 200, so the magazine upgrade after it is refused
        // with the coins popup and stays at 0.
        Launch(("Claimed", 1), ("WeaponIndex", 1), ("Map1Unlocked", 1), ("TOTAL_COIN_KEY", 700));
        Run("wait 4.5\nclick LaterButton\nclick StartButton\nclick LakeButton\nclick Weapon2RecoilUpgradeButton\nclick Weapon2MagazineUpgradeButton");
        Assert.Equal((200, 1, 0), (Int("TOTAL_COIN_KEY"), Int("Weapon2Recoil"), Int("Weapon2Magazine")));
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
    }

    [Fact]
    public void M8_BagUpgradeAndFillingUpToTheCapacity()
    {
        // The empty bag hides Next. The first bag upgrade takes 1000 to 400, a cost of 600, sets
        // capacity 15 and Index 0, and labels it 1 of 4.
        Claimed();
        Prefs(("TOTAL_COIN_KEY", 1000), ("Bag", 0), ("BulletStock", 30));
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton");
        Assert.False(Active("Canvas/BagConfirmPanel/BagNextButton"));
        Run("click BagUpgradeButton");
        Assert.Equal((400, 15, 0), (Int("TOTAL_COIN_KEY"), Int("BagCapacity"), Int("Index")));
        Assert.Equal("1 / 4", TextOf("Canvas/BagConfirmPanel/LevelText"));
        // A click plus a 3 second hold move cartridges from the stock of 30 until the bag hits its
        // 15 capacity, leaving 15 in stock and raising the upgrade-bag popup; 400 coins then fall
        // short of the next upgrade.
        Run("click Bag1UpButton\nhold Bag1UpButton 3");
        Assert.Equal((15, 15), (Int("Bag"), Int("BulletStock")));
        Assert.True(Active("Canvas/UpgradeBagPopup"));
        Assert.Equal("15 / 15", TextOf("Canvas/BagConfirmPanel/BagText"));
        Run("click BagUpgradeButton");
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
        // With cartridges in the bag, Next leads on to the wave choice.
        Run("click BagNextButton");
        Assert.Equal("SelectWavePanel", Screen());
    }

    [Fact]
    public void M8_FullOrEmptyBagShowsItsPopup()
    {
        Claimed();
        // Up on a bag of 100 at Index 3 shows the stock limit popup, while a bag of 3 over an
        // empty stock asks to buy cartridges and stays at 3.
        Prefs(("Index", 3), ("Bag", 100), ("BulletStock", 5));
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick Bag1UpButton");
        Assert.True(Active("Canvas/StockLimitPopup"));
        Prefs(("Bag", 3), ("BulletStock", 0), ("Index", -1));
        Run("click BackButton\nclick Weapon1NextButton\nclick Bag1UpButton");
        Assert.True(Active("Canvas/BuyCartridgesPopup"));
        Assert.Equal(3, Int("Bag"));
    }

    [Fact]
    public void M8_GenericBagUpgradeAndBagAdd()
    {
        Claimed();
        Prefs(("LastLevelUnlocked", 4), ("TOTAL_COIN_KEY", 5000), ("Bag", 0), ("BulletStock", 2));
        // After the second weapon is bought, the generic upgrade leaves BagUpgrade at 0 with
        // capacity 15. Three adds move both stocked cartridges, and the third, on an empty stock,
        // asks to buy more.
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextWeaponButton\nclick Weapon2ConfirmButton\nclick Weapon2NextButton\nclick BagUpgrade");
        Assert.Equal((0, 15), (Int("BagUpgrade"), Int("BagCapacity")));
        Run("click BagAddButton\nclick BagAddButton\nclick BagAddButton");
        Assert.Equal((2, 0), (Int("Bag"), Int("BulletStock")));
        Assert.True(Active("Canvas/BuyCartridgesPopup"));
        // A saved bag already at the capacity takes no more.
        Prefs(("Bag", 15), ("BulletStock", 5));
        Run("click InactiveButton\nclick BagAddButton");
        Assert.True(Active("Canvas/UpgradeBagPopup"));
        Assert.Equal(15, Int("Bag"));
        // Bag1BuyButton leads back to the bag confirm panel.
        Run("click InactiveButton\nclick Bag1BuyButton");
        Assert.Equal(("BagConfirmPanel", 2500), (Screen(), Int("TOTAL_COIN_KEY")));
    }

    [Fact]
    public void M9_CartridgesAreCountedPaidAndPutInTheBag()
    {
        Claimed();
        Prefs(("TOTAL_COIN_KEY", 1000), ("Bag", 0));
        // One second of Up and one Down leave 5 cartridges priced 50 coins, 10 each. Confirming
        // takes 1000 to 950 and the claimed 93 to 98, and OK moves 7 into the empty bag, leaving
        // 91.
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BulletPlusButton\nhold BulletPurchasedUpButton 1\nclick BulletPurchasedDownButton");
        Assert.Equal(("5", "50"), (TextOf("Canvas/BulletPurchasePanel/CartridgeText"), TextOf("Canvas/BulletPurchasePanel/CoinsText")));
        Run("click BulletPurchasedConfirmButton");
        Assert.True(Active("Canvas/CartrigdesPurchasedPopup"));
        Assert.Equal((950, 98), (Int("TOTAL_COIN_KEY"), Int("BulletStock")));
        Run("click BulletsPurchasedOKButton");
        Assert.Equal(("BagConfirmPanel", 7, 91), (Screen(), Int("Bag"), Int("BulletStock")));
    }

    [Fact]
    public void M9_CartLimitShortCoinsAndEmptyCart()
    {
        Claimed();
        // Confirming an empty cart opens no purchase popup. With 118 in stock the cart stops at 1
        // and further Up taps show the stock limit popup; that one cartridge costs more than the 5
        // coins held, so coins and stock stay unchanged.
        Prefs(("TOTAL_COIN_KEY", 5), ("BulletStock", 118));
        Run("click BulletPlusButton\nclick BulletPurchasedConfirmButton");
        Assert.False(Active("Canvas/CartrigdesPurchasedPopup"));
        Run("click BulletPurchasedUpButton\nclick BulletPurchasedUpButton\nclick BulletPurchasedUpButton");
        Assert.True(Active("Canvas/StockLimitPopup"));
        Assert.Equal("1", TextOf("Canvas/BulletPurchasePanel/CartridgeText"));
        Run("click BulletPurchasedConfirmButton");
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
        Assert.Equal((5, 118), (Int("TOTAL_COIN_KEY"), Int("BulletStock")));
    }

    [Fact]
    public void M10_EnergyIsBoughtUpToSeven()
    {
        Claimed();
        Prefs(("Energy", 5), ("TOTAL_COIN_KEY", 250));
        Run("wait 0.1\nclick EnergyPlusButton\nclick EnergyBuyButton\nclick EnergyConfirmButton");
        // Confirming before any amount is chosen stays on the confirm panel.
        Assert.Equal("EnergyConfirmPanel", Screen());
        // From 5, two Up taps reach the cap of 7, the third changes nothing and Down leaves 6.
        // Confirming one unit takes 250 to 150, 100 each, so 50 coins are refused and energy stays
        // 6.
        Run("click EnergyUpButton\nclick EnergyUpButton\nclick EnergyUpButton\nclick EnergyDownButton");
        Assert.Equal("6 / 7", TextOf("Canvas/EnergyConfirmPanel/EnergyText"));
        Run("click EnergyConfirmButton");
        Assert.Equal(("MainMenuPanel", 6, 150), (Screen(), Int("Energy"), Int("TOTAL_COIN_KEY")));
        Prefs(("TOTAL_COIN_KEY", 50));
        Run("click EnergyPlusButton\nclick EnergyBuyButton\nclick EnergyUpButton");
        Run("click EnergyConfirmButton");
        Assert.True(Active("Canvas/NotEnoughCoinsPopup"));
        Assert.Equal(6, Int("Energy"));
    }

    [Fact]
    public void M11_WavesAboveTheUnlockedOneAreLocked()
    {
        Claimed();
        // LastLevelUnlocked 2 preselects WaveIndex 2, the third wave, whose Animator is enabled.
        // Wave 5 is locked, so the message shows and the index stays. Wave 1 gives index 0, and
        // the message is gone 2 seconds later.
        Prefs(("LastLevelUnlocked", 2));
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton");
        Assert.Equal(2, Int("WaveIndex"));
        Assert.True(GameObject.Find("Canvas/SelectWavePanel/Wave 3").GetComponent<Animator>().enabled);
        Run("click Wave 5");
        Assert.True(Active("Canvas/SelectWavePanel/LockedWaveMessage"));
        Assert.Equal(2, Int("WaveIndex"));
        Run("click Wave 1");
        Assert.Equal(0, Int("WaveIndex"));
        Run("wait 2");
        Assert.False(Active("Canvas/SelectWavePanel/LockedWaveMessage"));
    }

    [Fact]
    public void M11_StatesUpToTheUnlockedOneAreShown()
    {
        // LastStateUnlocked 3 shows states up to 3 and hides 4. Unlike waves, a state is stored as
        // its own number, so State 2 saves StateIndex 2.
        Launch(("Claimed", 1), ("Map2Unlocked", 1), ("Weapon1Unlocked", 1), ("LastStateUnlocked", 3), ("Bag", 7));
        Run("wait 4.5\nclick LaterButton\nclick StartButton\nclick JungleButton\nclick Weapon1NextButton\nclick BagNextButton");
        Assert.Equal("SelectInfinityPanel", Screen());
        Assert.True(Active("Canvas/SelectInfinityPanel/State 3"));
        Assert.False(Active("Canvas/SelectInfinityPanel/State 4"));
        Run("click State 2");
        Assert.Equal(2, Int("StateIndex"));
    }

    [Fact]
    public void M12_HuntSpendsEnergySlidesThenLoadsTheScene()
    {
        Claimed();
        // The hunt spends one of the 7 starting energy and disables the EventSystem, so Press
        // refuses every button until the scene changes. The loading panel is up after 3.5 seconds
        // and WaveMode has loaded 13 seconds later.
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton\nclick HuntButton");
        Assert.Equal(6, Int("Energy"));
        Assert.False(GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().enabled);
        Run("wait 3.5");
        Assert.Equal("LoadingPanel", Screen());
        Run("wait 13");
        Assert.Equal("WaveMode", Engine.ActiveScene);
    }

    [Fact]
    public void M12_NoEnergyShowsThePopup()
    {
        Claimed();
        // With 0 energy the hunt only shows the no-energy popup and the scene stays MainMenu.
        Prefs(("Energy", 0));
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton\nclick HuntButton");
        Assert.True(Active("Canvas/NoMoreEnergyPopup"));
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void M13_EnergyRefillsWhilePlayingAndForTheTimeAway()
    {
        Claimed();
        Prefs(("Energy", 5));
        // One unit refills after 300 seconds of play, taking 5 to 6. 60 seconds into the next
        // countdown the panel shows 03 or 04 minutes left, the pattern allowing for where the
        // second boundary falls.
        Run("wait 300.1");
        Assert.Equal(6, Int("Energy"));
        Run("click EnergyPlusButton\nwait 60");
        Assert.Matches(@"^0[34] : \d\d$", TextOf("Canvas/EnergyPanel/RefillTimeText"));
        // Time is a DateTime.ToBinary string. 2200 seconds away hold 7 whole 300 second refills,
        // so 2 stops at the cap of 7, while 700 seconds hold 2, so 2 becomes 4.
        Launch(("Claimed", 1), ("Energy", 2), ("Time", DateTime.Now.AddSeconds(-2200).ToBinary().ToString()));
        Assert.Equal(7, Int("Energy"));
        Launch(("Claimed", 1), ("Energy", 2), ("Time", DateTime.Now.AddSeconds(-700).ToBinary().ToString()));
        Assert.Equal(4, Int("Energy"));
        // Quitting 200 s into a countdown, then 100 s away, makes one refill.
        Launch(("Claimed", 1), ("Energy", 5));
        Run("wait 200\nquit");
        DateTime saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("Time")));
        // Shifting the saved time 100 seconds back gives the relaunch 100 seconds away.
        Launch(("Claimed", 1), ("Energy", 5), ("Time", saved.AddSeconds(-100).ToBinary().ToString()));
        Assert.Equal(6, Int("Energy"));
    }
}
