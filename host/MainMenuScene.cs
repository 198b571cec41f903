// The start: builds the MainMenu scene (build index 0) with only what its scripts use: the
// objects they find by name, path, tag or child index, the fields they dereference, and each
// button with its id, dependencies and click wiring. Art, sound and clips are placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the menu in one pass. Many objects are created inside argument lists or setters, so
/// creation order, and with it sibling order, follows the evaluation order of the code.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        Begin();
        // These strings are object names, not references: "Canvas", "SplashPanel" and
        // "MainMenuPanel" must stay equal to the names given to the objects built below.
        Add<ScreenManager>(Root("ScreenManager"), s => { s.canvas = "Canvas"; s.splash = "SplashPanel"; s.trigger = "MainMenuPanel"; s.lifeTime = 4f; });
        // Kept in a local because its text label only exists once the EnergyPanel is built further
        // down.
        LiveTime liveTime = Add<LiveTime>(Root("LiveTime"), l => l.refillTime = 300);
        // Reads the same DataList.TOTAL_SCORE key that the BestScore label's MonitorScore shows.
        Add<Leaderboard>(Root("Leaderboard"), l => { l.leaderboard_id = "hunt_score"; l.scorepref = DataList.TOTAL_SCORE; });
        Add<PrizeDistribution>(Root("PrizeDistribution"));
        Add<AudioSource>(Root("BackgroundMusic"));
        Add<EventSystem>(Root("EventSystem"));
        GameObject mainCamera = Root("Main Camera");
        // The MainCamera tag is what Unity's Camera.main looks for.
        mainCamera.tag = "MainCamera";
        Add<Camera>(mainCamera);
        GameObject transitions = Root("TransitionManager");
        Add<AudioSource>(transitions);
        // Transitions is the SceneKit static that the scene builders share, and each scene build
        // overwrites it.
        Transitions = Add<TransitionManager>(transitions);
        GameObject social = Root("Social");
        Add<FacebookIntegration>(social, f => f.pageUrl = "https://www.facebook.com/");
        Add<TwitterIntegration>(social, t => t.pageUrl = "https://twitter.com/");
        GameObject developer = Root("Developer");
        Add<Developer>(developer);
        Add<Screenshot>(developer);

        // Built inactive and passed as a dependency to the HuntButton and ProceedButton buttons.
        GameObject background = Root("Background", false);
        Slides(background);

        GameObject canvas = Root("Canvas");
        // Inactive at build time; ScreenManager refers to it only by the name "SplashPanel".
        Child(canvas, "SplashPanel", false);

        // The main menu: child 2 is the mover that the L key slides.
        GameObject main = Child(canvas, "MainMenuPanel");
        Add<Escape>(main);
        GameObject coins = Child(main, "CoinsContainer");
        Text coinText = Label(coins, "CoinText");
        Text scoreText = Label(coins, "ScoreText");
        Button(coins, "CoinsPlusButton");
        GameObject energy = Child(main, "EnergyContainer");
        Text energyText = Label(energy, "EnergyText");
        GameObject energyPlus = Button(energy, "EnergyPlusButton");
        // Renamed after creation, so the object's name differs from the id passed to Button; the
        // same object goes to CoinReload as energyPlusButton.
        energyPlus.name = "PlusButton";
        // Created after CoinsContainer and EnergyContainer, so it is child 2 of MainMenuPanel; a
        // new child placed before it would move that index.
        Slides(Child(main, "Slide", false));
        GameObject setting = Button(main, "SettingButton");
        // Plain buttons with no dependencies and no listener of their own.
        foreach (string id in new[] { "StartButton", "ExitButton", "StoreButton", "ShareButton", "MiniGameButton",
            "LeaderboardButton", "RateButton", "MoreButton", "FacebookButton", "TwitterButton", "BulletPlusButton" })
            Button(main, id);
        // Added after the three labels and the plus button exist, because the setter hands them
        // over.
        Add<CoinReload>(main, c => { c.coinText = coinText; c.scoreText = scoreText; c.energyText = energyText; c.energyPlusButton = energyPlus; });
        Add<MonitorEnergyPlusButton>(main);
        // Label returns the Text, and the MonitorScore sits on that label's object and reads its
        // own Text.
        Add<MonitorScore>(Label(main, "BestScore").gameObject, m => { m.text = m.GetComponent<Text>(); m.data = DataList.TOTAL_SCORE; });

        GameObject sound = Panel(canvas, "SoundPanel");
        foreach (string id in new[] { "Sound", "Music" })
        {
            // Each id is used for two buttons that differ only in the names set here, so a click
            // by id reaches whichever active one is found first, while the On/Off names pick one
            // exactly.
            Button(sound, id).name = id + "OnButton";
            Button(sound, id).name = id + "OffButton";
        }
        // Copied to a local so the slider listeners keep this scene's manager even after another
        // build reassigns Transitions.
        TransitionManager manager = Transitions;
        Slider soundSlider = Add<Slider>(Child(sound, "SoundSlider"));
        // The listener ignores the new float and passes the Slider itself.
        soundSlider.onValueChanged.AddListener(v => manager.soundslider(soundSlider));
        Slider musicSlider = Add<Slider>(Child(sound, "MusicSlider"));
        musicSlider.onValueChanged.AddListener(v => manager.musicslider(musicSlider));

        GameObject mode = Panel(canvas, "SelectModePanel");
        // Arguments are evaluated first, so LakeLock and LakePrice are created under the panel
        // before LakeButton and come before it among the siblings.
        GameObject lake = Button(mode, "LakeButton", Child(mode, "LakeLock"), Child(mode, "LakePrice"));
        GameObject jungle = Button(mode, "JungleButton", Child(mode, "JungleLock"), Child(mode, "JunglePrice"));
        Add<ModeUnlocking>(mode, m => { m.lake = lake; m.jungle = jungle; });

        // Starts inactive, unlike most panels here.
        GameObject exit = Panel(canvas, "ExitPanel", false);
        Button(exit, "YesButton");
        Button(exit, "NoButton");

        GameObject store = Panel(canvas, "InAppPurchasePanel");
        foreach (string pack in new[] { "3000_coins", "7500_coins", "15000_coins", "28000_coins", "35000_coins", "75000_coins" })
            Button(store, pack);
        // The monitor sits on the label's own object and reads its Text.
        Add<MonitorCoins>(Label(store, "CoinsLabel").gameObject, m => m.text = m.GetComponent<Text>());

        GameObject coinsPanel = Panel(canvas, "CoinsPanel");
        Button(coinsPanel, "EarnFreeCoinsButton");
        Button(coinsPanel, "InAppPurchasesButton");
        Button(coinsPanel, "FreeCoinVideo");
        GameObject earn = Panel(canvas, "EarnFreeCoinsPanel");
        Button(earn, "VideoAd");
        Add<RewardAdsButton>(Label(earn, "RewardText").gameObject, r => r.rewardMessageText = r.GetComponent<Text>());

        GameObject energyPanel = Panel(canvas, "EnergyPanel");
        Button(energyPanel, "EnergyBuyButton");
        // Set after LiveTime was added, because RefillTimeText only exists from this point.
        liveTime.text = Label(energyPanel, "RefillTimeText");
        Add<MonitorEnergy>(Label(energyPanel, "EnergyLabel").gameObject, m => { m.text = m.GetComponent<Text>(); m.data = "Energy"; });
        GameObject indicator = Child(energyPanel, "EnergyIndicator");
        Add<Animator>(indicator, a => a.stateLength = 1.5f);
        Add<EnergyIndicator>(indicator);
        GameObject energyConfirm = Panel(canvas, "EnergyConfirmPanel");
        // The two labels are created under EnergyConfirmPanel while the setter runs.
        Add<Energy>(energyConfirm, e => { e.energyText = Label(energyConfirm, "EnergyText"); e.coinsText = Label(energyConfirm, "CoinsText"); e.pricePerEnergy = 100; });
        foreach (var (id, plus) in new[] { ("EnergyUpButton", true), ("EnergyDownButton", false) })
        {
            // Each button depends on its own panel, and plus is copied per tuple.
            // PlusMinus.Activate is wired to the click after the component has been added.
            GameObject b = Button(energyConfirm, id, energyConfirm);
            PlusMinus pm = Add<PlusMinus>(b, p => { p.plus = plus; p.unpressed = Art("unpressed"); p.pressedPlus = Art("plus"); p.pressedMinus = Art("minus"); });
            b.GetComponent<Button>().onClick.AddListener(pm.Activate);
        }
        // Its dependencies are filled in after the popups are built, because NotEnoughCoinsPopup
        // does not exist yet at this point.
        GameObject energyConfirmButton = Button(energyConfirm, "EnergyConfirmButton");

        // The weapons, their upgrades and the limited-time badges.
        GameObject weapon1 = Panel(canvas, "SelectWeapon1Panel");
        GameObject box1 = Child(weapon1, "DialogBox");
        Child(box1, "LimitedTimeRange", false);
        Child(box1, "LimitedTimeGrip", false);
        UpgradeButton(weapon1, "Weapon1GripUpgradeButton", "Weapon1Grip", 3);
        UpgradeButton(weapon1, "Weapon1RangeUpgradeButton", "Weapon1Range", 3);
        // maxLevel is a string here, and a Text is added to the same object after the TracePref.
        Add<TracePref>(Child(weapon1, "GripLevel"), t => { t.data = "Weapon1Grip"; t.maxLevel = "3"; }).gameObject.AddComponent<Text>();
        // A one-element array holding the inactive UpgradesAvailable child.
        Add<Available>(weapon1, a => a.upgrades = new[] { Child(weapon1, "UpgradesAvailable", false) });
        Button(weapon1, "Weapon1NextWeaponButton");
        Button(weapon1, "Weapon1NextButton");
        Button(Panel(canvas, "SelectWeapon1ConfirmPanel"), "Weapon1ConfirmButton");
        GameObject weapon2 = Panel(canvas, "SelectWeapon2Panel");
        GameObject box2 = Child(weapon2, "DialogBox");
        foreach (string badge in new[] { "LimitedTimeRange", "LimitedTimeGrip", "LimitedTimeMagazine", "LimitedTimeRecoil" })
            Child(box2, badge, false);
        UpgradeButton(weapon2, "Weapon2MagazineUpgradeButton", "Weapon2Magazine", 5);
        UpgradeButton(weapon2, "Weapon2GripUpgradeButton", "Weapon2Grip", 5);
        UpgradeButton(weapon2, "Weapon2RangeUpgradeButton", "Weapon2Range", 5);
        // Recoil tops out at 4 levels, while the other three Weapon2 upgrades go to 5.
        UpgradeButton(weapon2, "Weapon2RecoilUpgradeButton", "Weapon2Recoil", 4);
        // The same id is used on the confirm and locked panels, and FindButton takes the first
        // active one.
        Button(weapon2, "Weapon2PreviousWeaponButton");
        Button(weapon2, "Weapon2NextButton");
        GameObject weapon2Confirm = Panel(canvas, "SelectWeapon2ConfirmPanel");
        Button(weapon2Confirm, "Weapon2ConfirmButton");
        Button(weapon2Confirm, "Weapon2PreviousWeaponButton");
        Button(Panel(canvas, "SelectWeapon2LockedPanel"), "Weapon2PreviousWeaponButton");

        // The bag: BagManager's screen, and the generic BagUpgrade with its bags.
        GameObject bagPurchase = Panel(canvas, "BagPurchasePanel");
        Button(bagPurchase, "Bag1BuyButton", bagPurchase);
        // Built before the bag popups so that UpgradeBagPopup's button can depend on it.
        GameObject bagConfirm = BagScreen(canvas, background);
        GameObject bagUpgrade = Child(bagPurchase, "BagUpgrade");
        Add<Image>(bagUpgrade);
        // Only the index is used: the objects are named Bag1 to Bag4, all inactive, and their
        // capacities come from caps at the same index, from Bag1 at 15 up to Bag4 at 100.
        GameObject[] bags = new[] { 15, 20, 50, 100 }.Select((c, i) => Child(bagPurchase, "Bag" + (i + 1), false)).ToArray();
        int[] caps = { 15, 20, 50, 100 };
        // cap is copied per iteration so each setter reads its own bag's capacity rather than the
        // loop variable.
        for (int i = 0; i < bags.Length; i++) { int cap = caps[i]; Add<Bag>(bags[i], b => b.capacity = cap); }
        GameObject firstBag = Child(bagPurchase, "Bag0");
        // Bag0 is the active starting bag with capacity 7; BagUpgrade gets it as others, apart
        // from the four upgrade bags.
        Add<Bag>(firstBag, b => b.capacity = 7);
        BagUpgrade upgrade = Add<BagUpgrade>(bagUpgrade, u =>
        {
            u.maximumLevel = 3; u.data = "BagUpgrade"; u.others = new[] { firstBag }; u.bags = bags;
            // Four inactive children each, Level1 to Level4 and Price1 to Price4, are created
            // under BagUpgrade while the setter runs, next to a maximum level of 3.
            u.levels = Enumerable.Range(1, 4).Select(i => Child(bagUpgrade, "Level" + i, false)).ToArray();
            u.coins = Enumerable.Range(1, 4).Select(i => Child(bagUpgrade, "Price" + i, false)).ToArray();
        });
        // A bare Button added without the helper has no ButtonTransition id, so FindButton reaches
        // it only by its object name, BagUpgrade.
        Add<Button>(bagUpgrade).onClick.AddListener(upgrade.UpgradeBag);
        // CurrentBag is read at click time, so the add goes to whichever bag is current then.
        Button(bagPurchase, "BagAddButton", () => upgrade.CurrentBag.Add());

        GameObject bullets = BulletScreen(canvas);

        // Wave and state choice.
        GameObject waves = Panel(canvas, "SelectWavePanel");
        // Ids run from "Wave 1" to "Wave 12", each depending on the panel; index 0 of the array
        // WaveUnlocking gets is Wave 1.
        GameObject[] waveButtons = Enumerable.Range(1, 12).Select(i => Button(waves, "Wave " + i, waves)).ToArray();
        foreach (GameObject b in waveButtons) Add<Animator>(b);
        Add<WaveUnlocking>(waves, w => w.buttons = waveButtons);
        // Starts hidden, with a Deactivator lifeTime of 2.
        Add<Deactivator>(Child(waves, "LockedWaveMessage", false), d => d.lifeTime = 2f);
        // The state panel below has a button with the same id; both depend on Background.
        Button(waves, "HuntButton", background);
        GameObject states = Panel(canvas, "SelectInfinityPanel");
        GameObject[] stateButtons = Enumerable.Range(1, 26).Select(i => Button(states, "State " + i, states)).ToArray();
        // Here the Animator goes on each button's Name child rather than on the button itself.
        foreach (GameObject b in stateButtons) Add<Animator>(Child(b, "Name"));
        Add<InfinityUnlocking>(states, u => u.buttons = stateButtons);
        Button(states, "HuntButton", background);

        GameObject miniGame = Panel(canvas, "MiniGame");
        GameObject loading = Child(canvas, "LoadingPanel", false);
        // Both the label and the bar's Image are created while the setter runs.
        Add<Loading>(loading, l => { l.loadingText = Label(loading, "LoadingText"); l.loadingBar = Add<Image>(Child(loading, "LoadingBar")); });
        Add<Rotator>(Child(loading, "LoadingIcon"), r => r.rotation = new Vector3(0, 0, -90));

        // Popups over the panels.
        GameObject notEnoughCoins = Popup(canvas, "NotEnoughCoinsPopup", true);
        Button(notEnoughCoins, "GetCoinsButton");
        // Assigned here because NotEnoughCoinsPopup exists from this point; the four entries keep
        // the order given.
        energyConfirmButton.GetComponent<ButtonTransition>().dependencies = new[] { energyConfirm, energyConfirm, notEnoughCoins, energyPanel };
        Popup(canvas, "GunUpgradePopup", true);
        foreach (string name in new[] { "LakeUnlockedPopup", "JungleUnlockedPopup", "JungleLockedPopup", "StockLimitPopup", "NoMoreEnergyPopup" })
            Popup(canvas, name);
        // BulletPlusButton also exists on the main panel and the bag screen, and FindButton
        // returns the first active one.
        Button(Popup(canvas, "BuyCartridgesPopup"), "BulletPlusButton");
        // Shares its id with BagScreen's upgrade button but depends on the whole bag screen.
        Button(Popup(canvas, "UpgradeBagPopup"), "BagUpgradeButton", bagConfirm);
        GameObject purchased = Popup(canvas, "CartrigdesPurchasedPopup");
        // OK depends on the popup itself and on the cartridge screen.
        Button(purchased, "BulletsPurchasedOKButton", purchased, bullets);
        GameObject reward = Child(canvas, "RewardPanel", false);
        Button(reward, "ClaimsButton");
        Button(reward, "Claimswatch");
        GameObject reward2 = Child(canvas, "RewardPanel 2", false);
        foreach (string id in new[] { "ClaimsButton", "Claimsthanks", "Claimswatch", "Claimvideo" }) Button(reward2, id);
        GameObject rate = Panel(canvas, "RateUsPopup", false);
        foreach (string id in new[] { "Later", "RateUs", "NoThanks" }) Button(rate, id);
        GameObject share = Panel(canvas, "SharePopup");
        Button(share, "FacebookButton");
        Button(share, "TwitterButton");
        // Added last on the main panel so the reward children of RewardPanel 2 already exist when
        // its setter runs.
        MainMenu menu = Add<MainMenu>(main, m =>
        {
            m.soundButton = setting;
            m.coinreward = Child(reward2, "CoinReward");
            m.energyreward = Child(reward2, "EnergyReward");
            m.bulletreward = Child(reward2, "BulletReward");
        });

        // Set after Add because the mini-games are built afterwards; false puts the balloon game
        // in the balloon slot.
        menu.minigame = MiniGames.Build(canvas, miniGame, false);
        End();
    }

    /// <summary>
    /// Makes a button with an Image child and an Upgrade that has one inactive level child per
    /// level, so a maximum of 3 gives Level1 to Level3.
    /// </summary>
    static void UpgradeButton(GameObject panel, string id, string data, int maximum)
    {
        GameObject b = Button(panel, id);
        Child(b, "Image");
        Add<Upgrade>(b, u => { u.data = data; u.maximumLevel = maximum; u.levels = Enumerable.Range(1, maximum).Select(i => Child(b, "Level" + i, false)).ToArray(); });
    }

    /// <summary>The cartridge cart's screen, shared by the menu and the play scenes.</summary>
    public static GameObject BulletScreen(GameObject canvas)
    {
        // Each scene calls this for its own copy; both labels start at "0", and coinsPerBullet is
        // 10.
        GameObject bullets = Panel(canvas, "BulletPurchasePanel");
        Add<Cartridge>(bullets, c => { c.cartridgeText = Label(bullets, "CartridgeText", "0"); c.coinsText = Label(bullets, "CoinsText", "0"); c.coinsPerBullet = 10; });
        foreach (string id in new[] { "BulletPurchasedUpButton", "BulletPurchasedDownButton" })
            Add<BulletPurchasePointerHandler>(Button(bullets, id, bullets));
        Button(bullets, "BulletPurchasedConfirmButton", bullets);
        Add<MonitorBullets>(Label(bullets, "StockText").gameObject, m => { m.text = m.GetComponent<Text>(); m.data = "BulletStock"; });
        return bullets;
    }

    /// <summary>BagManager's screen, shared by the menu and the play scenes.</summary>
    public static GameObject BagScreen(GameObject canvas, GameObject background)
    {
        GameObject bag = Panel(canvas, "BagConfirmPanel");
        Child(Child(bag, "DialogBox"), "LimitedTimeBag", false);
        GameObject upgrade = Button(bag, "BagUpgradeButton", bag);
        // The hold command drives this BagPointerHandler on Bag1UpButton.
        Add<BagPointerHandler>(Button(bag, "Bag1UpButton", bag));
        GameObject next = Button(bag, "BagNextButton", bag);
        Button(bag, "BulletPlusButton");
        Button(bag, "ProceedButton", background);
        Add<BagManager>(bag, m =>
        {
            // The same four capacities as the menu's upgrade bags.
            m.capacities = new[] { 15, 20, 50, 100 };
            m.upgradeButton = upgrade;
            m.levelText = Label(bag, "LevelText");
            m.capacityText = Label(bag, "CapacityText");
            // Four inactive bars and four inactive prices, named Bar1 to Bar4 and BagPrice1 to
            // BagPrice4.
            m.bars = Enumerable.Range(1, 4).Select(i => Child(bag, "Bar" + i, false)).ToArray();
            m.coins = Enumerable.Range(1, 4).Select(i => Child(bag, "BagPrice" + i, false)).ToArray();
            m.others = new[] { Child(bag, "NoUpgrade") };
        });
        // MonitorBag gets the next button built above.
        Add<MonitorBag>(bag, m => { m.text = Label(bag, "BagText"); m.nextButton = next; });
        return bag;
    }
}
