/*
 * Runs a one-shot target round. A board glides between random waypoints each frame, and the player
 * gets a single bullet per enable. A hit leaves a temporary mark on the struck object and awards
 * the prize keyed by that object's name. A miss gives the zero reward, and either way the bullet
 * is spent. The quit methods pause behind a popup and then either resume or hand over to the
 * MiniGameManager on the root object.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Firebase.Analytics;

public class Board : MonoBehaviour
{
    public Transform[] points;
    public Transform pointer;
    private Transform _transform;
    private Transform destination;
    public float speed;
    public GameObject spot;
    private int bullets;
    public Text bullettext;
    private AudioSource _audio;
    public GameObject quitpopup;
    public AudioClip firesound;
    public Camera camera;
    void Start()
    {
        _audio = GetComponent<AudioSource>();
        _audio.volume = PlayerPrefs.GetFloat("Sound");
    }
    private void OnEnable()
    {
        // One shot per round; shoot does nothing once this reaches zero.
        bullets = 1;
        bullettext.text = bullets.ToString();
        _transform = transform;
        destination = points[UnityEngine.Random.Range(0, points.Length)];
        // Each enable subtracts one from the stored BoardGame count.
        PlayerPrefs.SetInt("BoardGame", PlayerPrefs.GetInt("BoardGame") - 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Within 0.5 units of the current waypoint, a new one is drawn at random. It may be the
        // same waypoint, in which case another is drawn on the next frame.
        if (Vector3.Distance(_transform.position, destination.position) < 0.5f)
        {
            destination = points[UnityEngine.Random.Range(0, points.Length)];
        }
        // The step is speed times frame time, and MoveTowards stops at the target rather than
        // overshooting it.
        _transform.position = Vector3.MoveTowards(_transform.position, destination.position, speed * Time.deltaTime);
        if (Input.GetKeyDown(KeyCode.F))
        {
            shoot();
        }
    }


    public void shoot()
    {
        if (bullets > 0)
        {
            _audio.PlayOneShot(firesound);
            Vector3 pos = camera.ScreenToWorldPoint(pointer.position);

            RaycastHit2D hit = Physics2D.Raycast(pos, pointer.forward, 10f);

            if (hit)
            {
                print(hit.transform.name);
                // The mark is parented to the struck object so it moves with the board, and it is
                // removed after 5 s.
                GameObject spotclone = Instantiate(spot, hit.point, spot.transform.rotation);
                spotclone.transform.parent = hit.transform;
                Destroy(spotclone, 5);
                // Prizes only come from objects named "1" to "10". Any other name falls through
                // every branch and gives nothing, but the bullet is still spent.
                prizedistribution(hit.transform.name);
                bullets -= 1;
            }
            else
            {
                // "0" is the miss code and leads to the zero reward.
                prizedistribution("0");
                bullets -= 1;
            }
            bullettext.text = bullets.ToString();
        }
    }

    
    private void prizedistribution(string name)
    {
        if(name == "0")
        {
            Debug.Log("000");
            PrizeDistribution.instance.zeroreward("Shot Missed");
        }
        else if (name == "1")
        {
            FirebaseAnalytics.LogEvent("BRD_ENG_2", "reward", 1);
            PrizeDistribution.instance.energyprize(2);
        }
        else if (name == "2")
        {
            FirebaseAnalytics.LogEvent("BRD_ENG_5", "reward", 1);
            PrizeDistribution.instance.energyprize(5);
        }
        else if (name == "3")
        {
            FirebaseAnalytics.LogEvent("BRD_BLT_10", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(10);
        }
        else if (name == "4")
        {
            FirebaseAnalytics.LogEvent("BRD_BLT_20", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(20);
        }
        else if (name == "5")
        {
            FirebaseAnalytics.LogEvent("BRD_COIN_100", "reward", 1);
            PrizeDistribution.instance.coinsprize(100);
        }
        else if (name == "6")
        {
            FirebaseAnalytics.LogEvent("BRD_COIN_250", "reward", 1);
            PrizeDistribution.instance.coinsprize(250);
        }
        else if (name == "7")
        {
            FirebaseAnalytics.LogEvent("BRD_COIN_500", "reward", 1);
            PrizeDistribution.instance.coinsprize(500);
        }
        else if (name == "8")
        {
            FirebaseAnalytics.LogEvent("BRD_SPIN", "reward", 1);
            PrizeDistribution.instance.spinprize(1);
        }
        else if (name == "9")
        {
            FirebaseAnalytics.LogEvent("BRD_GUN_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedgun();
        }
        else if (name == "10")
        {
            FirebaseAnalytics.LogEvent("BRD_BAG_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedbag();
        }
    }

    public void quitgame()
    {
        // The quit popup opens only while the bullet is unspent.
        if (bullets > 0)
        {
            Time.timeScale = 0;
            quitpopup.SetActive(true);
        }
    }

    public void proceedquit()
    {
        FirebaseAnalytics.LogEvent("BRD_QUIT", "quit", 1);
        quitpopup.SetActive(false);
        transform.root.GetComponent<MiniGameManager>().quitproceed();
    }

    public void quitcancel()
    {
        Time.timeScale = 1;
        quitpopup.SetActive(false);
    }
}
