/*
 * Drives the mini-game menu, the spinner, board and balloon games and the prize helpers through
 * scripted sessions, then reads back saved keys, HUD texts and which objects are active. Most
 * tests enter through OpenMiniGames, which launches with the given saved values and clicks through
 * to the menu. Script commands are newline-separated and run in order, so each click relies on the
 * screen the one before it left.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs M14 to M19: the mini-game menu, the spinner, board and balloon games, prizes.</summary>
public class MiniGameTests : HostTest
{
    /// <summary>
    /// Appends Claimed = 1 after the caller's values, so a caller's own Claimed entry comes first
    /// in the list. The 4.5 s wait lets the startup screen reach LaterButton before the clicks.
    /// </summary>
    void OpenMiniGames(params (string key, object value)[] values)
    {
        Launch(values.Concat(new (string, object)[] { ("Claimed", 1) }).ToArray());
        Run("wait 4.5\nclick LaterButton\nclick MiniGameButton");
    }

    [Fact]
    public void M14_MenuShowsCountersAndRefusesGamesWithoutPlays()
    {
        // SpinDate is set to now, so no free spin is due and all three counters stay at zero.
        OpenMiniGames(("SpinnerGame", 0), ("SpinDate", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")));
        Run("wait 0.1");
        Assert.Equal(("0", "0", "0"), (TextOf("Canvas/MiniGame/SpinText"), TextOf("Canvas/MiniGame/BoardText"), TextOf("Canvas/MiniGame/BalloonText")));
        // With the spin date just stamped, the countdown to the next free spin starts just under a
        // full day, so only the seconds are left open.
        Assert.Matches(@"^23:59:\d\d$", TextOf("Canvas/MiniGame/Clock/TimeText"));
        Run("click SpinnerButton");
        // With no plays left, the spinner offers its purchase popup, while the board and balloon
        // buttons show the shared MiniGamePopup.
        Assert.True(Active("Canvas/MiniGame/SpinnerIAPpopup"));
        Run("click OKButton\nclick BoardButton");
        Assert.True(Active("Canvas/MiniGame/MiniGamePopup"));
        Run("click OKButton\nclick BalloonButton");
        Assert.True(Active("Canvas/MiniGame/MiniGamePopup"));
    }

    [Fact]
    public void M14_ADayAfterTheLastSpinDateAFreeSpinIsAdded()
    {
        // A date 25 hours back is over a day old, so opening the menu raises SpinnerGame from 0 to
        // 1.
        OpenMiniGames(("SpinnerGame", 0), ("SpinDate", DateTime.Now.AddHours(-25).ToString("MM/dd/yyyy HH:mm:ss")));
        Assert.Equal(1, Int("SpinnerGame"));
        Run("wait 0.1");
        Assert.Equal("1", TextOf("Canvas/MiniGame/SpinText"));
        // On a day-first device the saved date reads the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // The date is written with the invariant culture, as it is saved, and read while the
            // current culture is day-first. A parse that followed the device culture could swap
            // day and month or fail.
            OpenMiniGames(("SpinnerGame", 0), ("SpinDate", DateTime.Now.AddHours(-25).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            Assert.Equal(1, Int("SpinnerGame"));
            Launch(("Claimed", 1));
            // The clock again starts just under a day, which shows the date was read as a full
            // timestamp under the day-first culture.
            Run("wait 4.5\nclick LaterButton\nclick MiniGameButton\nwait 0.1");
            Assert.Matches(@"^23:59:\d\d$", TextOf("Canvas/MiniGame/Clock/TimeText"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void M15_SpinnerUsesASpinAndTheSwipeDecidesThePrize()
    {
        Run("wait 8.5\nclick ClaimsButton\nclick SpinNowButton");
        // Opening the spinner spends the single spin (1 to 0) and sets Swippopup, which shows the
        // swipe hint.
        Assert.Equal((0, 1), (Int("SpinnerGame"), Int("Swippopup")));
        Assert.True(Active("MiniGames/MiniCanvas/SpinnerCanvas/SwipePopup"));
        Run("drag SpinnerGame 0 300\ndrag SpinnerGame 300 0");
        // After the two drags the spinner speed is about 200 less 0.5, compared to one decimal
        // place.
        Assert.Equal(200f - 0.5f, GameObject.Find("SpinnerGame").GetComponent<Spinner>().speed, 1);
        // Waiting 10.5 s lets the wheel stop, and this swipe lands on the full-range gun prize.
        Run("wait 10.5");
        Assert.Equal(1, Int("fullrangegun"));
        Assert.Equal("You Got Full Range Gun For Limited Time", TextOf("MiniGames/RewardPopup/RewardText"));
        Run("click CollectButton");
        Assert.Equal("MainMenuPanel", Screen());
        Assert.True(Active("Canvas"));
        Assert.False(Active("MiniGames/MiniCanvas"));
    }

    [Fact]
    public void M15_QuittingTheSpinnerPausesThenReturns()
    {
        Run("wait 8.5\nclick ClaimsButton\nclick SpinNowButton\nclick QuitButton");
        // The quit popup pauses the game by setting timeScale to 0, and both cancelling and
        // proceeding must restore it to 1.
        Assert.Equal(0f, Time.timeScale);
        Run("click CancelQuitButton");
        Assert.Equal(1f, Time.timeScale);
        Run("click QuitButton\nclick ProceedQuitButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("Canvas"));
        Assert.False(Active("MiniGames/SpinnerGame"));
    }

    [Fact]
    public void M16_BoardTakesOneShotAndGivesTheHitRingsPrize()
    {
        OpenMiniGames(("BoardGame", 1));
        Run("click BoardButton");
        // Entering the board spends its one play (1 to 0), and the bullet HUD shows that single
        // shot.
        Assert.Equal((0, "1"), (Int("BoardGame"), TextOf("MiniGames/MiniCanvas/BoardCanvas/BulletText")));
        var log = Run("key F\nwait 1.1");
        Assert.Equal("0", TextOf("MiniGames/MiniCanvas/BoardCanvas/BulletText"));
        Assert.StartsWith("You Got", TextOf("MiniGames/RewardPopup/RewardText"));
        // The shot logs an analytics event whose name starts with BRD_.
        Assert.Contains(log, l => l.StartsWith("Analytics BRD_"));
        Run("click QuitButton");
        // Once the only bullet is used, QuitButton closes the game directly instead of opening the
        // quit popup.
        Assert.False(Active("MiniGames/MiniCanvas/BoardCanvas/QuitPopup"));
    }

    [Fact]
    public void M16_ABoardShotBesideTheBoardMisses()
    {
        OpenMiniGames(("BoardGame", 1));
        // A 600-pixel sideways drag aims off the board, so the shot ends in the no-reward popup.
        Run("click BoardButton\ndrag SwipeArea 600 0\nclick BoardFireButton\nwait 1");
        Assert.Equal("Shot Missed", TextOf("MiniGames/NoRewardPopup/NoRewardText"));
        Run("click OKButton");
        Assert.True(Active("Canvas/MiniGame"));
    }

    [Fact]
    public void M17_BalloonsScoreByColourAndTheScoreTierGivesAPrize()
    {
        OpenMiniGames(("BalloonGame", 1), ("Energy", 3));
        Run("click BalloonButton\nwait 1");
        Assert.Equal(0, Int("BalloonGame"));
        Transform balloon = GameObject.Find("BalloonGame").transform.GetChild(0);
        // Aims 5 × Engine.FrameStep above the balloon's current position, to cover how far it
        // rises before the shot lands.
        Vector3 at = balloon.position + new Vector3(0, 5f * Engine.FrameStep, 0);
        // Turns the world point into a drag offset from screen centre, assuming a view 10 units
        // tall and 10 × 1280 / 720 ≈ 17.8 units wide on a 1280×720 screen centred on the origin.
        // For example, x = 4.44 gives (0.25 + 0.5) × 1280 − 640 = 320 px.
        float dx = (at.x / (10f * 1280 / 720) + 0.5f) * 1280 - 640, dy = (at.y / 10f + 0.5f) * 720 - 360;
        // Red scores 10, blue 5, yellow 1, and any other tag 0.
        int points = balloon.tag == "RedBalloon" ? 10 : balloon.tag == "BlueBalloon" ? 5 : balloon.tag == "YellowBalloon" ? 1 : 0;
        Run($"drag SwipeArea {dx} {dy}\nclick BalloonFireButton");
        Assert.Equal(points.ToString(), TextOf("MiniGames/MiniCanvas/BalloonCanvas/ScoreText"));
        Run("wait 32");
        // After the 32 s round, any score gives a two-energy prize (3 to 5), and a zero score
        // leaves Energy at 3.
        Assert.Equal(points > 0 ? 5 : 3, Int("Energy"));
    }

    [Fact]
    public void M19_PrizesAddToTheirKeysAndTheBagPrizeRaisesTheLevel()
    {
        Claimed();
        Prefs(("Energy", 1), ("TOTAL_COIN_KEY", 10), ("BulletStock", 5), ("SpinnerGame", 0), ("BagUpgrade", 0));
        PrizeDistribution prizes = PrizeDistribution.instance;
        // Each prize adds to its key: Energy 1 + 2 = 3, coins 10 + 250 = 260, BulletStock 5 + 20 =
        // 25, and SpinnerGame 0 + 1 = 1.
        prizes.energyprize(2);
        prizes.coinsprize(250);
        prizes.cartridgesprize(20);
        prizes.spinprize(1);
        prizes.bagprize(1);
        Assert.Equal((3, 260, 25, 1), (Int("Energy"), Int("TOTAL_COIN_KEY"), Int("BulletStock"), Int("SpinnerGame")));
        Assert.Equal((1, 20, 1), (Int("BagUpgrade"), Int("BagCapacity"), Int("Index")));
        // A second bag prize leaves BagUpgrade at 1, so the level does not climb past its first
        // step here.
        prizes.bagprize(2);
        Assert.Equal(1, Int("BagUpgrade"));
        // The reward popup shows the last prize given, the bag prize of 2.
        Run("wait 1.1");
        Assert.Equal("You Got 2 Capacity Of Cartridges Bag", TextOf("MiniGames/RewardPopup/RewardText"));
    }

    [Fact]
    public void M19_BoostsRollBackAtTheRoundResultAndTheBagsExtraGoesToTheStock()
    {
        Claimed();
        Prefs(("BagCapacity", 15), ("Index", 0), ("BagUpgrade", 0), ("Bag", 10), ("BulletStock", 0));
        // The full bag boost sets BagCapacity to 100 and Index to 3.
        PrizeDistribution.instance.fullupdatedbag();
        Assert.Equal((100, 3), (Int("BagCapacity"), Int("Index")));
        Prefs(("Bag", 80));
        PrizeDistribution.instance.checkbag();
        // At the round result the boost is undone: capacity goes back to 15, and the 80 cartridges
        // are split into 15 in the bag and 80 − 15 = 65 in BulletStock.
        Assert.Equal((15, 0, 15, 65), (Int("BagCapacity"), Int("Index"), Int("Bag"), Int("BulletStock")));
        PrizeDistribution.instance.fullgripgun();
        PrizeDistribution.instance.fullcapacitygun();
        // The grip boost ends at 0 and the capacity boost is set to 1, with Weapon2Magazine at 5
        // and Weapon1Grip at 0.
        Assert.Equal((0, 1), (Int("fullgripgun"), Int("fullcapacitygun")));
        Assert.Equal((0, 5), (Int("Weapon1Grip"), Int("Weapon2Magazine")));
    }
}
