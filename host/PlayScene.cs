// The start: builds the play scenes, WaveMode (build index 1) and InfinityMode (2), with only
// what their scripts use: the player with its look, guns and camera, the ducks of the waves on
// their routes or the flocks of DuckManager, crows, the special ducks, ground and water, the
// canvas with the HUD, panels and popups, and the mini-games for the rewarded game.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds either play scene: waveMode picks the six fixed waves and twelve positions, otherwise
/// DuckManager's flock and four routed positions.
/// </summary>
public static class PlayScene
{
    // Duck and bullet sizes and speeds keep a bullet (1 unit a frame) from passing a duck
    // (2 units across) within one frame.
    const float DuckRadius = 1f, BulletSpeed = 50f, DuckSpeed = 2f;

    public static void Build(bool waveMode)
    {
        Begin();
        // duckRoutes is static, so it is cleared here; the first Duck call of this build then
        // makes a fresh DuckRoutes root instead of reusing an earlier scene's.
        duckRoutes = null;
        // No splash here, unlike the menu.
        Add<ScreenManager>(Root("ScreenManager"), s => { s.canvas = "Canvas"; s.isSplash = false; });
        Add<EventSystem>(Root("EventSystem"));
        GameObject transitions = Root("TransitionManager");
        Add<AudioSource>(transitions);
        Transitions = Add<TransitionManager>(transitions);
        // Inactive; it holds the hit effects and the bullets that Bullet places beside them.
        GameObject prefabs = Root("Prefabs", false);
        GameObject groundHit = Child(prefabs, "GroundHit"), waterHit = Child(prefabs, "WaterHit");

        // The terrain box is 2 high and centred at y −1, so its top is at y 0.
        Ground("Terrain", new Vector3(0, -1, 0), new Vector3(800, 2, 800));
        // The water's top is at y 0.1, just above the terrain, over 30 by 20 centred at z −40.
        Ground("Water", new Vector3(0, -0.9f, -40), new Vector3(30, 2, 20));
        GameObject background = Root("Background", false);
        Slides(background);

        // The ducks of the waves come before the player, so that they start first.
        GameObject[] waves6 = waveMode ? Waves(groundHit, waterHit) : new GameObject[0];
        GameObject[] positions12 = waveMode ? Enumerable.Range(1, 12).Select(i => Root("Position " + i)).ToArray() : null;

        // The player: look, camera, and the guns with the camera's rest pose at child index 2.
        GameObject player = Root("Player");
        player.tag = "Player";
        Add<AudioSource>(player);
        Add<FPSController>(player);
        // Eye height 1.6, the same offset as Guns.
        GameObject eye = Child(player, "Main Camera", true, 0, 1.6f, 0);
        eye.tag = "MainCamera";
        Add<Camera>(eye);
        GameObject guns = Child(player, "Guns", true, 0, 1.6f, 0);
        // Chamber 2 for Gun1 and 3 for Gun2.
        GameObject gun1 = Gun(guns, "Gun1", 2, groundHit, waterHit);
        GameObject gun2 = Gun(guns, "Gun2", 3, groundHit, waterHit);
        // Created after Gun1 and Gun2, so it is child 2 of Guns.
        Child(guns, "CameraRest");
        // One inactive special camera shared by both guns.
        GameObject special = Child(guns, "SpecialCam", false);
        Add<Camera>(special);
        foreach (GameObject g in new[] { gun1, gun2 }) g.GetComponent<Gun>().specialCam = special;
        GunManager gunManager = Add<GunManager>(guns, m => m.guns = new[] { gun1, gun2 });

        GameObject canvas = Root("Canvas");
        GameObject hud = Child(canvas, "HudPanel");
        // The fire button shoots at once, with no pressed-look delay.
        Button(hud, "FireButton").GetComponent<ButtonTransition>().useTransition = false;
        Button(hud, "PauseButton");
        Child(hud, "Gun1Cover", false);
        Child(hud, "Gun2Cover", false);
        // These lambdas read CurrentGun at click time, so they follow a gun switch.
        Button(hud, "SwitchGunButton", () => gunManager.SwitchGun());
        Button(hud, "ZoomButton", () => gunManager.CurrentGun.Zoom());
        Button(hud, "ZoomInButton", () => gunManager.CurrentGun.ZoomIn());
        Button(hud, "ZoomOutButton", () => gunManager.CurrentGun.ZoomOut());
        GameObject whistle = Button(hud, "WhistleButton");
        Add<AudioSource>(whistle);
        // Deactivated after its AudioSource is added; in infinity mode it is handed to
        // DuckManager.
        whistle.SetActive(false);

        // p stays in a local because the panel wiring below sets more of its fields after Add.
        Player p = Add<Player>(player, q =>
        {
            q.isWaveMode = waveMode; q.gunManager = gunManager; q.failsound = Sound("fail"); q.completesound = Sound("complete");
            q.bulletText = Label(hud, "BulletText"); q.timeText = Label(hud, "TimeText"); q.coinText = Label(hud, "CoinText");
            q.scoreText = Label(hud, "ScoreText"); q.duckText = Label(hud, "DuckText");
        });

        GameObject paused = Panel(canvas, "PausedPanel", false);
        GameObject gameOver = Panel(canvas, "GameOverPanel", false);
        GameObject season = Panel(canvas, "SeasonCompletedMessage", false);
        GameObject state = Panel(canvas, "StateCompletedMessage", false);
        // The same two ids repeat on all four panels.
        foreach (GameObject panel in new[] { paused, gameOver, season, state })
        {
            Button(panel, "RestartButton");
            Button(panel, "MenuButton");
        }
        Button(paused, "ResumeButton");
        // ContinueButton calls p.continuepressed on the three end panels.
        foreach (GameObject panel in new[] { gameOver, season, state }) Button(panel, "ContinueButton", p.continuepressed);
        foreach (GameObject panel in new[] { season, state }) Button(panel, "ContinueHunting");
        Button(state, "JungleSeasonButton");
        // An inactive States block under the season panel, holding the five summary labels.
        GameObject states = Child(season, "States", false);
        p.bulletstate = Label(states, "BulletState"); p.duckstate = Label(states, "DuckState"); p.coinstate = Label(states, "CoinState");
        p.bonuscoinstate = Label(states, "BonusCoinState"); p.scorestate = Label(states, "ScoreState");
        p.states = states; p.seasonCompletedMessage = season; p.gameoverpanel = gameOver; p.stateCompletedMessage = state;

        // continuepressed opens the wave and state choice with no back target, so they have no BackButton.
        GameObject waves = Panel(canvas, "SelectWavePanel", false);
        // Ids here are "1" to "12", unlike the menu's "Wave n"; the states below use "GState n".
        GameObject[] waveButtons = Enumerable.Range(1, 12).Select(i => Button(waves, i.ToString(), waves)).ToArray();
        foreach (GameObject b in waveButtons) Add<Animator>(b);
        Add<WaveUnlocking>(waves, w => w.buttons = waveButtons);
        Add<Deactivator>(Child(waves, "LockedWaveMessage", false), d => d.lifeTime = 2f);
        GameObject infinity = Panel(canvas, "SelectInfinityPanel", false);
        GameObject[] stateButtons = Enumerable.Range(1, 26).Select(i => Button(infinity, "GState " + i, infinity)).ToArray();
        foreach (GameObject b in stateButtons) Add<Animator>(Child(b, "Name"));
        Add<InfinityUnlocking>(infinity, u => u.buttons = stateButtons);
        foreach (GameObject panel in new[] { waves, infinity }) Button(panel, "GamePlayHuntButton");
        p.allSeasonsCompletedMessage = Child(canvas, "AllSeasonsCompletedMessage", false);
        // Its Deactivator uses a lifeTime of 3, with the wave panel as trigger.
        Add<Deactivator>(p.allSeasonsCompletedMessage, d => { d.lifeTime = 3f; d.trigger = waves; });

        // The same shared builders as the menu, so each scene gets its own copy.
        GameObject bag = MainMenuScene.BagScreen(canvas, background);
        GameObject bullets = MainMenuScene.BulletScreen(canvas);
        GameObject loading = Child(canvas, "LoadingPanel", false);
        // Only the label here, with no bar or icon, unlike the menu.
        Add<Loading>(loading, l => l.loadingText = Label(loading, "LoadingText"));
        GameObject miniGame = Panel(canvas, "MiniGame", false);
        Button(miniGame, "BackFromMiniGame");

        GameObject noCartridge = Popup(canvas, "NoCartridgePopup");
        Button(noCartridge, "GetCartridgesButton");
        Button(Popup(canvas, "PutCartridgesPopup"), "GetCartridgesButton");
        GameObject upgrades = Popup(canvas, "UpgradesAvailablePopup");
        Button(upgrades, "ContinueHuntingGunUpgrade");
        Button(upgrades, "GunUpgradeWave2");
        GameObject gun2Available = Popup(canvas, "Gun2AvailablePopup");
        foreach (string id in new[] { "ContinueLocationUnlock", "LocationUnlockWave4", "WeaponUnlockWave4" }) Button(gun2Available, id);
        // The object name contains a space: "RewardedGame Popup".
        GameObject rewarded = Child(canvas, "RewardedGame Popup", false);
        Button(rewarded, "PlayRewardedGame");
        Button(rewarded, "ContinueHunting");
        Button(Panel(canvas, "WeaponUpdatePopup"), "WeaponUpdateButton");
        Panel(canvas, "Weapon1Update");
        Panel(canvas, "Weapon2Update");
        foreach (string name in new[] { "NoMoreEnergyPopup", "StockLimitPopup", "UpgradeBagPopup", "NotEnoughCoinsPopup" })
            Popup(canvas, name);
        // From the bag screen, GetCartridgesButton1 buys cartridges and OK comes back to it filled.
        Button(Popup(canvas, "BuyCartridgesPopup"), "GetCartridgesButton1");
        GameObject purchased = Popup(canvas, "CartrigdesPurchasedPopup");
        Button(purchased, "BulletsPurchasedOKButton", purchased, bullets);
        foreach (string name in new[] { "WarningMessage", "DucksApproachingMessage" })
            Add<Deactivator>(Child(canvas, name, false), d => d.lifeTime = 2f);

        // true puts the 2D duck game in the balloon slot; the returned manager is not kept.
        MiniGames.Build(canvas, miniGame, true);
        if (!waveMode) Flocks(p, prefabs, whistle, groundHit, waterHit);
        else (p.waves, p.playerPositions) = (waves6, positions12);
        // Crows are built in both modes.
        Crows();
        GameObject specials = Root("SpecialDuck");
        Add<SpecialDuck>(specials, s =>
        {
            // Both special ducks start inactive, on a route between the two given points.
            s.balloonduck = Duck(specials, "BalloonDuck", new Vector3(10, 6, -2), new Vector3(10, 6, 3), groundHit, waterHit, true, false);
            s.boardduck = Duck(specials, "BoardDuck", new Vector3(-10, 6, 3), new Vector3(-10, 6, -2), groundHit, waterHit, true, false);
            foreach (GameObject d in new[] { s.balloonduck, s.boardduck }) d.GetComponent<Duck>().special = true;
            // These tags replace the "Duck" tag that Duck set.
            s.balloonduck.tag = "BalloonGame";
            s.boardduck.tag = "BoardGame";
        });
        End();
    }

    static void Ground(string tag, Vector3 at, Vector3 size)
    {
        // The same string serves as both name and tag.
        GameObject ground = Root(tag);
        ground.tag = tag;
        ground.transform.position = at;
        Add<BoxCollider>(ground, b => b.size = size);
    }

    static GameObject Gun(GameObject guns, string name, int chamber, GameObject groundHit, GameObject waterHit)
    {
        GameObject gun = Child(guns, name, false);
        gun.tag = "Gun";
        Add<AudioSource>(gun);
        // Order matters: the setter assigns these clips by index.
        AnimationClip[] clips = { Clip("Idle", 1f), Clip("Fire", 0.3f), Clip("Reload", 1f), Clip("Pick", 0.5f), Clip("Hold", 1f) };
        Clips(gun, clips);
        // One unit forward of the gun.
        GameObject firing = Child(gun, "FiringPosition", true, 0, 0, 1);
        Child(gun, "RangePosition");
        Add<Gun>(gun, g =>
        {
            g.idleAnim = clips[0]; g.fireAnim = clips[1]; g.reloadAnim = clips[2]; g.pickAnim = clips[3]; g.holdAnim = clips[4];
            g.fireAudio = Sound("fire"); g.reloadAudio = Sound("reload"); g.firingPosition = firing.transform; g.chamber = chamber;
            g.primaryBullet = Bullet("Bullet", groundHit, waterHit); g.specialBullet = Bullet("SpecialBullet", groundHit, waterHit);
            // Three field-of-view steps: 60, 40 and 20.
            g.crosshair = new Texture2D(); g.scope = new Texture2D(); g.fovs = new[] { 60, 40, 20 }; g.useJerk = true;
        });
        return gun;
    }

    static GameObject Bullet(string name, GameObject groundHit, GameObject waterHit)
    {
        // Placed under groundHit's parent, the inactive Prefabs, so groundHit needs a parent; each
        // Gun call makes its own pair, four bullet objects in all.
        GameObject bullet = Child(groundHit.transform.parent.gameObject, name);
        bullet.tag = "Bullet";
        Add<SphereCollider>(bullet, c => c.radius = 0.25f);
        // Kinematic and free of gravity.
        Add<Rigidbody>(bullet, r => { r.isKinematic = true; r.useGravity = false; });
        Add<Bullet>(bullet, b => { b.speed = BulletSpeed; b.GroundHitEffect = groundHit; b.WaterHitEffect = waterHit; });
        return bullet;
    }

    /// <summary>
    /// Shared root for every duck's route points in the current build, created on first use.
    /// </summary>
    static GameObject duckRoutes;

    /// <summary>
    /// Puts a duck at a with a four-point loop: a, b, then b and a each raised 2.5. For a (10, 6,
    /// −2) and b (10, 6, 3) that gives (10, 6, −2), (10, 6, 3), (10, 8.5, 3) and (10, 8.5, −2).
    /// onRoute sets the Duck's update flag.
    /// </summary>
    public static GameObject Duck(GameObject parent, string name, Vector3 a, Vector3 b, GameObject groundHit, GameObject waterHit, bool onRoute = true, bool active = true)
    {
        GameObject duck = Child(parent, name, active);
        duck.tag = "Duck";
        duck.transform.position = a;
        Add<AudioSource>(duck);
        AnimationClip[] clips = { Clip("Fly", 1f), Clip("Death", 0.5f), Clip("Glide", 0.5f), Clip("Falling", 0.5f), Clip("Fallen", 0.5f) };
        Clips(duck, clips);
        Add<SphereCollider>(duck, c => c.radius = DuckRadius);
        Add<Rigidbody>(duck, r => r.useGravity = false);
        // Unity's object truth test counts a missing or destroyed root as absent, so a new one is
        // created.
        GameObject routes = duckRoutes ? duckRoutes : duckRoutes = Root("DuckRoutes");
        Add<Duck>(duck, d =>
        {
            d.flyAnim = clips[0]; d.deathAnim = clips[1]; d.glideAnim = clips[2]; d.fallingAnim = clips[3]; d.fallenAnim = clips[4];
            d.deathAudio = Sound("quack"); d.speed = DuckSpeed; d.score = 10; d.updateCoin = true; d.updateScore = true; d.update = onRoute;
            d.FallenGroundEffect = groundHit; d.FallenWaterEffect = waterHit;
            // Route points are named "<duck name> point i" under DuckRoutes.
            d.routes = new[] { a, b, b + new Vector3(0, 2.5f, 0), a + new Vector3(0, 2.5f, 0) }.Select((v, i) => { GameObject pt = Child(routes, name + " point " + i); pt.transform.position = v; return pt; }).ToArray();
        });
        return duck;
    }

    // Six duck groups of 3, 5, 7, 9, 11 and 13 ducks; waves 7 to 12 combine three of the first
    // five, so every target can be met. The ducks of a group stand on an arc in front of the
    // player; each flies outwards, up, and back in.
    static GameObject[] Waves(GameObject groundHit, GameObject waterHit)
    {
        return Enumerable.Range(0, 6).Select(w =>
        {
            GameObject wave = Root("Wave " + (w + 1));
            // count runs 3, 5 … 13 and is never 1, so count − 1 below is never zero.
            int count = 3 + 2 * w;
            for (int i = 0; i < count; i++)
            {
                // Spread evenly over 120° and shifted 3° per wave: wave 1 gives −60°, 0° and 60°,
                // and wave 6 gives −45° to 75° in 10° steps.
                float angle = (-60f + 120f * i / (count - 1) + 3f * w) * Mathf.Deg2Rad;
                var outward = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
                // The radius is 8, growing by 0.7 per wave (11.5 for wave 6); heights cycle 3, 5,
                // 7 by position in the group.
                Vector3 a = outward * (8f + 0.7f * w) + new Vector3(0, 3f + (i % 3) * 2f, 0);
                // b lies 4 units further out on the same bearing.
                Duck(wave, "Duck " + (w + 1) + "." + (i + 1), a, a + outward * 4f, groundHit, waterHit);
            }
            // Added after its ducks exist as children.
            Add<Wave>(wave);
            return wave;
        }).ToArray();
    }

    // Four player positions, each with its "Routes (n)": flock start, flock end and the lake.
    static void Flocks(Player p, GameObject prefabs, GameObject whistle, GameObject groundHit, GameObject waterHit)
    {
        GameObject positions = Root("PlayerPositions");
        // Positions at x 0, 100, 200 and 300.
        p.playerPositions = Enumerable.Range(0, 4).Select(i => Child(positions, "Position " + (i + 1), true, 100f * i)).ToArray();
        for (int i = 0; i < 4; i++)
        {
            GameObject routes = Root("Routes (" + (i + 1) + ")");
            // For i = 1: start (70, 6, 20), end (130, 6, 20), lake (100, 6, −25).
            Vector3[] at = { new Vector3(100f * i - 30, 6, 20), new Vector3(100f * i + 30, 6, 20), new Vector3(100f * i, 6, -25) };
            Add<Route>(routes, r => r.positions = at.Select((v, k) => Child(routes, "Point " + k, true, v.x, v.y, v.z)).ToArray());
        }
        // An active child of the inactive Prefabs, tagged Group.
        GameObject flock = Child(prefabs, "Flock");
        flock.tag = "Group";
        for (int i = 0; i < 5; i++)
        {
            // x runs from −4 to 4 in steps of 2, and y alternates 0, 2, 0, 2, 0.
            var at = new Vector3(-4f + 2f * i, i % 2 * 2f, 0);
            // a equals b and onRoute is false, so these ducks do not follow a route of their own.
            GameObject duck = Duck(flock, "Flock Duck " + (i + 1), at, at, groundHit, waterHit, false);
            // Duck places the duck by world position, and this resets it to its offset within the
            // flock.
            duck.transform.localPosition = at;
            duck.GetComponent<Duck>().detachToWorld = true;
        }
        Add<DuckGroup>(flock, g => { g.speed = 5f; g.destroyDistance = 20f; });
        GameObject manager = Root("DuckManager");
        Add<DuckManager>(manager, m => { m.duckGroup = new[] { flock }; m.routes = new GameObject[2]; m.spawnDelay = 3f; m.whistleButton = whistle; });
    }

    // Four crows on their beats over the field.
    static void Crows()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject crow = Root("Crow " + (i + 1));
            GameObject a = Child(crow, "A"), b = Child(crow, "B");
            Add<Animation>(crow).AddClip(Clip("fly", 1f));
            Add<Rigidbody>(crow, r => r.useGravity = false);
            Add<SphereCollider>(crow, c => c.radius = DuckRadius);
            // The same collider radius as the ducks.
            Add<ActivityCrow>(crow, c => { c.flyingPointA = a; c.flyingPointB = b; c.deathClip = Clip("die", 1f); c.movingSpeed = 1f; c.turningDistance = 1f; });
            // A and B are created as children, then detached with worldPositionStays false so the
            // crow's movement does not carry its own targets.
            a.transform.SetParent(null, false);
            b.transform.SetParent(null, false);
            // Crow 1 flies between (−11, 9, 12) and (−7, 9, 12); each next crow is 6 further right
            // and 0.5 higher, so crow 4 flies between (7, 10.5, 12) and (11, 10.5, 12).
            a.transform.position = new Vector3(-11f + 6f * i, 9f + 0.5f * i, 12f);
            b.transform.position = new Vector3(-7f + 6f * i, 9f + 0.5f * i, 12f);
        }
    }
}
