/*
 * Runs the mini-game menu. It grants one free spin a day from a time saved in PlayerPrefs under
 * "SpinDate", opens the spinner, board or balloon game by swapping the main canvas for the
 * mini-game canvas, and shows reward popups. The play counters "SpinnerGame", "BoardGame" and
 * "BalloonGame" live in PlayerPrefs and are shared with PrizeDistribution, which also calls
 * showrewardpopup and showNorewardpopup. After a counter changes, resettext refreshes the labels.
 * disableall hides the mini-game objects before a game opens or the menu returns.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class MiniGameManager : MonoBehaviour
{
    [Header("Menu")]
    public GameObject maincanvas;
    public GameObject minicanvas;
    public GameObject minigamepanel;
    public GameObject quitpanel;
    public GameObject clock;
    public Text timetext;
    public Text spintext;
    public Text boardtext;
    public Text balloontext;
    public Text minigamesumtext;

    [Header("Spinner Game")]
    public GameObject firstspinpopup;
    public GameObject freespinnergame;
    public GameObject freespinnercanvas;
    public GameObject SpinnerIAPpopup;
    public string spinnerIAPid;

    [Header("Board Game")]
    public GameObject boardgame;
    public GameObject boardcanvas;
    /// <summary>
    /// Shared by the board and balloon games: both turn it on, and disableall turns it off.
    /// </summary>
    public GameObject gunpointer;
    public GameObject boardinfo;

    [Header("Balloon Game")]
    public GameObject balloongame;
    public GameObject ballooncanvas;
    public GameObject ballooninfo;

    [Header("Others")]
    public GameObject minigamepopup;
    public GameObject rewardpopup;
    public GameObject norewardpopup;
    public GameObject collectbtn;
    public Text rewardtext;
    public Text norewardtext; 

    void Start()
    {
    }

    void Update()
    {
        // Runs only while the main canvas and mini-game panel are showing and a spin date was
        // saved; the date string is read each frame in the month-first form it was saved in.
        if (maincanvas.activeSelf && PlayerPrefs.GetString("SpinDate") != string.Empty && minigamepanel.activeSelf)
        {
            DateTime now = System.DateTime.Now;
            DateTime spinDate = DateTime.ParseExact(PlayerPrefs.GetString("SpinDate"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            // The next free spin is due 24 hours after the saved time, so difference counts down
            // to zero and turns negative once the spin is overdue.
            var nextSpinDate = spinDate.AddDays(1); // one days later
            TimeSpan difference = nextSpinDate - now;
            // Tests the Hours, Minutes and Seconds parts, not the total. Saved at 10:00:00, the
            // check at 10:00:00 next day gives 0:0:0 and passes. Resumed at 12:30:00 it gives
            // -2:-30:0, which also passes. Saving now as the new time makes the next difference
            // about +24 h, so the counter rises once.
            if (difference.Hours < 1 && difference.Minutes <= 0 && difference.Seconds <= 0)
            {
                print("aaaaaa");
                PlayerPrefs.SetString("SpinDate", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                PlayerPrefs.SetInt("SpinnerGame", PlayerPrefs.GetInt("SpinnerGame") + 1);
                resettext();
            }
            else
            {
                // Shows only the hours, minutes and seconds parts: 3 h 5 min 9 s left displays
                // 03:05:09.
                timetext.text = string.Format("{0:00}:{1:00}:{2:00}", difference.Hours, difference.Minutes, difference.Seconds);
            }
        }
    }

    public void showfirstspinpopup()
    {
        // First call ever: starts the 24-hour clock and sets the counter to exactly 1 instead of
        // adding to it.
        if (PlayerPrefs.GetString("SpinDate") == string.Empty)
        {
            PlayerPrefs.SetString("SpinDate", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            firstspinpopup.SetActive(true);
            PlayerPrefs.SetInt("SpinnerGame", 1);
        }
        else
        {
            DateTime now = System.DateTime.Now;
            print(now);
            DateTime spinDate = DateTime.ParseExact(PlayerPrefs.GetString("SpinDate"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            print(spinDate);
            var nextSpinDate = spinDate.AddDays(1); // one days later
            print(nextSpinDate);
            TimeSpan difference = nextSpinDate - now;
            print(difference.Duration().ToString());
            print(difference.Hours.ToString());
            print(difference.Minutes.ToString());
            print(difference.Seconds.ToString());

            // Seconds are not tested here, so with 45 seconds left (Hours 0, Minutes 0) the spin
            // is already granted; overdue negative parts pass as well.
            if (difference.Hours < 1 && difference.Minutes < 1)
            {
                print("sss");
                firstspinpopup.SetActive(true);
                PlayerPrefs.SetInt("SpinnerGame", PlayerPrefs.GetInt("SpinnerGame")+1);
                PlayerPrefs.SetString("SpinDate", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }
        resettext();
    }

    public void laterpressed()
    {
        firstspinpopup.SetActive(false);
    }

    public void SpinnerGameclicked()
    {
        // Only checks that a spin is available and does not change the counter; with zero spins
        // the purchase popup is offered instead.
        if (PlayerPrefs.GetInt("SpinnerGame") > 0)
        {
            FirebaseAnalytics.LogEvent("Spinner", "minigame", 1);
            minicanvas.SetActive(true);
            maincanvas.SetActive(false);
            // Unity's object test treats an unassigned or destroyed popup as false, so it is
            // skipped.
            if (firstspinpopup)
            {
                firstspinpopup.SetActive(false);
            }
            freespinnercanvas.SetActive(true);
            freespinnergame.SetActive(true);
            resettext();

            // The banner is touched only when the active scene is build index 0; every banner call
            // in this class uses the same guard.
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                AdsIntegration.Instance.HideBanner();
            }
        }
        else
        {
            if (SpinnerIAPpopup)
            {
                SpinnerIAPpopup.SetActive(true);
            }
        }
    }

    public void freeSpinnerGame()
    {
        clock.SetActive(true);
        // Opens the spinner only when no spin date exists yet; otherwise only the clock is shown.
        // The counter is increased by one, so a missing key (read as 0) becomes 1.
        if (PlayerPrefs.GetString("SpinDate") == string.Empty)
        {
            PlayerPrefs.SetString("SpinDate", System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            print(PlayerPrefs.GetString("SpinDate"));
            minicanvas.SetActive(true);
            maincanvas.SetActive(false);
            firstspinpopup.SetActive(false);
            freespinnercanvas.SetActive(true);
            freespinnergame.SetActive(true);
            PlayerPrefs.SetInt("SpinnerGame", PlayerPrefs.GetInt("SpinnerGame")+1);
            resettext();

            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                AdsIntegration.Instance.HideBanner();
            }
        }
    }

    public void BoardGameclicked()
    {
        if (PlayerPrefs.GetInt("BoardGame") > 0)
        {
            FirebaseAnalytics.LogEvent("Board", "minigame", 1);
            // Clears whatever another game or popup left on, so only the board objects remain
            // visible.
            disableall();
            minicanvas.SetActive(true);
            maincanvas.SetActive(false);
            boardcanvas.SetActive(true);
            gunpointer.SetActive(true);
            boardgame.SetActive(true);
            resettext();
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                AdsIntegration.Instance.HideBanner();
            }
        }
        else
        {
            // No board plays left: shows the notice popup that the balloon game also uses.
            minigamepopup.SetActive(true); 
        }        
    }

    public void BalloonGameclicked()
    {
        if (PlayerPrefs.GetInt("BalloonGame") > 0)
        {
            FirebaseAnalytics.LogEvent("Balloon", "minigame", 1);
            disableall();
            minicanvas.SetActive(true);
            maincanvas.SetActive(false);
            ballooncanvas.SetActive(true);
            gunpointer.SetActive(true);
            balloongame.SetActive(true);
            resettext();
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                AdsIntegration.Instance.HideBanner();
            }
        }
        else
        {
            minigamepopup.SetActive(true); ;
        }
        
    }

    public void okpressed()
    {
        SpinnerIAPpopup.SetActive(false);
        
        minigamepopup.SetActive(false);
        resettext();
    }

    public void SpinInappPressed()
    {
        FirebaseAnalytics.LogEvent("IAP_spinner", "IAP", 1);
        InAppPurchase.Purchase(spinnerIAPid);
    }

    public void quitproceed()
    {
        // infopressed may have paused the game by setting timeScale to 0, so time is resumed
        // before leaving.
        Time.timeScale = 1;
        disableall();
        maincanvas.SetActive(true);
        resettext();
    }

    public void infopressed(int game)
    {
        // 1 selects the board info; any other number selects the balloon info.
        if (game == 1)
        {
            boardinfo.SetActive(!boardinfo.activeSelf);
        }
        else
        {
            ballooninfo.SetActive(!ballooninfo.activeSelf);
        }

        // The pause flips on the current timeScale, not on which panel is open, so the first press
        // pauses (0) and the next resumes (1).
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Leaves maincanvas and the reward and notice popups as they are; callers turn maincanvas back
    /// on themselves.
    /// </summary>
    void disableall()
    {
        quitpanel.SetActive(false);
        gunpointer.SetActive(false);
        minicanvas.SetActive(false);
        freespinnergame.SetActive(false);
        freespinnercanvas.SetActive(false);
        boardgame.SetActive(false);
        boardcanvas.SetActive(false);
        balloongame.SetActive(false);
        ballooncanvas.SetActive(false);
        boardinfo.SetActive(false);
        ballooninfo.SetActive(false);
        norewardpopup.SetActive(false);
    }

    public void resettext()
    {
        // GetInt returns 0 for a missing key, so a counter that was never set shows 0.
        spintext.text = PlayerPrefs.GetInt("SpinnerGame").ToString();
        boardtext.text= PlayerPrefs.GetInt("BoardGame").ToString();
        balloontext.text= PlayerPrefs.GetInt("BalloonGame").ToString();
    }

    public void showrewardpopup(string msg)
    {
        rewardtext.text = msg;
        // The collect button starts hidden. Invoke schedules showad, which schedules showbutton,
        // so the button and, in scene 0, the banner appear on a later call instead of inside this
        // one.
        collectbtn.SetActive(false);
        rewardpopup.SetActive(true);
        Invoke("showad", 0);
    }

    public void showNorewardpopup(string msg)
    {
        norewardtext.text = msg;
        norewardpopup.SetActive(true);
    }

    void showad() {
        Invoke("showbutton", 0);
    }

    void showbutton()
    {
        collectbtn.SetActive(true);
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            AdsIntegration.Instance.ShowBanner();
        }
    }

    public void collectreward()
    {
        // The interstitial is shown only if one is already loaded, and only then is "AdScreen"
        // written.
        if (AdsIntegration.Instance.IsInterstitialLoaded())
        {
            AdsIntegration.Instance.ShowInterstitial();
            PlayerPrefs.SetString("AdScreen", "RewardedGameClaim");
        }

        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            AdsIntegration.Instance.ShowBanner();
        }
        rewardpopup.SetActive(false);
        disableall();
        maincanvas.SetActive(true);        
        resettext();
    }
}
