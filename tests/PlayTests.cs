/*
 * Plays the hunting scenes through scripted input and checks wave setup, shooting and reloading,
 * wave results and unlocks, pause and restart, special ducks, infinity states and gun switching.
 * Each test starts a round with Hunt and the saved values it needs. It then shoots with Shoot and
 * Aim or runs script commands, and checks saved keys, Variable counters, the player and gun
 * objects, and which panels are active. Specials go through ShootSpecialDuck, which restarts until
 * one appears. The last test replays the sample session file line by line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs G1 to G7 of the play scenes, then the rules they rest on.</summary>
public class PlayTests : HostTest
{
    /// <summary>
    /// Counts only regular ducks that are still alive, so ducks already shot and special ducks are
    /// excluded from sizes and targets.
    /// </summary>
    static GameObject[] LiveDucks => GameObject.FindGameObjectsWithTag("Duck")
        .Where(d => d.GetComponent<Duck>().IsAlive && !d.GetComponent<Duck>().special).ToArray();

    /// <summary>
    /// The duck closest to the main camera is the easiest one to hit. First throws if no regular
    /// duck is alive.
    /// </summary>
    static GameObject Nearest => LiveDucks.OrderBy(d => Vector3.Distance(d.transform.position, Camera.main.transform.position)).First();

    [Fact]
    public void G1_WaveStartsWithItsTargetQueueGunAndHud()
    {
        Hunt(("LastLevelUnlocked", 2), ("Weapon1Range", 2));
        Assert.Equal(("WaveMode", "GamePlay"), (Engine.ActiveScene, Screen()));
        // Wave index 2 has a target of 7, split into 6 ducks in the air and 1 waiting in the
        // player's queue.
        Assert.Equal((7, 6, 1), (Variable.Target, LiveDucks.Length, ThePlayer.ducklist.Count));
        // Range level 2 gives the first gun a range of 30.
        Assert.Equal(30f, TheGun.range);
        Assert.True(Active("Canvas/HudPanel/Gun1Cover"));
        Assert.False(GameObject.Find("Canvas/HudPanel/Gun2Cover").activeSelf);
        // The HUD shows the chamber over the bag ("2/5") and ducks shot over the target ("0/7").
        Assert.Equal(("2/5", "0/7"), (TextOf("Canvas/HudPanel/BulletText"), TextOf("Canvas/HudPanel/DuckText")));
        Assert.Matches(@"^00:[45]\d$", TextOf("Canvas/HudPanel/TimeText"));
    }

    [Fact]
    public void G1_LastWaveCombinesThreeGroupsSixAtATime()
    {
        Hunt(("LastLevelUnlocked", 11));
        // The last wave's target of 25 is again capped at 6 in the air, with 25 − 6 = 19 queued.
        Assert.Equal((25, 6, 19), (Variable.Target, LiveDucks.Length, ThePlayer.ducklist.Count));
        Assert.InRange(ThePlayer.elapsed, 130f, 150f);
    }

    [Fact]
    public void G2_AShotDuckPaysAndTheLastRoundReloadsFromTheBag()
    {
        Hunt();
        Shoot(Nearest);
        Run("wait 0.5");
        // One regular duck pays 15 coins and 10 score, counts as killed, and uses one of the two
        // chambered rounds.
        Assert.Equal((15, 10, 1), (Int("CURRENT_COINS_KEY"), Int("CURRENT_SCORE_KEY"), Variable.Killed));
        Assert.Equal(1, Int("Ammo"));
        Run("wait 0.5");
        Shoot(Nearest);
        // Firing the last round starts a reload, and the fire and pause buttons are hidden until
        // it finishes.
        Assert.False(Active("Canvas/HudPanel/FireButton"));
        Assert.False(Active("Canvas/HudPanel/PauseButton"));
        Run("wait 2.5");
        Assert.True(Active("Canvas/HudPanel/FireButton"));
        // The reload moves 2 rounds from the bag into the chamber, so the bag goes from 5 to 3.
        Assert.Equal((2, 3), (Int("Ammo"), Int("Bag")));
        Assert.Equal(2, Variable.Killed);
    }

    [Fact]
    public void G2_AimingAtADuckLocksItAndTheSpecialShotKillsIt()
    {
        Hunt();
        GameObject duck = Nearest;
        // Aims at the duck for at most 110 frames, stopping as soon as the gun locks on.
        for (int i = 0; i < 110 && !TheGun.IsLocked; i++) Aim(duck, false);
        Assert.True(TheGun.IsLocked);
        Run("click FireButton\nwait 0.3");
        // Firing while locked switches to the special close-up camera.
        Assert.True(Active("SpecialCam"));
        Run("wait 6");
        Assert.False(duck.GetComponent<Duck>().IsAlive);
        // Once the close-up finishes, time runs at normal speed again.
        Assert.Equal(1f, Time.timeScale);
        // A locked duck that is gone before the shot reaches it ends the close-up.
        duck = Nearest;
        for (int i = 0; i < 110 && !TheGun.IsLocked; i++) Aim(duck, false);
        Run("click FireButton\nwait 0.6");
        // Destroys the locked duck while its shot is still travelling.
        Object.Destroy(duck);
        Run("wait 1");
        // Losing the target ends the close-up, restores timeScale to 1 and shows the crosshair
        // again.
        Assert.Equal((false, 1f, true), (Active("SpecialCam"), Time.timeScale, TheGun.showCrosshair));
    }

    [Fact]
    public void G2_ZoomNarrowsTheView()
    {
        Hunt();
        Run("click ZoomButton\nwait 1");
        Assert.True(Camera.main.fieldOfView < 60f);
    }

    [Fact]
    public void G2_AnEmptyBagWithTimeLeftAsksForCartridgesWhichAreBoughtAndTheRoundGoesOn()
    {
        Hunt(("Bag", 2), ("BulletStock", 0), ("TOTAL_COIN_KEY", 1000));
        // With only 2 rounds in the bag and no stock, two shots leave nothing to reload, which
        // brings up the cartridge popup while the round is still on.
        Run("wait 0.5\nclick FireButton\nwait 0.3\nclick FireButton\nwait 2.5");
        Assert.True(Active("Canvas/NoCartridgePopup"));
        Assert.Equal("GamePlay", Screen());
        Run("click GetCartridgesButton\nclick Bag1UpButton");
        Assert.True(Active("Canvas/BuyCartridgesPopup"));
        Run("click GetCartridgesButton1\nclick BulletPurchasedUpButton\nclick BulletPurchasedUpButton\nclick BulletPurchasedConfirmButton");
        // Two up-clicks buy 2 cartridges for 20 coins (1000 to 980).
        Assert.Equal((980, 2), (Int("TOTAL_COIN_KEY"), Int("BulletStock")));
        Run("click BulletsPurchasedOKButton");
        // The bag panel shows the 2 bought cartridges against a capacity of 7.
        Assert.Equal(("BagConfirmPanel", "2 / 7"), (Screen(), TextOf("Canvas/BagConfirmPanel/BagText")));
        Run("click BagNextButton\nwait 1.2");
        float elapsed = ThePlayer.elapsed;
        Run("wait 0.5");
        // The round starts again with the 2 cartridges in the bag and an empty chamber ("2/0").
        Assert.Equal(("GamePlay", true, "2/0"), (Screen(), ScreenManager.Started, TextOf("Canvas/HudPanel/BulletText")));
        Assert.True(Active("Canvas/HudPanel/FireButton") && Active("Canvas/HudPanel/PauseButton"));
        // A lower elapsed value half a second later shows the round timer is running again.
        Assert.True(ThePlayer.elapsed < elapsed);
        Assert.False(TheGun.IsBagEmpty);
    }

    [Fact]
    public void G2_ADuckReachingTheGroundAliveCountsAndComesBack()
    {
        Hunt();
        GameObject duck = Nearest;
        // Drops the duck to a height of 0.5, low enough to count as reaching the ground alive.
        duck.transform.position = new Vector3(duck.transform.position.x, 0.5f, duck.transform.position.z);
        Run("wait 0.1");
        // A duck that lands alive counts toward Killed, is hidden, and comes back within 5 s.
        Assert.Equal(1, Variable.Killed);
        Assert.False(duck.activeSelf);
        Run("wait 5");
        Assert.True(duck.activeSelf);
    }

    [Fact]
    public void G2_TwoDucksInOneShotPayTheBonus()
    {
        Hunt();
        Run("wait 0.5\nclick FireButton");
        // Killing two ducks right after a single shot pays a bonus of 10 coins.
        LiveDucks.Take(2).ToList().ForEach(d => d.GetComponent<Duck>().Die());
        Assert.Equal(10, Int("BONUS_COINS"));
    }

    [Fact]
    public void G3_WonWaveShowsStatsAddsTotalsUnlocksAndStartsTheNext()
    {
        Hunt(("TOTAL_COIN_KEY", 100));
        Shoot(Nearest);
        // Pressing C, then waiting, ends the round as won.
        Run("key C\nwait 5.1");
        Assert.Equal("SeasonCompletedMessage", Screen());
        // The result screen shows 1 bullet used, 1 duck and 15 coins.
        Assert.Equal(("1", "1", "15"), (TextOf("Canvas/SeasonCompletedMessage/States/BulletState"), TextOf("Canvas/SeasonCompletedMessage/States/DuckState"), TextOf("Canvas/SeasonCompletedMessage/States/CoinState")));
        // The round's coins and score are added to the totals (100 + 15 = 115), and the first wave
        // is unlocked.
        Assert.Equal((115, 10, 1), (Int("TOTAL_COIN_KEY"), Int("TOTAL_SCORE_KEY"), Int("LastLevelUnlocked")));
        // The next wave is queued with WaveIndex 1 and a target of 5.
        Assert.Equal((5, 1), (Variable.Target, Int("WaveIndex")));
        Run("click ContinueHunting\nkey C\nwait 5.5");
        Assert.Equal(2, Int("LastLevelUnlocked"));
        Assert.True(Active("Canvas/UpgradesAvailablePopup"));
    }

    [Fact]
    public void G3_OnlyTheNewestWaveUnlocksAndTheFourthOffersTheSecondGun()
    {
        Hunt(("LastLevelUnlocked", 3));
        Run("key C\nwait 5.5");
        // Winning the newest wave unlocks the next one (3 to 4) and offers the second gun.
        Assert.Equal(4, Int("LastLevelUnlocked"));
        Assert.True(Active("Canvas/Gun2AvailablePopup"));
        Launch(("Claimed", 1), ("Bag", 7), ("LastLevelUnlocked", 4), ("Weapon1Unlocked", 1));
        // Replays wave 1 from the menu with four waves already unlocked. The 16 s wait lets the
        // round get under way before it is won.
        Run("wait 4.5\nclick LaterButton\nclick StartButton\nclick LakeButton\nclick Weapon1NextButton\nclick BagNextButton\nclick Wave 1\nclick HuntButton\nwait 16\nkey C\nwait 5.5");
        Assert.Equal("SeasonCompletedMessage", Screen());
        // Winning an older wave leaves LastLevelUnlocked unchanged.
        Assert.Equal(4, Int("LastLevelUnlocked"));
        Assert.Equal((1, 5), (Int("WaveIndex"), Variable.Target));
    }

    [Fact]
    public void G3_TheTwelfthWaveShowsAllSeasonsOnceThenTheWaveChoice()
    {
        Hunt(("LastLevelUnlocked", 11));
        Run("key C\nwait 5.1");
        Assert.True(Active("Canvas/AllSeasonsCompletedMessage"));
        // The final wave does not raise LastLevelUnlocked past 11. It sets lastplayed and, after
        // the all-seasons message, moves on to the wave choice.
        Assert.Equal((11, 1), (Int("LastLevelUnlocked"), Int("lastplayed")));
        Run("wait 3.1");
        Assert.Equal("SelectWavePanel", Screen());
    }

    [Fact]
    public void G3_TimeUpFailsAndPastWaveFourOffersTheGunUpdate()
    {
        Hunt();
        // After 46 s the first wave's time has run out, so the round fails and nothing is
        // unlocked.
        Run("wait 46");
        Assert.Equal("GameOverPanel", Screen());
        Assert.Equal(0, Int("LastLevelUnlocked"));
        Hunt(("LastLevelUnlocked", 4));
        // The fifth wave runs out of time within 82 s, and failing there offers the gun update.
        Run("wait 82");
        Assert.Equal("WeaponUpdatePopup", Screen());
        Run("click WeaponUpdateButton");
        Assert.Equal("Weapon1Update", Screen());
    }

    [Fact]
    public void G3_FourCrowHitsFailTheRound()
    {
        // A bag of 20 gives enough rounds for four crow shots and the reloads between them.
        Hunt(("Bag", 20));
        foreach (string name in new[] { "Crow 1", "Crow 2", "Crow 3", "Crow 4" })
        {
            GameObject crow = GameObject.Find(name);
            Shoot(crow);
            Run("wait 0.6");
            Assert.False(crow.GetComponent<ActivityCrow>().IsAlive);
            // The first crow hit shows the warning.
            if (name == "Crow 1") Assert.True(Active("Canvas/WarningMessage"));
            Run("wait 2.5");
        }
        Assert.Equal("GameOverPanel", Screen());
        // The fourth hit fails the round and resets the shared warning counter to 0.
        Assert.Equal(0, ActivityCrow.WarningCounter);
    }

    [Fact]
    public void G4_PauseFreezesDucksAndResumeLetsThemGo()
    {
        Hunt();
        Run("click PauseButton");
        Assert.Equal(("PausedPanel", false), (Screen(), ScreenManager.Started));
        // Pausing makes every live duck's rigidbody kinematic so the ducks stop moving, and
        // resuming makes them dynamic again.
        Assert.True(LiveDucks.All(d => d.GetComponent<Rigidbody>().isKinematic));
        Run("click ResumeButton");
        Assert.Equal(("HudPanel", true), (Screen(), ScreenManager.Started));
        Assert.True(LiveDucks.All(d => !d.GetComponent<Rigidbody>().isKinematic));
    }

    [Fact]
    public void G4_RestartCostsEnergyAndMenuKeepsTheRoundsCoins()
    {
        Hunt(("Energy", 2));
        Shoot(Nearest);
        Run("wait 0.5\nclick PauseButton\nclick RestartButton");
        WaitForScene();
        Run("wait 1.5");
        // Starting the round and then restarting it each take one energy (2 to 0). The 15 coins
        // already won are kept in the total.
        Assert.Equal((0, 15), (Int("Energy"), Int("TOTAL_COIN_KEY")));
        Assert.Equal(("WaveMode", "GamePlay"), (Engine.ActiveScene, Screen()));
        Run("click PauseButton\nclick RestartButton");
        // At zero energy, restarting shows the no-energy popup instead of reloading.
        Assert.True(Active("Canvas/NoMoreEnergyPopup"));
        Run("click InactiveButton\nclick ResumeButton\nwait 0.5");
        Shoot(Nearest);
        Run("wait 2.5\nclick PauseButton\nclick MenuButton");
        WaitForScene();
        // Going to the menu after a second kill banks its coins too: 15 + 15 = 30.
        Assert.Equal(("MainMenu", 30), (Engine.ActiveScene, Int("TOTAL_COIN_KEY")));
    }

    [Fact]
    public void G4_ContinueLeadsToTheWaveButtonsWhichStartTheirWave()
    {
        Hunt(("LastLevelUnlocked", 5));
        Run("key C\nwait 5.1\nclick ContinueButton\nwait 0.1");
        Assert.Equal("SelectWavePanel", Screen());
        // Button "3" starts the wave with WaveIndex 2, because the labels count from 1. That wave
        // has a target of 7.
        Run("click 3");
        Assert.Equal((2, 7), (Int("WaveIndex"), Variable.Target));
        Run("click 8");
        // Button 8 is past the unlocked waves, so only the locked message appears.
        Assert.True(Active("Canvas/SelectWavePanel/LockedWaveMessage"));
        Run("click GamePlayHuntButton");
        WaitForScene();
        // After the wave scene loads, Energy is 5, and the chosen wave and target are kept.
        Assert.Equal((5, 2, 7), (Int("Energy"), Int("WaveIndex"), Variable.Target));
    }

    [Fact]
    public void G4_UnlockPopupsGoHomeToTheRightPanelOrBackToTheHunt()
    {
        Hunt(("LastLevelUnlocked", 1));
        Run("key C\nwait 5.5\nclick ContinueHuntingGunUpgrade");
        Assert.False(Active("Canvas/UpgradesAvailablePopup"));
        Hunt(("LastLevelUnlocked", 1));
        Run("key C\nwait 5.5\nclick GunUpgradeWave2");
        WaitForScene();
        // Choosing the gun upgrade goes to the main menu's first-gun panel and clears
        // GunUpgradeWave2.
        Assert.Equal(("MainMenu", "SelectWeapon1Panel", 0), (Engine.ActiveScene, Screen(), Int("GunUpgradeWave2")));
        Hunt(("LastLevelUnlocked", 3), ("Map2Unlocked", 0));
        Run("key C\nwait 5.5\nclick ContinueLocationUnlock");
        Assert.False(Active("Canvas/Gun2AvailablePopup"));
        Hunt(("LastLevelUnlocked", 3));
        Run("key C\nwait 5.5\nclick LocationUnlockWave4");
        WaitForScene();
        // The location button opens the mode choice, and the weapon button opens the second gun's
        // confirm panel.
        Assert.Equal(("MainMenu", "SelectModePanel"), (Engine.ActiveScene, Screen()));
        Hunt(("LastLevelUnlocked", 3));
        Run("key C\nwait 5.5\nclick WeaponUnlockWave4");
        WaitForScene();
        Assert.Equal(("MainMenu", "SelectWeapon2ConfirmPanel"), (Engine.ActiveScene, Screen()));
    }

    /// <summary>Hunts until a special duck comes (two rounds in five), and shoots it.</summary>
    GameObject ShootSpecialDuck(params (string key, object value)[] values)
    {
        // A bag of 20 and 7 energy cover the restarts. The caller's values come after these
        // defaults in the list.
        Hunt(new (string, object)[] { ("Bag", 20), ("Energy", 7) }.Concat(values).ToArray());
        Run("wait 7.1");
        // Tries at most six restarts, 7.1 s each, until a board or balloon special duck is active.
        for (int i = 0; i < 6 && !Active("SpecialDuck/BoardDuck") && !Active("SpecialDuck/BalloonDuck"); i++)
        {
            Run("click PauseButton\nclick RestartButton");
            WaitForScene();
            Run("wait 7.1");
        }
        GameObject special = Active("SpecialDuck/BoardDuck") ? GameObject.Find("SpecialDuck/BoardDuck") : GameObject.Find("SpecialDuck/BalloonDuck");
        Shoot(special);
        Run("wait 0.5");
        return special;
    }

    [Fact]
    public void G5_SpecialDuckOpensTheRewardedGameAndACrowWarns()
    {
        GameObject special = ShootSpecialDuck();
        // The special duck's tag names a saved key, and shooting the duck sets that key to 1.
        Assert.Equal(1, Int(special.tag));
        Assert.Equal(("RewardedGame Popup", false), (Screen(), ScreenManager.Started));
        Run("click PlayRewardedGame");
        Assert.Equal("MiniGame", Screen());
        // Accepting the reward switches to the mini-game camera, and going back turns it off and
        // resumes the round.
        Assert.True(GameObject.Find("MiniGames/MiniCamera").GetComponent<Camera>().enabled);
        Run("click BackFromMiniGame");
        Assert.Equal(("HudPanel", true), (Screen(), ScreenManager.Started));
        Assert.False(GameObject.Find("MiniGames/MiniCamera").GetComponent<Camera>().enabled);
        Run("wait 1.5");
        GameObject crow = GameObject.Find("Crow 2");
        float height = crow.transform.position.y;
        Shoot(crow);
        Run("wait 1");
        Assert.True(Active("Canvas/WarningMessage"));
        // The shot crow falls more than 0.5 units within a second.
        Assert.True(crow.transform.position.y < height - 0.5f);
        Assert.Equal(1, ActivityCrow.WarningCounter);
    }

    [Fact]
    public void G6_InfinityStateSendsFlocksThatTheWhistleTurnsAway()
    {
        Hunt(("Map2Unlocked", 1), ("StateIndex", 2), ("LastStateUnlocked", 2));
        // With the second map unlocked and state 2 chosen, the round loads InfinityMode with a
        // target of 20.
        Assert.Equal(("InfinityMode", 20), (Engine.ActiveScene, Variable.Target));
        Assert.Equal(100f, GameObject.Find("Player").transform.position.x);
        // State 2 places the player at x = 100 and points the duck manager at that route's Point
        // 2.
        Assert.Equal(GameObject.Find("Routes (2)/Point 2"), GameObject.Find("DuckManager").GetComponent<DuckManager>().lake);
        Run("wait 3.1");
        GameObject flock = GameObject.FindWithTag("Group");
        Assert.NotNull(flock);
        Assert.True(Active("Canvas/DucksApproachingMessage"));
        Assert.True(Active("Canvas/HudPanel/WhistleButton"));
        Run("wait 2\nclick WhistleButton");
        // Using the whistle disables its button, and the flock is gone after the next 15 s.
        Assert.False(GameObject.Find("Canvas/HudPanel/WhistleButton").GetComponent<Button>().interactable);
        Run("wait 15");
        // Asserting on the object itself uses Unity's overloaded bool, which is false once the
        // object is destroyed.
        Assert.False(flock);
        float before = ThePlayer.elapsed;
        Run("wait 3.5");
        Shoot(Nearest);
        Run("wait 0.5");
        Assert.Equal(1, Variable.Killed);
        // In this mode elapsed is higher after the shot than before it, unlike the wave timer
        // checked earlier.
        Assert.True(ThePlayer.elapsed > before);
    }

    [Fact]
    public void G6_AWonStateUnlocksTheNextAndGStateRestartsAState()
    {
        Hunt(("Map2Unlocked", 1), ("TOTAL_SCORE_KEY", 5));
        Run("key C\nwait 5.1");
        Assert.Equal("StateCompletedMessage", Screen());
        // Winning state 1 unlocks state 2, selects it, and sets its target of 20.
        Assert.Equal((2, 2, 20), (Int("LastStateUnlocked"), Int("StateIndex"), Variable.Target));
        Run("click ContinueButton\nwait 0.1\nclick GState 1");
        // GState 1 selects state 1 with a target of 10 and leaves no flock in the scene.
        Assert.Equal((1, 10), (Int("StateIndex"), Variable.Target));
        Assert.Null(GameObject.FindWithTag("Group"));
        int energy = Int("Energy");
        Run("click GamePlayHuntButton");
        WaitForScene();
        // Hunting from the panel takes one energy and keeps the state choice.
        Assert.Equal(("InfinityMode", energy - 1, 1, 10), (Engine.ActiveScene, Int("Energy"), Int("StateIndex"), Variable.Target));
        // The last state, won, stops the round.
        Hunt(("Map2Unlocked", 1), ("StateIndex", 26), ("LastStateUnlocked", 26));
        var log = Run("key C\nwait 1");
        Assert.False(ScreenManager.Started);
        // Winning state 26 stops the round and logs its pass event exactly once.
        Assert.Single(log, l => l.StartsWith("Analytics L2_W26_pass"));
    }

    [Fact]
    public void G7_GunsSwitchAndCycle()
    {
        Hunt(("WeaponIndex", 1), ("Weapon2Magazine", 2), ("Weapon2Unlocked", 1), ("Bag1", 1));
        // The second gun starts selected, with 9 rounds chambered when Weapon2Magazine is 2.
        Assert.Equal((1, 9), (ThePlayer.gunManager.gunIndex, TheGun.chamber));
        Assert.True(Active("Canvas/HudPanel/Gun2Cover"));
        Run("click SwitchGunButton");
        Assert.Equal(0, ThePlayer.gunManager.gunIndex);
        Assert.True(Active("Player/Guns/Gun1"));
        // Switching makes the first gun active and plays its Pick animation. A second switch goes
        // back to index 1.
        Assert.True(GameObject.Find("Player/Guns/Gun1").GetComponent<Animation>().IsPlaying("Pick"));
        Assert.False(Active("Player/Guns/Gun2"));
        Run("click SwitchGunButton");
        Assert.Equal(1, ThePlayer.gunManager.gunIndex);
    }

    [Fact]
    public void M18_TheRewardedDuckGameScoresFivePerDuckAndGivesItsTierPrize()
    {
        ShootSpecialDuck(("BalloonGame", 1));
        int plays = Int("BalloonGame"), energy = Int("Energy");
        Run("click PlayRewardedGame\nclick BalloonButton");
        // Opening the balloon game from the reward popup spends one play.
        Assert.Equal(plays - 1, Int("BalloonGame"));
        Transform game = GameObject.Find("DuckGame").transform, duck = null;
        for (int i = 0; i < 500 && duck == null; i++, Engine.Frame())
            duck = Enumerable.Range(0, game.childCount).Select(game.GetChild).FirstOrDefault(d => Mathf.Abs(d.position.x) < 5f);
        Camera camera = GameObject.Find("MiniGames/MiniCamera").GetComponent<Camera>();
        Transform pointer = GameObject.Find("MiniGames/MiniCanvas/GunPointer").transform;
        Vector3 from = duck.position;
        Engine.Frame();
        // Measures the duck's movement over one frame and aims two frames of that movement ahead
        // of where it is now.
        Vector3 at = duck.position + (duck.position - from) * 2;
        // Converts the lead point to screen pixels relative to the mini camera, using the same
        // 10-unit-tall 1280×720 view.
        float x = (at.x - camera.transform.position.x) / (10f * 1280 / 720) * 1280 + 640, y = (at.y - camera.transform.position.y) / 10f * 720 + 360;
        // Drags by the gap from the gun pointer to the lead point. Invariant formatting keeps a
        // dot as the decimal mark under any culture.
        Run(System.FormattableString.Invariant($"drag SwipeArea {x - pointer.position.x} {y - pointer.position.y}\nclick BalloonFireButton"));
        Assert.Equal("5", TextOf("MiniGames/MiniCanvas/BalloonCanvas/ScoreText"));
        Run("wait 30");
        // A score of 5 gives the 2-energy prize.
        Assert.Equal("You Got 2 Energy", TextOf("MiniGames/RewardPopup/RewardText"));
        Assert.Equal(energy + 2, Int("Energy"));
    }

    [Fact]
    public void Example_TheReadmeSessionWinsTheFirstWaveAndGoesHome()
    {
        // Feeds each line of the sample session to Game.Run. The session ends at the main menu
        // with 45 coins and the first wave unlocked.
        foreach (string line in System.IO.File.ReadAllLines("../../../../host/example.txt")) Game.Run(line);
        Assert.Equal(("MainMenu", 45, 1), (Engine.ActiveScene, Int("TOTAL_COIN_KEY"), Int("LastLevelUnlocked")));
    }
}
