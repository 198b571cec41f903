/*
 * Flies a crow back and forth in a straight line between two points and drops it when a bullet
 * hits it. While the game has started and the crow is alive, Update moves it forward each frame.
 * Once it comes within turningDistance of its target, SetTarget aims it at whichever end is
 * farther away. A bullet collision calls Die, which turns on gravity, plays the death clip and
 * schedules Deactivate five seconds later. Deactivate hides the object and calls Reset, which puts
 * the crow back at flyingPointA, flying. WarningCounter is static and shared by every crow.
 */
using UnityEngine;

public class ActivityCrow : MonoBehaviour {

	public AnimationClip deathClip;

	public GameObject flyingPointA;
	public GameObject flyingPointB;
	public GameObject lake;
	GameObject target;

	[HideInInspector]
	public bool IsAlive { get; set; }

	public static int WarningCounter = 0;

	public float movingSpeed = 50.0f;
	public float turningSpeed = 1.2f;
	public float turningDistance = 75.0f;

	Quaternion nextTurn;

	bool update = true;

	public void Reset()
	{
		GetComponent<Animation>().Play("fly");
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<SphereCollider>().enabled = true;
		transform.position = flyingPointA.transform.position;
		transform.LookAt(flyingPointB.transform);
		target = flyingPointB;
		IsAlive = true;
		update = true;
	}

	void Start () {
		transform.position = flyingPointA.transform.position;
		transform.LookAt(flyingPointB.transform);
		target = flyingPointB;
		IsAlive = true;
	}

	void Update () 
	{
		if (ScreenManager.Started == false || !IsAlive)
			return;
		
		Fly ();
		
		float distance = Vector3.Distance (transform.position, target.transform.position);
		// With the defaults, turningDistance 75 at movingSpeed 50 starts the turn about 1.5
		// seconds of flight before the crow reaches the target point.
		if (distance < turningDistance) SetTarget ();
	}

	void SetTarget()
	{
		float disA = Vector3.Distance (transform.position, flyingPointA.transform.position);
		float disB = Vector3.Distance (transform.position, flyingPointB.transform.position);

		// If the two distances are exactly equal, neither branch runs and the current target is
		// kept.
		if (disA < disB) {
			target = flyingPointB;
		} else if (disB < disA) {
			target = flyingPointA;
		}

		Turn ();
	}

	public void Fly()
	{
		transform.position += transform.forward * Time.deltaTime * movingSpeed;
	}

	public void Turn()
	{
		transform.LookAt (target.transform);
	}

	public void Die()
	{
		IsAlive = false;
		GetComponent<Rigidbody> ().useGravity = true;
		GetComponent<SphereCollider> ().enabled = false;
		GetComponent<Animation> ().clip = deathClip;
		GetComponent<Animation> ().Play ();

		Invoke ("Deactivate", 5.0f);
	}

	void Deactivate()
	{
		gameObject.SetActive (false);
		Reset ();
	}

	public void Activate()
	{
		gameObject.SetActive (true);
		Reset ();
	}

	void OnCollisionEnter(Collision surface)
	{
		if (surface.transform.tag == "Bullet")
		{
			// The update flag is set back to true only by Reset, so a crow counts a warning and
			// dies from a bullet once per flight.
			if (update)
			{
				Die ();
				WarningCounter++;
				// The counter is static and is not reset in this class, so across all crows only
				// the first three bullet kills show the warning.
				if (WarningCounter < 4) {
					ScreenManager.GetChild ("Canvas", "WarningMessage").GetComponent<Deactivator> ().Activate ();
				}
				update = false;
			}
		}
	}
}
