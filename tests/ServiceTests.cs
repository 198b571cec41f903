/*
 * Drives the game through HostTest helpers. Prefs seeds saved values. Run feeds a
 * newline-separated script of click, wait, key and drag commands and returns the log lines it
 * produced. Int, TextOf, Active and Screen read back saved values and UI state. Each test checks a
 * service path in one of two ways: by the log lines it writes, or by the saved values it leaves
 * unchanged or edits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs M20 to M25: leaderboard, store, ads, links, labels and the test keys.</summary>
public class ServiceTests : HostTest
{
    [Fact]
    public void M20_LeaderboardSubmitsOnlyAHigherScore()
    {
        Claimed();
        Prefs(("TOTAL_SCORE_KEY", 120));
        var log = Run("click LeaderboardButton");
        Assert.Equal(120, Int("last_leader_score"));
        Assert.Contains("Leaderboard hunt_score best 120", log);
        // The first run at 120 stores 120 as the best. This second run at 90 is lower, so no score
        // report is logged and the stored best stays 120.
        Prefs(("TOTAL_SCORE_KEY", 90));
        log = Run("click LeaderboardButton");
        Assert.DoesNotContain("report Score Finished Event ", log);
        Assert.Equal(120, Int("last_leader_score"));
    }

    [Fact]
    public void M21_StorePacksAreNotPaid()
    {
        Claimed();
        Prefs(("TOTAL_COIN_KEY", 10), ("SpinnerGame", 0));
        // One script buys a coin pack in the store, then opens the spinner mini game and buys a
        // spin pack. Neither purchase is paid, so coins stay at 10 and spins at 0.
        var log = Run("click StoreButton\nclick 75000_coins\nclick BackButton\nclick MiniGameButton\nclick SpinnerButton\nclick BuySpinButton");
        Assert.Contains("Purchase 75000_coins not paid", log);
        Assert.Contains("Purchase spinner_pack not paid", log);
        Assert.Equal((10, 0), (Int("TOTAL_COIN_KEY"), Int("SpinnerGame")));
    }

    [Fact]
    public void M22_AdsTakeTheirNoAdBranches()
    {
        Prefs(("videoindex", 1));
        var log = Run("wait 8.5\nclick Claimvideo");
        // After the 8.5 second wait, claiming the video with no ad to show leaves the coin reward
        // hidden.
        Assert.False(GameObject.Find("Canvas/RewardPanel 2/CoinReward").activeSelf);
        Run("click ClaimsButton\nclick LaterButton\nclick CoinsPlusButton\nclick FreeCoinVideo\nclick EarnFreeCoinsButton");
        log = Run("click VideoAd\nclick RateButton");
        Assert.Contains("No video ad loaded", log);
        // The earn panel still labels its reward as 1 Energy, while the coin total stays 0 because
        // no ad played.
        Assert.Equal("1 Energy", TextOf("Canvas/EarnFreeCoinsPanel/RewardText"));
        Assert.Equal(0, Int("TOTAL_COIN_KEY"));
    }

    [Fact]
    public void M23_LinksOpenTheirAddresses()
    {
        Claimed();
        var log = Run("click RateButton\nclick MoreButton\nclick FacebookButton\nclick TwitterButton");
        // Four link buttons are clicked, so exactly four OpenURL lines are expected, one per
        // button.
        Assert.Equal(4, log.Count(l => l.StartsWith("OpenURL ")));
        Assert.Contains("OpenURL https://www.facebook.com/", log);
        Assert.Contains("OpenURL https://twitter.com/", log);
    }

    [Fact]
    public void M24_LabelsFollowTheSavedValues()
    {
        Claimed();
        Prefs(("TOTAL_COIN_KEY", 42), ("TOTAL_SCORE_KEY", 7), ("Energy", 4), ("BulletStock", 11), ("LastLevelUnlocked", 2));
        Run("wait 0.1");
        // Energy is shown as the current value over 7, and the plus button is visible while energy
        // 4 is below that.
        Assert.Equal(("42", "7", "4 / 7"), (TextOf("Canvas/MainMenuPanel/CoinsContainer/CoinText"), TextOf("Canvas/MainMenuPanel/BestScore"), TextOf("Canvas/MainMenuPanel/EnergyContainer/EnergyText")));
        Assert.True(Active("Canvas/MainMenuPanel/EnergyContainer/PlusButton"));
        Run("click EnergyPlusButton");
        Assert.Equal("4 / 7", TextOf("Canvas/EnergyPanel/EnergyLabel"));
        Run("wait 2");
        Assert.False(GameObject.Find("Canvas/EnergyPanel/EnergyIndicator").activeSelf);
        Run("click BackButton\nclick StoreButton");
        Assert.Equal("42", TextOf("Canvas/InAppPurchasePanel/CoinsLabel"));
        Run("click BackButton\nclick BulletPlusButton");
        Assert.Equal("11", TextOf("Canvas/BulletPurchasePanel/StockText"));
        Run("click BackButton\nclick StartButton\nclick LakeButton");
        // With no grip upgrades saved, the level reads 0 / 3 and the upgrades-available marker is
        // shown.
        Assert.Equal("0 / 3", TextOf("Canvas/SelectWeapon1Panel/GripLevel"));
        Assert.True(Active("Canvas/SelectWeapon1Panel/UpgradesAvailable"));
        // Raising energy to the 7 shown in the label hides the plus button once the menu is shown
        // again.
        Prefs(("Energy", 7));
        Run("click BackButton\nclick BackButton");
        Assert.False(GameObject.Find("Canvas/MainMenuPanel/EnergyContainer/PlusButton").activeSelf);
    }

    [Fact]
    public void M24_ButtonsPlusMinusRotatorAndPointerMove()
    {
        Claimed();
        Prefs(("Energy", 5));
        GameObject start = GameObject.Find("Canvas/MainMenuPanel/StartButton");
        // Press puts the button in its pressed sprite and disables it. After 0.4 seconds it is
        // back to unpressed.
        start.GetComponent<Button>().Press();
        Assert.Equal("pressed", start.GetComponent<Image>().sprite.name);
        Assert.False(start.GetComponent<Button>().interactable);
        Run("wait 0.4");
        Assert.Equal("unpressed", start.GetComponent<Image>().sprite.name);
        Run("click BackButton\nclick EnergyPlusButton\nclick EnergyBuyButton");
        GameObject up = GameObject.Find("Canvas/EnergyConfirmPanel/EnergyUpButton");
        up.GetComponent<Button>().Press();
        Run("wait 0.1");
        Assert.Equal("plus", up.GetComponent<Image>().sprite.name);
        Run("wait 0.7\nclick BackButton\nclick BackButton\nclick StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton");
        // Wave 2 keeps its locked sprite both before and after it is clicked.
        Assert.Equal("lockedUnpressed", GameObject.Find("Canvas/SelectWavePanel/Wave 2").GetComponent<Image>().sprite.name);
        Run("click Wave 2");
        Assert.Equal("lockedUnpressed", GameObject.Find("Canvas/SelectWavePanel/Wave 2").GetComponent<Image>().sprite.name);
        Run("click HuntButton\nwait 3.5");
        // The icon's z rotation is sampled 0.5 seconds apart and must differ, showing it keeps
        // turning while loading.
        Quaternion before = GameObject.Find("Canvas/LoadingPanel/LoadingIcon").transform.rotation;
        Run("wait 0.5");
        Assert.NotEqual(before.z, GameObject.Find("Canvas/LoadingPanel/LoadingIcon").transform.rotation.z);
        Launch(("Claimed", 1), ("BoardGame", 1));
        Run("wait 4.5\nclick LaterButton\nclick MiniGameButton\nclick BoardButton\ndrag SwipeArea 100 -50");
        // A drag of 100, -50 puts the pointer at 740, 310. A further drag of 5000 leaves x at
        // 1280, so x does not pass 1280.
        Assert.Equal(new Vector3(740, 310, 0).ToString(), GameObject.Find("MiniGames/MiniCanvas/GunPointer").transform.position.ToString());
        Run("drag SwipeArea 5000 0");
        Assert.Equal(1280f, GameObject.Find("MiniGames/MiniCanvas/GunPointer").transform.position.x);
    }

    [Fact]
    public void M25_DeveloperKeysEditTheSavedProgress()
    {
        Claimed();
        Run("key F1\nkey F2\nkey I\nkey I\nkey O\nkey P");
        Assert.Equal((5000, 6, 1, 2), (Int("TOTAL_COIN_KEY"), Int("Energy"), Int("LastLevelUnlocked"), Int("LastStateUnlocked")));
        Run("key Space");
        Assert.Equal(0, Int("TOTAL_COIN_KEY"));
        var log = Run("key A");
        // The screenshot path is cut from the log line after its prefix and must exist on disk.
        string shot = log.First(l => l.StartsWith("Screenshot ")).Substring("Screenshot ".Length);
        Assert.True(File.Exists(shot));
        // On the wave screen, Insert raises the unlocked level from 1 to 2, F12 lifts it to 6, and
        // Delete removes the Energy key.
        Run("click StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton\nkey Insert");
        Assert.Equal(2, Int("LastLevelUnlocked"));
        Run("key F12");
        Assert.Equal(6, Int("LastLevelUnlocked"));
        Run("key Delete");
        Assert.False(PlayerPrefs.HasKey("Energy"));
    }

    [Fact]
    public void M25_LKeySlidesTheMenuIntoTheLoading()
    {
        Claimed();
        // With SceneName set to WaveMode, L shows the slide at once, and after 3.6 seconds the
        // loading panel is the current screen.
        Prefs(("SceneName", "WaveMode"));
        Run("key L");
        Assert.True(Active("Canvas/MainMenuPanel/Slide"));
        Run("wait 3.6");
        Assert.Equal("LoadingPanel", Screen());
    }
}
