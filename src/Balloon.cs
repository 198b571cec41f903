/*
 * Runs a timed balloon-shooting round. OnEnable resets the score, sets an absolute deadline and
 * starts spawning balloons that rise and then remove themselves, while Update counts down each
 * frame and listens for the fire key. Shots raycast from the pointer and add points according to
 * the hit balloon's tag, and golden balloons push the deadline back instead. When the countdown
 * reaches zero, spawning stops and prizedistribution turns the final score into one reward through
 * PrizeDistribution.instance. The quit methods pause the game behind a popup and then either
 * resume or hand control to the MiniGameManager on the root object.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Firebase.Analytics;

public class Balloon : MonoBehaviour
{
    public GameObject[] balloon;
    public Transform pointer;
    /// <summary>
    /// World-space x range for spawns and the y just below the screen, filled in from the camera
    /// viewport in OnEnable.
    /// </summary>
    private float min;
    private float max;
    private float down;
    public float totaltime;
    /// <summary>
    /// Keeps the inspector round length from Awake, because totaltime is overwritten with an
    /// absolute deadline on every enable.
    /// </summary>
    private float temptime;
    public int score;
    private int minute;
    private int second;
    public Text timetext;
    public Text scoretext;
    private bool istimeover;
    private AudioSource _audio;
    public GameObject quitpopup;
    public AudioClip firesound;
    public Camera camera;
    public float speed = 5f;
    private float timeleft = 2f;

    void Awake()
    {
        temptime = totaltime;
        _audio = GetComponent<AudioSource>();
        _audio.volume = PlayerPrefs.GetFloat("Sound");
    }

    private void OnEnable()
    {
        // Viewport x values of 0.1 and 0.9 keep spawns away from the side edges, and y -0.2 places
        // them below the bottom edge so they rise into view.
        min = camera.ViewportToWorldPoint(new Vector3(0.1f, 0, 10)).x;
        max = camera.ViewportToWorldPoint(new Vector3(0.9f, 1, 10)).x;
        down = camera.ViewportToWorldPoint(new Vector3(1, -0.2f, 10)).y;
        // The first balloon comes after 0.5 s, then one every 0.5 s until CancelInvoke.
        InvokeRepeating("spawnballoon", 0.5f, 0.5f);
        score = 0;
        scoretext.text = score.ToString();
        totaltime = temptime;
        // totaltime now holds a deadline in level time, so a 30 s round enabled at 12 s ends at 42
        // s.
        totaltime += Time.timeSinceLevelLoad;
        istimeover = false;
        // Each enable subtracts one from the stored BalloonGame count.
        PlayerPrefs.SetInt("BalloonGame", PlayerPrefs.GetInt("BalloonGame") - 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (!istimeover)
        {
            checktime();

            if (Input.GetKeyDown(KeyCode.F))
            {
                shoot();
            }
        }
    }

    private void checktime()
    {
        timeleft = totaltime - Time.timeSinceLevelLoad;
        // The cast truncates toward zero: 65.7 s left gives minute 1 and second 5, and the round
        // ends once under 1 s remains, because 0.9 truncates to 00:00.
        second = (int)timeleft % 60;
        minute = (int)timeleft / 60;

        timetext.text = string.Format("{0:00}:{1:00}", minute, second);

        if (second <= 0 && minute <= 0)
        {
            istimeover = true;
            // Stops the spawn repeat. istimeover then blocks later checktime and shoot calls, so
            // the prize is handed out once.
            CancelInvoke();
            prizedistribution();
        }
    }

    void spawnballoon()
    {
        Vector3 spawnpos = new Vector3(UnityEngine.Random.Range(min, max), down, 0);
        GameObject balloonclone = Instantiate(balloon[UnityEngine.Random.Range(0, balloon.Length)], spawnpos, Quaternion.identity);
        balloonclone.transform.parent = transform;
        // Any clone not shot is removed 3 s after it spawns.
        Destroy(balloonclone, 3);
        balloonclone.GetComponent<Rigidbody2D>().velocity = Vector2.up * speed;
    }

    public void shoot()
    {
        if (!istimeover)
        {
            // The fire sound plays on every shot, hit or miss.
            _audio.PlayOneShot(firesound);

            Vector3 pos = camera.ScreenToWorldPoint(pointer.position);

            RaycastHit2D hit = Physics2D.Raycast(pos, pointer.forward, 10f);

            if (hit)
            {
                print(hit.transform.name);
                // Red scores 10, blue 5 and yellow 1. Golden adds no points but moves the deadline
                // 2 s later. Any other tag destroys nothing, though the score text is still
                // refreshed.
                if (hit.collider.tag == "RedBalloon")
                {
                    Destroy(hit.transform.gameObject);
                    score += 10;
                }
                else if (hit.collider.tag == "BlueBalloon")
                {
                    Destroy(hit.transform.gameObject);
                    score += 5;
                }
                else if (hit.collider.tag == "YellowBalloon")
                {
                    Destroy(hit.transform.gameObject);
                    score += 1;
                }
                else if (hit.collider.tag == "GoldenBalloon")
                {
                    Destroy(hit.transform.gameObject);
                    totaltime += 2;
                }
                scoretext.text = score.ToString();
            }
        }
    }

    private void prizedistribution()
    {

        // The bands are 25 points wide starting from 1. For example, a score of 130 fails every
        // test up to score < 151 and gets 250 coins, and anything above 275 gets the last prize.
        if (score <= 0)
        {
            PrizeDistribution.instance.zeroreward("No Balloon Shot");
        }
        else if (score > 0 && score < 26)
        {
            FirebaseAnalytics.LogEvent("BLN_ENG_2", "reward", 1);
            PrizeDistribution.instance.energyprize(2);
        }
        else if (score < 51)
        {
            FirebaseAnalytics.LogEvent("BLN_ENG_5", "reward", 1);
            PrizeDistribution.instance.energyprize(5);
        }
        else if (score < 76)
        {
            FirebaseAnalytics.LogEvent("BLN_BLT_10", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(10);
        }
        else if (score < 101)
        {
            FirebaseAnalytics.LogEvent("BLN_BLT_20", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(20);
        }
        else if (score < 126)
        {
            FirebaseAnalytics.LogEvent("BLN_COINS_100", "reward", 1);
            PrizeDistribution.instance.coinsprize(100);
        }
        else if (score < 151)
        {
            FirebaseAnalytics.LogEvent("BLN_COINS_250", "reward", 1);
            PrizeDistribution.instance.coinsprize(250);
        }
        else if (score < 176)
        {
            FirebaseAnalytics.LogEvent("BLN_COINS_500", "reward", 1);
            PrizeDistribution.instance.coinsprize(500);
        }
        else if (score < 201)
        {
            FirebaseAnalytics.LogEvent("BLN_SPIN", "reward", 1);
            PrizeDistribution.instance.spinprize(1);
        }
        else if (score < 226)
        {
            FirebaseAnalytics.LogEvent("BLN_GUN_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedgun();
        }
        else if (score < 251)
        {
            FirebaseAnalytics.LogEvent("BLN_BAG_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedbag();
        }
        else if (score < 276)
        {
            FirebaseAnalytics.LogEvent("BLN_GUNGRIP_FULL", "reward", 1);
            PrizeDistribution.instance.fullgripgun();
        }
        else if (score > 275)
        {
            FirebaseAnalytics.LogEvent("BLN_GUNCPT_FULL", "reward", 1);
            PrizeDistribution.instance.fullcapacitygun();
        }
    }

    public void quitgame()
    {
        // A timeScale of zero freezes scaled time, which the countdown, the spawn timer and
        // physics all use, while the popup is shown. quitcancel sets it back to 1.
        Time.timeScale = 0;
        quitpopup.SetActive(true);
    }

    public void proceedquit()
    {
        CancelInvoke();
        FirebaseAnalytics.LogEvent("BLN_QUIT", "quit", 1);
        quitpopup.SetActive(false);
        // Leaving the round is handed to the MiniGameManager on the root object.
        transform.root.GetComponent<MiniGameManager>().quitproceed();
    }

    public void quitcancel()
    {
        Time.timeScale = 1;
        quitpopup.SetActive(false);
    }
}
