/*
 * Runs one round of the shooting game from the player object. Start reads the mode and the wave or
 * state index from PlayerPrefs, activates the matching wave objects or infinity state, and places
 * the player. Update counts the timer down, refreshes the HUD texts, and ends the round on
 * time-out, an empty bag, four crow warnings or a reached kill target. The end-of-round handlers
 * run through Invoke; they add the round's coins and score to PlayerPrefs totals, raise the unlock
 * index and start the next wave or state in place. PlayerPrefs and the static Variable counters
 * carry the state shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic; 
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class Player : MonoBehaviour {

	public GunManager gunManager;
	public Text bulletText;
	public Text timeText;
	public Text coinText;
	public Text scoreText;
	public Text duckText;
	public GameObject seasonCompletedMessage;
	public GameObject seasonFailedMessage;
	public GameObject gameoverpanel,allSeasonsCompletedMessage,stateCompletedMessage,states,waveselectionpanel;
	public Text bulletstate,duckstate,coinstate,bonuscoinstate,scorestate;
	public GameObject[] waves;
	public GameObject[] playerPositions;
	public GameObject[] lights;
	/// <summary>
	/// Seconds left in the round. Each StartWave method and StartInfinity overwrites it, and Update
	/// counts it down.
	/// </summary>
	public float elapsed = 60.0f;
	/// <summary>
	/// Chooses between the twelve waves keyed by WaveIndex and the infinity states keyed by
	/// StateIndex. It also picks the analytics names and the end-of-round panels.
	/// </summary>
	public bool isWaveMode = true;
	/// <summary>
	/// Set by Jerk. While it is true, Update tilts the player each frame until xRot runs down to
	/// zero.
	/// </summary>
	bool jerk = false;
	float xRot = 10.0f;
	AudioSource audio;
	public AudioClip failsound,completesound;
	/// <summary>
	/// Ducks held back hidden when the active waves hold more than six. releaseduckfromlist shows
	/// them from the front of the list.
	/// </summary>
	public List<GameObject> ducklist;

	// Use this for initialization
	void Start () {
		ducklist = new List<GameObject>();
		
        PlayerPrefs.SetInt("PlusBtn", 1);
		
		audio = GetComponent<AudioSource>();
        audio.volume = PlayerPrefs.GetFloat("Music");
        // Round counters are cleared and the current coins and score zeroed before a wave or state
        // sets its own Target.
        Variable.Reset();
		PlayerPrefs.SetInt("CURRENT_COINS_KEY", 0);
		PlayerPrefs.SetInt("CURRENT_SCORE_KEY", 0);
		FirebaseAnalytics.LogEvent("Gun"+(PlayerPrefs.GetInt("WeaponIndex")+1),"Gun",1);

		if (isWaveMode) {
			FirebaseAnalytics.LogEvent("Wave_Played","wave",1);
			
			// WaveIndex 0 to 11 selects StartWave1 to StartWave12. Any other value starts no wave,
			// and elapsed keeps its serialized value.
			int waveIndex = PlayerPrefs.GetInt("WaveIndex");
			FirebaseAnalytics.LogEvent("L1_W"+(waveIndex+1)+"_play","levelwave",1);
			if(waveIndex==0)
			{
 				StartWave1();
			}
			else if(waveIndex==1)
			{
 				StartWave2();
			}
			else if(waveIndex==2)
			{
 				StartWave3();
			}
			else if(waveIndex==3)
			{
 				StartWave4();
			}
			else if(waveIndex==4)
			{
 				StartWave5();
			}
			else if(waveIndex==5)
			{
 				StartWave6();
			}
			else if(waveIndex==6)
			{
 				StartWave7();
			}
			else if(waveIndex==7)
			{
 				StartWave8();
			}
			else if(waveIndex==8)
			{
 				StartWave9();
			}
			else if(waveIndex==9)
			{
 				StartWave10();
			}
			else if(waveIndex==10)
			{
 				StartWave11();
			}
			else if(waveIndex==11)
			{
 				StartWave12();
			}
		}
		else
		{
			FirebaseAnalytics.LogEvent("Infinity_Played","wave",1);
			StartInfinity();
		}
		// Gameplay is entered only after the wave or state has been set up.
		ScreenManager.GamePlay();
		ScreenManager.Instance.CurrentScreen = "GamePlay";

		AdsIntegration.Instance.HideBanner();
    	AdsIntegration.Instance.LoadInterstitial();
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.T))
		{
			elapsed +=300;
		}
		if(Input.GetKeyDown(KeyCode.Y))
		{
			GetComponentInChildren<GunManager>().CurrentGun.ammo +=50;
		}
		if(Input.GetKeyDown(KeyCode.C))
		{
			Variable.Killed = Variable.Target;
		}
		// Everything below runs only while ScreenManager reports the round as started.
		if(!ScreenManager.Started)
			return;
			
		elapsed-=Time.deltaTime;
		bulletText.text = gunManager.CurrentGun.ammo.ToString()+"/"+gunManager.CurrentGun.bag.ToString(); 
		// Example: elapsed 125.7 gives (int)(125.7/60) = 2 and (int)(125.7%60) = 5, shown as
		// "02:05".
		timeText.text = ((int)(elapsed/60)).ToString("00")+":"+((int)(elapsed%60)).ToString("00");//"00:00"
		coinText.text = PlayerPrefs.GetInt("CURRENT_COINS_KEY").ToString();
		scoreText.text = PlayerPrefs.GetInt("CURRENT_SCORE_KEY").ToString();
		if(isWaveMode)
		duckText.text = ""+Variable.Killed+"/"+Variable.Target;

		// An empty bag with time left opens the no-cartridge popup one second later. The checks
		// below still run in the same frame.
		if (GetComponentInChildren<GunManager>().CurrentGun.IsBagEmpty) {            
			if (elapsed > 0) {                                
				ScreenManager.Menu();
				Invoke("NoCartridgePopup",1f);				
			}
		}
		
		// Four crow warnings reset the counter and fail the round.
		if (ActivityCrow.WarningCounter>=4) {
			ActivityCrow.WarningCounter = 0;
			ScreenManager.Menu();
			FirebaseAnalytics.LogEvent("LowBullets","bullet",1);
			DisplaySeasonFailedMessage();
		}		
		// Time-out is tested before the kill target, so a frame where both hold counts as a
		// failure.
		if (elapsed <= 0)
        {
			ScreenManager.Menu();
            elapsed = 0.0f;
            
			if(isWaveMode)
			FirebaseAnalytics.LogEvent("L1_W"+(PlayerPrefs.GetInt("WaveIndex")+1)+"_fail","fail",1);
			else
			FirebaseAnalytics.LogEvent("L2_W"+PlayerPrefs.GetInt("StateIndex")+"_fail","fail",1);
            DisplaySeasonFailedMessage();
			
        }
        else if (Variable.Killed >= Variable.Target)
        {		
			// Completion handlers run 5 seconds after the target is reached.
			if(isWaveMode)
			{
				ScreenManager.Menu();
				int waveIndex = PlayerPrefs.GetInt("WaveIndex");
				FirebaseAnalytics.LogEvent("L1_W"+(waveIndex+1)+"_pass","pass",1);

				// The first clear of the last wave (index 11), tracked by the lastplayed key,
				// shows the all-seasons message. Later clears go through SeasonCompleted like any
				// other wave.
				if(waveIndex==11)
				{
					if(PlayerPrefs.GetInt("lastplayed")==0)
					{
						Invoke("AllSeasonsCompleted",5f);
						PlayerPrefs.SetInt("lastplayed",1);
					}
					else
					{
						Invoke("SeasonCompleted",5f);
					}
				}
				else
				{
					Invoke("SeasonCompleted",5f);                    
				}
			}
			else
			{
				// State analytics names use StateIndex as stored, while wave names add one to
				// WaveIndex.
				int stateIndex = PlayerPrefs.GetInt("StateIndex");
				FirebaseAnalytics.LogEvent("L2_W"+stateIndex+"_pass");
				// States at index 26 and above stop the round but open no completion panel.
				ScreenManager.Menu();
				if(stateIndex<26)
				{
					Invoke("StateCompleted",5f);
				}
			}
        }				

		// Example with jerkPitch 6 and quickness 2: the player pitches by -6, -4 and -2 on three
		// frames. xRot then reaches 0, is reset to 6 and jerk ends, for 12 degrees in all.
		if (jerk) {
			transform.Rotate (-xRot, 0, 0);
			xRot -= GetComponentInChildren<GunManager>().CurrentGun.quickness;
			xRot = Mathf.Clamp(xRot, 0, GetComponentInChildren<GunManager>().CurrentGun.jerkPitch);
			if (xRot <= 0) {
				xRot = GetComponentInChildren<GunManager>().CurrentGun.jerkPitch;
				jerk = false;
			}
		}
	}
	
	/// <summary>
	/// Zeroes the round's coins, score and bonus coins, so every StartWave method begins with empty
	/// round totals.
	/// </summary>
	void DeactivateAllWaves()
	{
		PlayerPrefs.SetInt("CURRENT_COINS_KEY", 0);
    	PlayerPrefs.SetInt("CURRENT_SCORE_KEY", 0);
		PlayerPrefs.SetInt("BONUS_COINS", 0);
 	if(waves.Length>0){
	      for (int i = 0; i < waves.Length; i++)
	          waves[i].SetActive(false);
	}	
	}

	/// <summary>
	/// Appends every duck of waves[index] to ducklist in array order and hides each one.
	/// </summary>
	public void addducksinlist(int index)
	{
		Wave wave = waves[index].GetComponent<Wave>();
		int n = wave.ducks.Length;
		for(int i=0;i<n;i++)
		{
			ducklist.Add(wave.ducks[i]);
			wave.ducks[i].SetActive(false);
		}
	}
	/// <summary>
	/// Shows ducks from the front of the list and removes them, at most six per call. Example: 10
	/// queued ducks leave 4 queued; 6 or fewer are all shown.
	/// </summary>
	public void releaseduckfromlist()
	{
		if(ducklist.Count>6)
		{
			for(int i=0;i<6;i++)
			{
				ducklist[0].SetActive(true);
				ducklist.RemoveAt(0);
			}
		}
		else
		{
			int n = ducklist.Count;
			for(int i=0;i<n;i++)
			{
				ducklist[0].SetActive(true);
				ducklist.RemoveAt(0);
			}
		}		
	}

	/// <summary>
	/// Waves 1 to 6 share this order: clear all waves, then activate and reset waves[n-1]. Its
	/// ducks are queued only when there are more than six, so at most six start visible. Then the
	/// player moves to position n-1. Targets run 3, 5, 7, 9, 11, 13 kills, with 45, 50, 60, 70, 80
	/// and 90 seconds.
	/// </summary>
	public void StartWave1()
	{
		DeactivateAllWaves();
		
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[0].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(0);
			releaseduckfromlist();
		}
		SetPlayerPosition(0);
		Variable.Reset();
		Variable.Target = 3;
		elapsed = 45f;
	}

	public void StartWave2()
	{
		DeactivateAllWaves();
		waves[1].SetActive(true);
		waves[1].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[1].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(1);
			releaseduckfromlist();
		}
		SetPlayerPosition(1);
		Variable.Reset();
		Variable.Target = 5;
		elapsed = 50.0f;
	}

	public void StartWave3()
	{
		DeactivateAllWaves();
		waves[2].SetActive(true);
		waves[2].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[2].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(2);
			releaseduckfromlist();
		}
		SetPlayerPosition(2);
		Variable.Reset();
		Variable.Target = 7;
		elapsed = 60.0f;
	}

	public void StartWave4()
	{
		DeactivateAllWaves();
		waves[3].SetActive(true);
		waves[3].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[3].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(3);
			releaseduckfromlist();
		}
		SetPlayerPosition(3);
		Variable.Reset();
		Variable.Target = 9;
		elapsed = 70.0f;
	}
	public void StartWave5()
	{
		DeactivateAllWaves();
		waves[4].SetActive(true);
		waves[4].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[4].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(4);
			releaseduckfromlist();
		}
		SetPlayerPosition(4);
		Variable.Reset();
		Variable.Target = 11;
		elapsed = 80.0f;
	}
	public void StartWave6()
	{
		DeactivateAllWaves();
		waves[5].SetActive(true);
		waves[5].GetComponent<Wave>().Reset();
		ducklist.Clear();
		if(waves[5].GetComponent<Wave>().ducks.Length>6)
		{
			addducksinlist(5);
			releaseduckfromlist();
		}
		SetPlayerPosition(5);
		Variable.Reset();
		Variable.Target = 13;
		elapsed = 90.0f;
	}
	/// <summary>
	/// Waves 7 to 12 combine three of the first five wave objects: 7 uses 0,1,2; 8 uses 0,1,3; 9
	/// uses 0,2,3; 10 uses 0,2,4; 11 uses 0,3,4; 12 uses 1,3,4. Targets rise by two from 15 to 25
	/// and time by ten from 100 to 150 seconds.
	/// </summary>
	public void StartWave7()
	{
		DeactivateAllWaves();
		ducklist.Clear();
		//wave1
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		addducksinlist(0);
		//wave2
		waves[1].SetActive(true);
		waves[1].GetComponent<Wave>().Reset();
		waves[2].SetActive(true);
		waves[2].GetComponent<Wave>().Reset();
		// n totals the ducks of the three active waves. Above six, all are queued in wave order
		// and only the first six are shown.
		int n = waves[0].GetComponent<Wave>().ducks.Length+waves[1].GetComponent<Wave>().ducks.Length+waves[2].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			addducksinlist(0);
			addducksinlist(1);
			addducksinlist(2);
			releaseduckfromlist();
		}
		SetPlayerPosition(6);
		Variable.Reset();
		Variable.Target = 15;
		elapsed = 100.0f;
	}
	public void StartWave8()
	{
		DeactivateAllWaves();
		//wave1
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		//wave2
		waves[1].SetActive(true);
		waves[1].GetComponent<Wave>().Reset();
		//wave4
		waves[3].SetActive(true);
		waves[3].GetComponent<Wave>().Reset();
		int n = waves[0].GetComponent<Wave>().ducks.Length+waves[1].GetComponent<Wave>().ducks.Length+waves[3].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			addducksinlist(0);
			addducksinlist(1);
			addducksinlist(3);
			releaseduckfromlist();
		}
		SetPlayerPosition(7);
		Variable.Reset();
		Variable.Target = 17;
		elapsed = 110.0f;
	}
	public void StartWave9()
	{
		DeactivateAllWaves();
		//wave1
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		//wave3
		waves[2].SetActive(true);
		waves[2].GetComponent<Wave>().Reset();
		//wave4
		waves[3].SetActive(true);
		waves[3].GetComponent<Wave>().Reset();
		int n = waves[0].GetComponent<Wave>().ducks.Length+waves[2].GetComponent<Wave>().ducks.Length+waves[3].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			
			addducksinlist(0);
			addducksinlist(2);
			addducksinlist(3);
			releaseduckfromlist();
		}
		SetPlayerPosition(8);
		Variable.Reset();
		Variable.Target = 19;
		elapsed = 120.0f;
	}
	public void StartWave10()
	{
		DeactivateAllWaves();
		//wave1
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		//wave3
		waves[2].SetActive(true);
		waves[2].GetComponent<Wave>().Reset();
		//wave5
		waves[4].SetActive(true);
		waves[4].GetComponent<Wave>().Reset();
		int n = waves[0].GetComponent<Wave>().ducks.Length+waves[2].GetComponent<Wave>().ducks.Length+waves[4].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			addducksinlist(0);
			addducksinlist(2);
			addducksinlist(4);
			releaseduckfromlist();
		}
		SetPlayerPosition(9);
		Variable.Reset();
		Variable.Target = 21;
		elapsed = 130.0f;
	}
	public void StartWave11()
	{
		DeactivateAllWaves();
		//wave1
		waves[0].SetActive(true);
		waves[0].GetComponent<Wave>().Reset();
		//wave4
		waves[3].SetActive(true);
		waves[3].GetComponent<Wave>().Reset();
		//wave5
		waves[4].SetActive(true);
		waves[4].GetComponent<Wave>().Reset();
		int n = waves[0].GetComponent<Wave>().ducks.Length+waves[3].GetComponent<Wave>().ducks.Length+waves[4].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			addducksinlist(0);
			addducksinlist(3);
			addducksinlist(4);
			releaseduckfromlist();
		}
		SetPlayerPosition(10);
		Variable.Reset();
		Variable.Target = 23;
		elapsed = 140.0f;
	}
	public void StartWave12()
	{
		DeactivateAllWaves();
		//wave2
		waves[1].SetActive(true);
		waves[1].GetComponent<Wave>().Reset();
		//wave4
		waves[3].SetActive(true);
		waves[3].GetComponent<Wave>().Reset();
		//wave5
		waves[4].SetActive(true);
		waves[4].GetComponent<Wave>().Reset();
		int n = waves[1].GetComponent<Wave>().ducks.Length+waves[3].GetComponent<Wave>().ducks.Length+waves[4].GetComponent<Wave>().ducks.Length;
		ducklist.Clear();
		if(n>6)
		{
			addducksinlist(1);
			addducksinlist(3);
			addducksinlist(4);
			releaseduckfromlist();
		}
		SetPlayerPosition(11);
		Variable.Reset();
		Variable.Target = 25;
		elapsed = 150.0f;
	}	

	/// <summary>
	/// Does nothing when playerPositions is empty. The marker's rotation is also stored in
	/// FPSController.originalRotation, not only in the transform.
	/// </summary>
	void SetPlayerPosition(int index){
		if (playerPositions.Length > 0) {
			GetComponent<FPSController>().originalRotation = playerPositions[index].transform.rotation;
			transform.position = playerPositions[index].transform.position;
			transform.rotation = playerPositions[index].transform.rotation;
			// In infinity mode the DuckManager's two routes and its lake are taken from the Route
			// named after the position. For example, index 2 reads "Routes (3)".
			if(!isWaveMode)
			{
				GameObject.Find("DuckManager").GetComponent<DuckManager>().routes[0]=GameObject.Find("Routes ("+(index+1)+")").GetComponent<Route>().positions[0];
				GameObject.Find("DuckManager").GetComponent<DuckManager>().routes[1]=GameObject.Find("Routes ("+(index+1)+")").GetComponent<Route>().positions[1];
				GameObject.Find("DuckManager").GetComponent<DuckManager>().lake=GameObject.Find("Routes ("+(index+1)+")").GetComponent<Route>().positions[2];
			}
		}
	}


	/// <summary>
	/// Example: StateIndex 3 uses playerPositions[2] and needs 30 kills in 150 seconds. Above 4,
	/// Random.Range(0,4) picks a position from 0 to 3, since the integer upper bound is exclusive.
	/// </summary>
	public void StartInfinity(){
		int index = PlayerPrefs.GetInt("StateIndex");
		FirebaseAnalytics.LogEvent("L2_W"+index+"_play","levelwave",1);
		SetPlayerPosition(index<=4? index-1: Random.Range(0,4));
		Variable.Reset();
		Variable.Target = index*10;
		elapsed = 150;
	}

	/// <summary>
	/// Starts the tilt that Update plays out, at the current gun's full jerkPitch.
	/// </summary>
	public void Jerk()
	{
		xRot = GetComponentInChildren<GunManager>().CurrentGun.jerkPitch;
		jerk = true;
	}
	/// <summary>
	/// Fills the stats panel from the round's PlayerPrefs values. The duck figure is current coins
	/// divided by 15 in integers, so 100 coins show 6.
	/// </summary>
	void showstates()
	{
		bulletstate.text=Gun.bulletcount.ToString();
        duckstate.text=(PlayerPrefs.GetInt("CURRENT_COINS_KEY")/15).ToString();
        scorestate.text=PlayerPrefs.GetInt("CURRENT_SCORE_KEY").ToString();
        coinstate.text=(PlayerPrefs.GetInt("CURRENT_COINS_KEY")).ToString();
        bonuscoinstate.text=PlayerPrefs.GetInt("BONUS_COINS").ToString();
        // Bonus coins are folded into current coins only after they are displayed. The completion
        // handlers then add them to TOTAL_COIN_KEY.
        Gun.bulletcount=0;
        PlayerPrefs.SetInt("CURRENT_COINS_KEY", PlayerPrefs.GetInt("CURRENT_COINS_KEY") + PlayerPrefs.GetInt("BONUS_COINS"));
	}

	void DisplaySeasonCompletedMessage()
	{
		 print("Check");
		PrizeDistribution.instance.checkbag();
		PrizeDistribution.instance.checkgun();
		
		audio.PlayOneShot(completesound);
		showstates();
		ScreenManager.SetActive("Canvas","SeasonCompletedMessage");
		states.SetActive(true);
		// One stats panel is moved under whichever end panel is shown, so success, failure and
		// state completion share it.
		states.transform.parent=seasonCompletedMessage.transform;
    }

	/// <summary>
	/// Runs 5 seconds after a non-final wave is cleared, and also after later clears of the final
	/// wave.
	/// </summary>
	void SeasonCompleted()
	{
			  
        DisplaySeasonCompletedMessage();
        
		int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");        
        int currlevel=  PlayerPrefs.GetInt("WaveIndex");
        print("lastlevel "+lastLevelUnlocked);
        print("currlevel "+currlevel);
        // The unlock rises only when the furthest unlocked wave is played, and it stops at 11.
        // Example: clearing wave index 3 with 3 unlocked queues the Gun2 popup and stores 4.
        if(currlevel==lastLevelUnlocked)
        {
			if(lastLevelUnlocked==1)
				Invoke("UpgradesAvailablePopup",0.2f);
			else if(lastLevelUnlocked==3)
				Invoke("Gun2AvailablePopup",0.2f);	
			lastLevelUnlocked++;
			if(lastLevelUnlocked>11)
				lastLevelUnlocked = 11;
			print("lastlevelIf "+lastLevelUnlocked);
			PlayerPrefs.SetInt("LastLevelUnlocked", lastLevelUnlocked);           
			PlayerPrefs.Save();
        }

     
     
        // Round coins and score are added to the lifetime totals, then zeroed for the next round.
        PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            
             PlayerPrefs.SetInt("CURRENT_COINS_KEY", 0);
             PlayerPrefs.SetInt("CURRENT_SCORE_KEY", 0);
              
        // Chains into the wave after the cleared one by name, the last wave replaying itself. For
        // example, clearing WaveIndex 3 records WaveIndex 4 and runs StartWave5.
        PlayerPrefs.SetInt("WaveIndex", Mathf.Min(currlevel+1, 11));
        Invoke("StartWave"+(PlayerPrefs.GetInt("WaveIndex")+1),0f);
        

        print("Season Completed Successfully!");
	}

	void DisplayAllSeasonsCompletedMessage()
	{
		print("Check");
		PrizeDistribution.instance.checkbag();
		PrizeDistribution.instance.checkgun();
		
		audio.PlayOneShot(completesound);
		allSeasonsCompletedMessage.GetComponent<Deactivator>().Activate();
    }

	/// <summary>
	/// Unlike SeasonCompleted, it shows no stats panel, adds no bonus coins and starts no further
	/// wave. With WaveIndex and the unlock both at 11, the cap keeps the unlock at 11.
	/// </summary>
	void AllSeasonsCompleted()
	{
			  
        DisplayAllSeasonsCompletedMessage();
		int lastLevelUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");        
        int currlevel=  PlayerPrefs.GetInt("WaveIndex");

        if(currlevel==lastLevelUnlocked)
        {
			lastLevelUnlocked++;
			if(lastLevelUnlocked>11)
				lastLevelUnlocked = 11;
			PlayerPrefs.SetInt("LastLevelUnlocked", lastLevelUnlocked);           
			PlayerPrefs.Save();
        }

        PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            
             PlayerPrefs.SetInt("CURRENT_COINS_KEY", 0);
             PlayerPrefs.SetInt("CURRENT_SCORE_KEY", 0);

        print("All Seasons Completed Successfully!");
	}

	/// <summary>
	/// Shows the game-over panel at once. One second later checkweaponupdate may cover it with an
	/// upgrade popup.
	/// </summary>
	void DisplaySeasonFailedMessage()
	{
		print("Check");
		PrizeDistribution.instance.checkbag();
		PrizeDistribution.instance.checkgun();
		audio.PlayOneShot(failsound);
		showstates();
		ScreenManager.SetActive("Canvas","GameOverPanel");
		states.SetActive(true);
		states.transform.parent=gameoverpanel.transform;
		Invoke("checkweaponupdate",1f);
    }

    /// <summary>
    /// The upgrade popup is offered in every infinity round, and in wave mode only past WaveIndex
    /// 3. It appears while a stat of the current weapon differs from the values tested here: grip
    /// and range 3 for weapon index 0, otherwise grip, range and magazine 5 and recoil 4. Its
    /// Escape goBackPanel is set to "GameOverPanel".
    /// </summary>
    void checkweaponupdate()
    {
    	bool weaponupgrade = false;
    	if(isWaveMode)
    	{
    		if(PlayerPrefs.GetInt("WaveIndex")>3)
    		{
    			weaponupgrade = true;
    		}
    	}
    	else
    	{
    		weaponupgrade = true;
    	}

    	if(weaponupgrade)
    	{
    		FirebaseAnalytics.LogEvent("L_FAIL_UPGRADE","upgrade_popup",1);
    		int weaponIndex = PlayerPrefs.GetInt("WeaponIndex");
	    	if(weaponIndex==0)
	    	{
	    		if(PlayerPrefs.GetInt("Weapon1Grip")!=3 || PlayerPrefs.GetInt("Weapon1Range")!=3)
		    	{		    		
					GameObject popup = ScreenManager.SetActive("Canvas","WeaponUpdatePopup");
					popup.GetComponent<Escape>().goBackPanel = "GameOverPanel";
				}
		    	else
		    	{
		    		ScreenManager.SetActive("Canvas","GameOverPanel");
		    	}
	    	}
	    	else
	    	{
	    		if(PlayerPrefs.GetInt("Weapon2Grip")!=5 || PlayerPrefs.GetInt("Weapon2Range")!=5 || PlayerPrefs.GetInt("Weapon2Magazine")!=5 || PlayerPrefs.GetInt("Weapon2Recoil")!=4)
		    	{
					GameObject popup = ScreenManager.SetActive("Canvas","WeaponUpdatePopup");
					popup.GetComponent<Escape>().goBackPanel = "GameOverPanel";
				}
		    	else
		    	{
		    		ScreenManager.SetActive("Canvas","GameOverPanel");
		    	}
	    	}
    	}
    	else
    		{
    			ScreenManager.SetActive("Canvas","GameOverPanel");
    		}
    }

	void DisplayStateCompletedMessage()
	{
		print("Check");
		PrizeDistribution.instance.checkbag();
		PrizeDistribution.instance.checkgun();
		showstates();
		ScreenManager.SetActive("Canvas","StateCompletedMessage");
		states.SetActive(true);
		states.transform.parent=stateCompletedMessage.transform;
    }

	/// <summary>
	/// Unlocks the next state only when the furthest one was played. It then sets StateIndex to
	/// LastStateUnlocked, not currstate+1, so replaying state 2 with 5 unlocked moves on to state
	/// 5.
	/// </summary>
	void StateCompleted()
	{
			  
        DisplayStateCompletedMessage();
		int lastStateUnlocked = PlayerPrefs.GetInt("LastStateUnlocked");        
        int currstate=  PlayerPrefs.GetInt("StateIndex");

        if(currstate==lastStateUnlocked)
        {
			lastStateUnlocked++;			
			PlayerPrefs.SetInt("LastStateUnlocked", lastStateUnlocked);           
			PlayerPrefs.Save();
        }

        PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + PlayerPrefs.GetInt("CURRENT_COINS_KEY"));
            PlayerPrefs.SetInt("TOTAL_SCORE_KEY", PlayerPrefs.GetInt("TOTAL_SCORE_KEY") + PlayerPrefs.GetInt("CURRENT_SCORE_KEY"));
            
             PlayerPrefs.SetInt("CURRENT_COINS_KEY", 0);
             PlayerPrefs.SetInt("CURRENT_SCORE_KEY", 0);
              
        currstate = lastStateUnlocked;
        PlayerPrefs.SetInt("StateIndex",currstate);
        // Spawned birds and groups are cleared before the next state starts, while the completion
        // panel is still shown.
        ResetInfinity();
		StartInfinity();

        print("State Completed Successfully!");
	}

	/// <summary>
	/// Destroys every object tagged Group or Duck and then resets DuckManager. Unity applies
	/// Destroy at the end of the frame, so these objects can still be found until then.
	/// </summary>
	public void ResetInfinity()
	{
		GameObject[] groups = GameObject.FindGameObjectsWithTag("Group");
        if (groups.Length > 0)
            for (int i = 0; i < groups.Length; i++)
                Destroy(groups[i]);
        
		 GameObject[] birds = GameObject.FindGameObjectsWithTag("Duck");
        if (birds.Length > 0)
            for (int i = 0; i < birds.Length; i++)
                Destroy(birds[i]);
		GameObject.Find("DuckManager").GetComponent<DuckManager>().Reset();
	}

	/// <summary>
	/// Restarts the state stored in StateIndex from a clean field and returns to the HUD in
	/// gameplay. The Player is looked up by tag rather than through this instance.
	/// </summary>
	public void ProcessStates()
	{
		ResetInfinity();
        GameObject.FindWithTag("Player").GetComponent<Player>().StartInfinity();
		ScreenManager.SetActive("Canvas","HudPanel");
		ScreenManager.Instance.CurrentScreen = "GamePlay";
        ScreenManager.GamePlay();        
	}

	void UpgradesAvailablePopup(){
		GameObject popup = ScreenManager.GetChild("Canvas","UpgradesAvailablePopup");
		popup.SetActive(true);
	}
	void Gun2AvailablePopup(){
		GameObject popup = ScreenManager.GetChild("Canvas","Gun2AvailablePopup");
		popup.SetActive(true);
	}


	/// <summary>
	/// Opened one second after Update finds the bag empty with time left.
	/// </summary>
	void NoCartridgePopup(){
		GameObject popup = ScreenManager.GetChild("Canvas","NoCartridgePopup");
		popup.SetActive(true);
	}

	/// <summary>
	/// With an interstitial loaded, it shows the ad and stores in AdScreen which menu it came from.
	/// Build index 1 counts as the wave scene and any other scene as infinity. Screens not matched
	/// leave AdScreen unchanged. Without a loaded ad it opens the wave or infinity selection panel,
	/// by isWaveMode.
	/// </summary>
	public void continuepressed()
	{
		if(AdsIntegration.Instance.IsInterstitialLoaded())
        {
            AdsIntegration.Instance.ShowInterstitial();
            if(SceneManager.GetActiveScene().buildIndex == 1)
            {
                if(ScreenManager.Instance.CurrentScreen == "PausedPanel")
                {
                    PlayerPrefs.SetString("AdScreen", "WavePauseMenu");
                }
                else if(ScreenManager.Instance.CurrentScreen == "GameOverPanel")
                {
                    PlayerPrefs.SetString("AdScreen", "WaveFailMenu");
                }
                else if(ScreenManager.Instance.CurrentScreen == "SeasonCompletedMessage")
                {
                    PlayerPrefs.SetString("AdScreen", "WavePassMenu");
                }
                
            }
            else
            {
                if(ScreenManager.Instance.CurrentScreen == "PausedPanel")
                {
                    PlayerPrefs.SetString("AdScreen", "InfinityPauseMenu");
                }
                else if(ScreenManager.Instance.CurrentScreen == "GameOverPanel")
                {
                    PlayerPrefs.SetString("AdScreen", "InfinityFailMenu");
                }
                else if(ScreenManager.Instance.CurrentScreen == "StateCompletedMessage")
                {
                    PlayerPrefs.SetString("AdScreen", "InfinityPassMenu");
                }
                
            }
            FirebaseAnalytics.LogEvent("Continue_ad","ad_shown",1);

        }
        else
        {
            if(isWaveMode)
            {
                ScreenManager.SetActive("Canvas","SelectWavePanel");        
            }
            else
            {
                ScreenManager.SetActive("Canvas","SelectInfinityPanel");                
            }    
        }
        // Runs whether or not an interstitial was shown.
        VideoAds.instance.loadad();		
	}


}
