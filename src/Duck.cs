/*
 * Drives one duck around a loop of route points, through a shot-down sequence and back to a
 * reusable state. While update is true and the duck is not frozen, Update moves it forward once
 * the game has started. While the duck is alive, Update turns it toward the next point in routes
 * whenever it comes within 2 units. A bullet makes the rigidbody kinematic for 0.15 s, then
 * DisableKinematic calls Die, which scores the kill and chains Glide and Falling through Invoke.
 * Hitting Terrain or Water freezes the duck, plays Fallen and deactivates it. Reset restores the
 * saved pose and physics so Activate can reuse the object.
 */
using UnityEngine;

public class Duck : MonoBehaviour {

	Animation anim;
	AudioSource audioSource;

	public AnimationClip flyAnim;
	public AnimationClip deathAnim;
	public AnimationClip glideAnim;
	public AnimationClip fallingAnim;
	public AnimationClip fallenAnim;

	public AudioClip deathAudio;

	/// <summary>
	/// Pose saved in Awake, so Reset returns the duck to its scene placement before the route start
	/// is applied.
	/// </summary>
	Vector3 position;
	Quaternion rotation;

	public GameObject[] routes;
	/// <summary>
	/// Index into routes of the point the duck is currently heading for.
	/// </summary>
	int next;
	public float speed;

	public bool update = true;
	/// <summary>
	/// When true, Start and Reset keep the scene position and aim at routes[0]; when false they
	/// jump to routes[0] and aim at routes[1], which needs at least two route points.
	/// </summary>
	public bool editorPosition;
	bool freeze;

	public int coin;
	public int score;

	public bool updateCoin;
	public bool updateScore;

	public GameObject FallenGroundEffect;
	public GameObject FallenWaterEffect;

	bool isAlive = true;

	public bool IsAlive{
		get {return isAlive;}
	}

	public bool detachToWorld;

	public bool special;

	void Awake()
	{
		position = transform.position;
		rotation = transform.rotation;

		anim = GetComponent<Animation>();
		audioSource = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () 
	{
		// Overwrites any inspector value, so each duck starts with a coin reward of 15.
		coin = 15;
		
		if (update)
		{
			if (!editorPosition)
			{
				transform.position = routes[next].transform.position;
				next++;
			}
			
			transform.LookAt(routes[next].transform);
		}

		anim.Play(flyAnim.name);
	}

	void Reset()
	{
		if (update)
		{
			// Position and rotation are restored first so that, with editorPosition true, the duck
			// restarts from its scene spot.
			transform.position = position;
			transform.rotation = rotation;
			next = 0;
			
			if (!editorPosition)
			{
				transform.position = routes[next].transform.position;
				next++;
			}
			
			transform.LookAt(routes[next].transform);
		}

		anim.Play(flyAnim.name);
		GetComponent<SphereCollider>().enabled = true;
		GetComponent<Rigidbody>().useGravity = false;
		// A fallen duck is left kinematic and may still carry velocity, so both velocities are
		// cleared and kinematic is turned off before flying again.
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = false;
		freeze = false;

		isAlive = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if (update)
		{
			if (!freeze)
			{
				if (ScreenManager.Started)
					transform.position += transform.forward * speed * Time.deltaTime;
			}
			

			if (isAlive)
			{
				float distance = Vector3.Distance(transform.position,routes[next].transform.position);
				if (distance < 2.0f)
				{
					next++;
					// Wraps the loop: with 4 route points, next goes from 3 to 4, which exceeds 3,
					// and becomes 0.
					if (next > routes.Length - 1)
						next = 0;

					transform.LookAt(routes[next].transform);
				}
			}
		}
	}

	public void Freeze()
	{
		freeze = true;
	}

	public void UnFreeze()
	{
		freeze = false;
	}

	public void Die()
	{
		if (isAlive)
		{
            // Shared counter; the 10 bonus coins are added only on the call that brings it to
            // exactly 2.
            Gun.oneshootcount += 1;
            if (Gun.oneshootcount == 2)
            {
                PlayerPrefs.SetInt("BONUS_COINS", PlayerPrefs.GetInt("BONUS_COINS") + 10);
            }
            if (detachToWorld)
				transform.parent = null;
	
			anim.Play(deathAnim.name);
			audioSource.clip = deathAudio;
			audioSource.Play();

			// Special ducks bump a counter named by their tag and open the rewarded-game popup
			// instead of scoring a regular kill.
			if (special) {

				print ("speical hunt");
                if (gameObject.tag == "BoardGame") {
                    PlayerPrefs.SetInt("BoardGame", PlayerPrefs.GetInt("BoardGame") + 1);
                }
                if (gameObject.tag == "BalloonGame")
                {
                    PlayerPrefs.SetInt("BalloonGame", PlayerPrefs.GetInt("BalloonGame") + 1);
                }
                anim.Play(deathAnim.name);
				audioSource.clip = deathAudio;
				audioSource.Play();

				Invoke ("rewardedgamepopup", 0f);
			} else {
				// In the InfinityMode scene, a regular kill adds 5 to the player's elapsed value.
				if (PlayerPrefs.GetString ("SceneName") == "InfinityMode") {
					print ("level 2");
					GameObject.Find ("Player").GetComponent<Player>().elapsed += 5;
				}
				if (updateCoin)
					PlayerPrefs.SetInt ("CURRENT_COINS_KEY", PlayerPrefs.GetInt ("CURRENT_COINS_KEY") + coin);
				if (updateScore)
					PlayerPrefs.SetInt ("CURRENT_SCORE_KEY", PlayerPrefs.GetInt ("CURRENT_SCORE_KEY") + score);
				
				GameObject playerObject = GameObject.FindWithTag("Player");
				if (playerObject)
				{
					Player player = playerObject.GetComponent<Player>();
					// In wave mode, each regular kill activates the first queued duck in ducklist
					// and removes it, so queued ducks enter one per kill.
					if (player.isWaveMode)
					{
						if (player.ducklist.Count > 0) {

							player.ducklist [0].SetActive (true);
							player.ducklist.RemoveAt (0);
						}
					}
				}

				Variable.Killed++;
			}

			// Glide runs after the death clip's length and schedules Falling after the glide
			// clip's length, leaving gravity to bring the duck down.
			Invoke("Glide",deathAnim.length);
			isAlive = false;
		}

	}

	void rewardedgamepopup()
	{
		// The popup opens only while the kill target is not yet met.
		if (Variable.Killed < Variable.Target)
		{
            ScreenManager.SetActive("Canvas", "RewardedGame Popup");
			ScreenManager.Menu();
		}
	}

	void Glide()
	{
		anim.Play(glideAnim.name);

		GetComponent<Rigidbody>().AddForce(transform.forward * 50);

		Invoke("Falling", glideAnim.length * 1.0f);
	}

	void Falling()
	{
		GetComponent<Rigidbody>().useGravity = true;
	}

	void Fallen()
	{
		anim.Play(fallenAnim.name);

		GetComponent<Rigidbody>().useGravity = false;

		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<SphereCollider>().enabled = false;

		// Deactivate fires 2 seconds after the fallen clip ends.
		Invoke("Deactivate",fallenAnim.length + 2);
	}

	void Deactivate()
	{
		gameObject.SetActive(false);
		Reset();

		if (detachToWorld)
		{
			// A detached duck has no parent to return to, so it is destroyed after being reset.
			Destroy(gameObject);
		}
	}

	public void Activate()
	{
		Reset();
		gameObject.SetActive(true);
	}

	void EnableSphereCollider()
	{
		GetComponent<SphereCollider>().isTrigger = false;
	}

	void DisableKinematic()
	{
		GetComponent<Rigidbody>().isKinematic = false;

		Die();
	}

	void OnCollisionEnter(Collision surface)
	{
		if (surface.transform.tag == "Duck")
		{
			// Duck-to-duck contact makes this collider a trigger for 0.7 s so the two ducks pass
			// through each other, and clears the bounce.
			GetComponent<SphereCollider>().isTrigger = true;
			Invoke("EnableSphereCollider",0.7f);
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}

		else if (surface.transform.tag == "Bullet")
		{
			if (isAlive)
			{
				// Holds the duck still for 0.15 s; DisableKinematic then lets physics resume and
				// calls Die.
				GetComponent<Rigidbody>().isKinematic = true;

				Invoke("DisableKinematic",0.15f);
			}
		}

		else
		{
			print("col is " + surface.gameObject.name);


			if (surface.transform.tag == "Terrain")
			{
				Freeze();

				// Fallen runs whether or not the duck is alive, making it kinematic and starting
				// its own Deactivate timer.
				Fallen();
				Instantiate(FallenGroundEffect,transform.position,Quaternion.identity);

				if (isAlive)
				{
					// A duck that lands while still alive is deactivated at once, counted as
					// killed in wave mode, and, unless it is detached, reactivated after the
					// fallen clip length plus 4 seconds.
					Deactivate();

					if (GameObject.FindWithTag("Player").GetComponent<Player>().isWaveMode)
					{
						Variable.Killed++;
					}

					if (!detachToWorld)
					{
						Invoke("Activate",fallenAnim.length + 4.0f);
					}
				}
			}

			// Handled the same way as Terrain, but spawns the water effect.
			if (surface.transform.tag == "Water")
			{
				Freeze();
				Fallen();
				Instantiate(FallenWaterEffect,transform.position,Quaternion.identity);

				if (isAlive)
				{
					Deactivate();

					if (GameObject.FindWithTag("Player").GetComponent<Player>().isWaveMode)
					{
						Variable.Killed++;
					}

					if (!detachToWorld)
					{
						Invoke("Activate",fallenAnim.length + 4.0f);
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider surface)
	{
		if (surface.transform.tag == "Bullet")
		{
			print ("enter");
			if (isAlive)
			{
				// On the trigger path, special ducks add a BoardGame point and are destroyed after
				// 3 seconds; other ducks take the same kinematic-then-Die path as a bullet
				// collision.
				if(special)
				{
					print ("speical hunt");
					PlayerPrefs.SetInt("BoardGame",PlayerPrefs.GetInt("BoardGame") + 1);
					anim.Play(deathAnim.name);
					audioSource.clip = deathAudio;
					audioSource.Play();
					Destroy (gameObject,3.0f);
				}
				else
				{
					GetComponent<Rigidbody>().isKinematic = true;

					Invoke("DisableKinematic",0.15f);
				}
			}
		}
		
	}
}
