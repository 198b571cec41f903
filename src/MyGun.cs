/*
 * Shoots on the F key: plays the Fire animation, calls the board and spends one bullet, blocking
 * further shots until the clip ends.
 */
using UnityEngine;

public class MyGun : MonoBehaviour {
	Animation _animation;
	float firetime;
	public Balloon balloon;
	public Board board;
	public int totalbullets;

	// Use this for initialization
	void Start () {
		_animation = GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.F)) {
			shoot ();
		}
	}

	void shoot() {
		if (Time.time > firetime && totalbullets > 0) {
			_animation.Play ("Fire");
			// For example, firing at time 3.0 with a 0.5 second clip blocks shots until after 3.5.
			firetime = Time.time+_animation.GetClip ("Fire").length;
			board.shoot ();
			totalbullets--;
		}
	}
}
