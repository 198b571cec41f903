// The start: builds the MiniGames root that MiniGameManager runs (spinner, board, balloon or
// 2D duck game, the reward popups) and the menu's MiniGame panel, for the menu and the play scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Each scene builds its own MiniGames root; the menu passes false and the play scenes pass true.
/// </summary>
public static class MiniGames
{
    /// <summary>Builds the mini-games; the play scenes' balloon slot holds the 2D duck game.</summary>
    public static MiniGameManager Build(GameObject canvas, GameObject panel, bool duckGame)
    {
        GameObject root = Root("MiniGames");
        MiniGameManager manager = Add<MiniGameManager>(root);
        // Placed at z −10. It is disabled when duckGame is true, but is still handed to the board
        // and to whichever game fills the balloon slot.
        GameObject cameraObject = Child(root, "MiniCamera", true, 0, 0, -10);
        Camera camera = Add<Camera>(cameraObject);
        camera.enabled = !duckGame;
        GameObject prefabs = Child(root, "Prefabs", false);
        GameObject miniCanvas = Child(root, "MiniCanvas", false);
        // Centred with the screen size read at build time, and inactive under the inactive
        // MiniCanvas.
        GameObject pointer = Child(miniCanvas, "GunPointer", false, Screen.width / 2f, Screen.height / 2f);
        // speed is the reciprocal of the frame step, so speed times the step is 1.
        Add<PointerSwip>(Child(pointer, "SwipeArea"), p => { p.pointer = pointer.transform; p.speed = 1f / Engine.FrameStep; });

        // The spinner: twelve numbered segments round the wheel, the detector above it.
        GameObject spinnerCanvas = Child(miniCanvas, "SpinnerCanvas", false);
        GameObject spinnerGame = Child(root, "SpinnerGame", false);
        GameObject wheel = Child(spinnerGame, "Wheel");
        for (int i = 1; i <= 12; i++)
        {
            // The angle is 90° minus 30° per segment, in radians: segment 1 sits at (0, 3),
            // segment 4 at (3, 0) and segment 7 at (0, −3), running clockwise.
            float a = (90f - (i - 1) * 30f) * (float)System.Math.PI / 180f;
            // Neighbouring centres are 2·3·sin 15° ≈ 1.55 apart, more than the 1.5 of two radii,
            // so the segments never overlap.
            Add<CircleCollider2D>(Child(wheel, i.ToString(), true, 3f * (float)System.Math.Cos(a), 3f * (float)System.Math.Sin(a)), c => c.radius = 0.75f);
        }
        GameObject detector = Child(spinnerGame, "Detector", true, 0, 3f);
        // A point-sized trigger at (0, 3), over segment 1 at rest; it touches at most one segment,
        // or none when it falls in a gap.
        Add<CircleCollider2D>(detector, c => { c.radius = 0.01f; c.isTrigger = true; });
        Spinner spinner = Add<Spinner>(spinnerGame, s => { s.spinner = wheel.transform; s.swippopup = Child(spinnerCanvas, "SwipePopup", false); });
        Add<SpinDetection>(detector, d => d.spinner = spinner);
        // Set afterwards because SpinDetection was given the spinner first; the two refer to each
        // other.
        spinner.spindetection = detector.GetComponent<SpinDetection>();
        // These delegates are bound to this spinner instance.
        spinner.quitpopup = QuitPopup(spinnerCanvas, spinner.proceedquit, spinner.quitcancel);
        Button(spinnerCanvas, "QuitButton", spinner.quitgame);

        // The board: numbered rings, innermost first, wandering between its points.
        GameObject boardCanvas = Child(miniCanvas, "BoardCanvas", false);
        GameObject boardGame = Child(root, "BoardGame", false);
        Add<AudioSource>(boardGame);
        // The ring radius is (11 − i)·0.3, so ring 10 is 0.3 and ring 1 is 3.0; ring 10 is created
        // first.
        for (int i = 10; i >= 1; i--) { float r = (11 - i) * 0.3f; Add<CircleCollider2D>(Child(boardGame, i.ToString()), c => c.radius = r); }
        GameObject points = Child(root, "BoardPoints");
        // The corners of a 2 by 2 square, Point0 to Point3 in order.
        Transform[] boardPoints = new[] { (-1f, -1f), (1f, -1f), (1f, 1f), (-1f, 1f) }
            .Select((p, i) => Child(points, "Point" + i, true, p.Item1, p.Item2).transform).ToArray();
        Board board = Add<Board>(boardGame, b =>
        {
            b.points = boardPoints; b.pointer = pointer.transform; b.speed = 1f; b.camera = camera;
            b.spot = Child(prefabs, "Spot"); b.bullettext = Label(boardCanvas, "BulletText"); b.firesound = Sound("fire");
        });
        board.quitpopup = QuitPopup(boardCanvas, board.proceedquit, board.quitcancel);
        Button(boardCanvas, "QuitButton", board.quitgame);
        Button(boardCanvas, "BoardFireButton", board.shoot);
        GameObject boardInfo = Child(boardCanvas, "BoardInfo", false);
        // 1 for the board, and 2 for the balloon slot below.
        Button(boardCanvas, "InfoButton", () => manager.infopressed(1));

        // The balloon slot: rising balloons in the menu, the 2D duck game in play.
        GameObject balloonCanvas = Child(miniCanvas, "BalloonCanvas", false);
        // The name follows the flag; the manager's balloongame field holds whichever object is
        // made.
        GameObject balloonGame = Child(root, duckGame ? "DuckGame" : "BalloonGame", false);
        Add<AudioSource>(balloonGame);
        Text timeText = Label(balloonCanvas, "TimeText");
        Text scoreText = Label(balloonCanvas, "ScoreText", "0");
        GameObject balloonQuit;
        // Stays null in the duck game, so MyGun then gets no balloon.
        Balloon balloon = null;
        if (duckGame)
        {
            // Kept inactive: Duck2DManager parents each copy before it activates it.
            GameObject duck = Child(prefabs, "Duck2D", false);
            duck.tag = "Duck2D";
            Add<SpriteRenderer>(duck);
            Add<Animator>(duck);
            Add<CircleCollider2D>(duck, c => c.radius = 0.6f);
            Add<Duck2DMovement>(duck, d => d.speed = 3f);
            Duck2DManager ducks = Add<Duck2DManager>(balloonGame, d =>
            {
                d.duck = duck; d.camera = camera; d.totaltime = 30f; d.timetext = timeText; d.pointer = pointer.transform;
                d.firesound = Sound("fire"); d.scoretext = scoreText;
            });
            // The quit popup is stored both on the duck manager and in balloonQuit.
            balloonQuit = ducks.quitpopup = QuitPopup(balloonCanvas, ducks.proceedquit, ducks.quitcancel);
            Button(balloonCanvas, "QuitButton", ducks.quitgame);
            Button(balloonCanvas, "BalloonFireButton", ducks.shoot);
        }
        else
        {
            // Four balloon prefabs under the inactive Prefabs, each tagged with its own name.
            GameObject[] colours = new[] { "RedBalloon", "BlueBalloon", "YellowBalloon", "GoldenBalloon" }.Select(tag =>
            {
                GameObject b = Child(prefabs, tag);
                b.tag = tag;
                Add<CircleCollider2D>(b, c => c.radius = 0.6f);
                Add<Rigidbody2D>(b);
                return b;
            }).ToArray();
            balloon = Add<Balloon>(balloonGame, b =>
            {
                b.balloon = colours; b.pointer = pointer.transform; b.totaltime = 30f; b.timetext = timeText; b.scoretext = scoreText;
                b.firesound = Sound("fire"); b.camera = camera;
            });
            balloonQuit = balloon.quitpopup = QuitPopup(balloonCanvas, balloon.proceedquit, balloon.quitcancel);
            Button(balloonCanvas, "QuitButton", balloon.quitgame);
            Button(balloonCanvas, "BalloonFireButton", balloon.shoot);
        }
        GameObject balloonInfo = Child(balloonCanvas, "BalloonInfo", false);
        Button(balloonCanvas, "InfoButton", () => manager.infopressed(2));
        // The gun hangs under BoardGame with a 0.5 Fire clip; MyGun gets both games' components
        // and 100 bullets.
        GameObject gun = Child(boardGame, "Gun");
        Clips(gun, Clip("Fire", 0.5f));
        Add<MyGun>(gun, g => { g.board = board; g.balloon = balloon; g.totalbullets = 100; });

        GameObject rewardPopup = Child(root, "RewardPopup", false);
        GameObject noRewardPopup = Child(root, "NoRewardPopup", false);
        // OK on the no-reward popup calls quitproceed.
        Button(noRewardPopup, "OKButton", manager.quitproceed);

        // The menu's panel with the counters, the games' buttons and their popups.
        GameObject clock = Child(panel, "Clock");
        GameObject iap = Child(panel, "SpinnerIAPpopup", false);
        Button(iap, "BuySpinButton", manager.SpinInappPressed);
        Button(iap, "OKButton", manager.okpressed);
        GameObject noPlays = Child(panel, "MiniGamePopup", false);
        Button(noPlays, "OKButton", manager.okpressed);
        // SpinnerGameclicked is reached from here and also from the first-spin popup's
        // SpinNowButton.
        Button(panel, "SpinnerButton", manager.SpinnerGameclicked);
        Button(panel, "BoardButton", manager.BoardGameclicked);
        Button(panel, "BalloonButton", manager.BalloonGameclicked);
        GameObject firstSpin = Child(canvas, "FirstSpinPopup", false);
        Button(firstSpin, "SpinNowButton", manager.SpinnerGameclicked);
        Button(firstSpin, "FreeSpinButton", manager.freeSpinnerGame);
        Button(firstSpin, "LaterButton", manager.laterpressed);

        // Wired last because the fields refer to objects from every section above. The Label calls
        // here create children as they run, so Clock gets its own TimeText besides
        // BalloonCanvas's.
        manager.maincanvas = canvas; manager.minicanvas = miniCanvas; manager.minigamepanel = panel;
        manager.quitpanel = Child(miniCanvas, "QuitPanel", false); manager.clock = clock; manager.timetext = Label(clock, "TimeText");
        manager.spintext = Label(panel, "SpinText"); manager.boardtext = Label(panel, "BoardText"); manager.balloontext = Label(panel, "BalloonText");
        manager.firstspinpopup = firstSpin; manager.freespinnergame = spinnerGame; manager.freespinnercanvas = spinnerCanvas;
        manager.SpinnerIAPpopup = iap; manager.spinnerIAPid = "spinner_pack";
        manager.boardgame = boardGame; manager.boardcanvas = boardCanvas; manager.gunpointer = pointer; manager.boardinfo = boardInfo;
        manager.balloongame = balloonGame; manager.ballooncanvas = balloonCanvas; manager.ballooninfo = balloonInfo;
        manager.minigamepopup = noPlays; manager.rewardpopup = rewardPopup; manager.norewardpopup = noRewardPopup;
        // The collect button is created and stored in one step.
        manager.collectbtn = Button(rewardPopup, "CollectButton", manager.collectreward);
        manager.rewardtext = Label(rewardPopup, "RewardText"); manager.norewardtext = Label(noRewardPopup, "NoRewardText");
        return manager;
    }

    /// <summary>
    /// Each game gets its own inactive QuitPopup with the same two ids, bound to that game's
    /// methods; FindButton picks whichever active one comes first.
    /// </summary>
    static GameObject QuitPopup(GameObject parent, System.Action proceed, System.Action cancel)
    {
        GameObject popup = Child(parent, "QuitPopup", false);
        Button(popup, "ProceedQuitButton", proceed);
        Button(popup, "CancelQuitButton", cancel);
        return popup;
    }
}
