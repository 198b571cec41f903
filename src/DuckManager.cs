/*
 * Spawns one duck group at a time. While the game has started, Update adds up time, and each time
 * the total passes spawnDelay it spawns a random prefab at routes[0], but only if the static
 * initialize flag is set. It then clears the flag, which DuckGroup.Dispose sets again. Each spawn
 * shows the approach message and enables the whistle button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuckManager : MonoBehaviour {

	public GameObject[] duckGroup;
	public GameObject[] routes;

	public GameObject lake;

	float time;
	public float spawnDelay;

	public static bool initialize = true;

	// Use this for initialization
	void Awake () {
		initialize = true;

	}
	
	// Update is called once per frame
	void Update () {

		if (ScreenManager.Started == true) {
			time += Time.deltaTime;

			if (time > spawnDelay) {
				// The timer restarts even when nothing spawns, so after a group is disposed the
				// next one can wait up to a full spawnDelay.
				time = 0;
				if (initialize) {
					int index = Random.Range (0, duckGroup.Length);

					GameObject group = Instantiate (duckGroup [index], routes [0].transform.position, Quaternion.identity);
					group.GetComponent<DuckGroup> ().Initialize (routes, lake);

					initialize = false;

					ScreenManager.GetChild ("Canvas", "DucksApproachingMessage").GetComponent<Deactivator> ().Activate ();

					whistleButton.SetActive (true);
					whistleButton.GetComponent<Button>().interactable = true;
				}

			}
		}
	}

	public GameObject whistleButton;

	public void Reset()
	{
		time = 0.0f;

		initialize = true;

		whistleButton.SetActive (false);
	}
}
