/*
 * Flies a spawned flock forward while smoothly turning toward a target rotation, and removes it
 * when its children are gone or it has passed the player. Initialize places the flock at routes[0]
 * and sets the heading toward routes[1]. Whistle changes the heading to the lake. After a whistle,
 * once the flock comes within 10 units of the Player, it starts checking distance and disposes
 * itself beyond destroyDistance. Dispose sets DuckManager.initialize so the manager can spawn the
 * next flock.
 */
using UnityEngine;

public class DuckGroup : MonoBehaviour {

	public GameObject[] routes;
	GameObject lake;
	GameObject destination;

	int routeIndex;
	public float speed;

	public float destroyDistance = 20.0f;

	bool update = false;

	bool whistled;
	bool calculation;

	Quaternion lookRot;
	public float tunringSpeed = 3.0f;

	public void Initialize(GameObject[] routes, GameObject lake)
	{
		this.routes = routes;
		this.lake = lake;

		transform.position = routes[routeIndex].transform.position;
		routeIndex++;
		transform.LookAt (routes [routeIndex].transform);

		destination = routes [routeIndex];

		lookRot = Quaternion.LookRotation(routes[1].transform.position - transform.position);

		update = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (update && ScreenManager.Started == true)
		{
			

			transform.position += transform.forward * speed * Time.deltaTime;

			// Eases toward lookRot: at tunringSpeed 3 and 60 frames per second, each frame covers
			// about 5% of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, Time.deltaTime * tunringSpeed);

			if (transform.childCount <= 0)
				Dispose();

			if (whistled)
			{
				float distance = Vector3.Distance(transform.position, GameObject.FindWithTag("Player").transform.position);
				if (distance < 10.0f)
				{
					whistled = false;
					calculation = true;
				}
			}

			if (calculation)
			{
				float distance = Vector3.Distance(transform.position, GameObject.FindWithTag("Player").transform.position);
				if (distance > destroyDistance)
					Dispose();
			}
		}
	}

	public void Whistle()
	{
		lookRot = Quaternion.LookRotation(lake.transform.position - transform.position);

		whistled = true;
	}

	void Dispose()
	{
		update = false;
		Destroy(gameObject);

		DuckManager.initialize = true;
	}

}
