/*
 * Runs a timed duck-shooting round. OnEnable computes a spawn area from the camera, resets the
 * score, the shared live-duck counter and the deadline, and starts a repeating spawner. Each spawn
 * enters at the left or right edge at a random height and is told to fly across, while Update
 * counts down and fires on the F key. Hits on Duck2D objects call die on their movement script and
 * add 5 points. When time runs out, spawning stops and the score is mapped to one reward through
 * PrizeDistribution.instance, and the quit methods pause, resume or hand over to MiniGameManager.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Firebase.Analytics;

public class Duck2DManager : MonoBehaviour
{
	[Header("Duck Spawn")]
	public GameObject duck;
	private int count;
	/// <summary>
	/// Static, so every instance shares this count. It is reset to zero on each enable and raised
	/// by one per spawn.
	/// </summary>
	public static int ducksalive;
	/// <summary>
	/// Spawn bounds in world space, filled in by OnEnable.
	/// </summary>
	private float minX, maxX, minY, maxY;
	public Camera camera;
	
	[Header("Time")]
    public float totaltime;
    /// <summary>
    /// Keeps the inspector round length from Awake, since totaltime is replaced by an absolute
    /// deadline on every enable.
    /// </summary>
    private float temptime;
    private float timeleft;
    private int minute;
    private int second;
    public Text timetext;
    private bool istimeover;
	
	[Header("Shoot")]
	public Transform pointer;
	public AudioClip firesound;
    private AudioSource _audio;
    [Header("Score")]
	public int score;
    public Text scoretext;
	
	[Header("Quit")]
    public GameObject quitpopup;
    
    /// <summary>
    /// createduck spawns while ducksalive is at most this value, so with 3 a fourth duck still
    /// appears when three are counted.
    /// </summary>
    public int spawnlimit = 3;
	
    void Awake()
	{
        temptime = totaltime;
    }
	
	private void OnEnable()
	{
		_audio = GetComponent<AudioSource>();
        _audio.volume = PlayerPrefs.GetFloat("Sound");
		
		// Viewport x values of -0.3 and 1.1 put spawn points past the left and right edges, and y
		// values of 0.2 to 0.75 keep ducks in the middle band of the screen.
		Vector3 min = camera.ViewportToWorldPoint(new Vector3(-0.3f, 0.2f, 10));
		Vector3 max = camera.ViewportToWorldPoint(new Vector3(1.1f, 0.75f, 10));
		minX = min.x;
		maxX = max.x;
		minY = min.y;
		maxY = max.y;

		ducksalive = 0;
        score = 0;
        scoretext.text = score.ToString();
        totaltime = temptime;
        // For example, a 60 s round enabled at 5 s of level time ends at 65 s.
        totaltime += Time.timeSinceLevelLoad;
        istimeover = false;

        // Each enable subtracts one from the stored BalloonGame count.
        PlayerPrefs.SetInt("BalloonGame", PlayerPrefs.GetInt("BalloonGame") - 1);
		
		// The first spawn comes after 2 s, then one attempt per second.
		InvokeRepeating("createduck",2,1);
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
	
	void createduck()
	{
		if(ducksalive <= spawnlimit)
		{
		    // Integer Range excludes the upper bound, so this returns 1 or 2 with equal odds. A 1
		    // spawns at the left edge heading right, and a 2 at the right edge heading left.
		    if(UnityEngine.Random.Range(1,3) == 1)
		    {

				GameObject makeduck = Instantiate(duck, new Vector3(minX, UnityEngine.Random.Range(minY, maxY), 0), Quaternion.identity);
				makeduck.transform.parent = transform;
				makeduck.GetComponent<Duck2DMovement>().changetoright();
				makeduck.SetActive(true);
				
			}
			else
			{
				GameObject makeduck = Instantiate(duck, new Vector3(maxX, UnityEngine.Random.Range(minY, maxY), 0), Quaternion.identity);
				makeduck.transform.parent = transform;
				makeduck.GetComponent<Duck2DMovement>().changetoleft();
				makeduck.SetActive(true);
				
			}
			count++;
			
			ducksalive++;
		}
	}
	
	private void checktime()
    {
        timeleft = totaltime - Time.timeSinceLevelLoad;
        // Truncation means the round ends once less than 1 s remains; 90.4 s left shows 01:30.
        second = (int)timeleft % 60;
        minute = (int)timeleft / 60;

        timetext.text = string.Format("{0:00}:{1:00}", minute, second);

        if (second <= 0 && minute <= 0)
        {
            istimeover = true;
            // Stops the spawner. istimeover then blocks further checktime and shoot calls, so the
            // prize is handed out once.
            CancelInvoke();
            prizedistribution();
        }
    }
	
	//shoot the ducks
	public void shoot()
	{
		if(!istimeover)
		{
            _audio.PlayOneShot(firesound);
			
			Vector3 pos = camera.ScreenToWorldPoint(pointer.position);

			RaycastHit2D hit = Physics2D.Raycast(pos, pointer.forward, 10f);
			
			if(hit)
			{
				// Only colliders tagged Duck2D score, and the duck's own die method decides what
				// happens to it. Any other hit still refreshes the score text.
				if(hit.collider.tag == "Duck2D")
				{
					hit.collider.gameObject.GetComponent<Duck2DMovement>().die();
					
					
					score += 5;
					
				}
				scoretext.text = score.ToString();
			}
			
			
		}
	}

    private void prizedistribution()
    {

        // Each duck is worth five points, so 6 ducks give 30, which lands in the score < 51 band
        // and earns 5 energy.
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
        // A timeScale of zero freezes scaled time, so the countdown and the spawner wait while the
        // popup is open. quitcancel restores 1.
        Time.timeScale = 0;
        quitpopup.SetActive(true);
    }

    public void proceedquit()
    {
        // Stops the spawner before leaving the round.
        CancelInvoke();
        FirebaseAnalytics.LogEvent("BLN_QUIT", "quit", 1);
        quitpopup.SetActive(false);
        transform.root.GetComponent<MiniGameManager>().quitproceed();
    }

    public void quitcancel()
    {
        Time.timeScale = 1;
        quitpopup.SetActive(false);
    }
	
	
}
