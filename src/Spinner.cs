/*
 * Turns a horizontal swipe into spin speed for a prize wheel. Drag handlers track the pointer's x
 * position only while no spin is running. On release, the swipe length times 0.7, clamped to
 * 0–200, becomes the speed. Update rotates the wheel and lowers the speed each frame, then asks
 * spindetection to run spinprize one second after the wheel stops. quitgame pauses time and shows
 * a popup; proceedquit logs an analytics event and hands off to the root's MiniGameManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Firebase.Analytics;

public class Spinner : MonoBehaviour, IDragHandler,IBeginDragHandler , IEndDragHandler {
	
	private float startpos;
	private float endpos;
	private float temppos;
	public float speed;
	public Transform spinner;
	public SpinDetection spindetection;

	public bool allowrotation;
	public GameObject quitpopup;
	public GameObject swippopup;
	
	void OnEnable () {

		speed = 0.0f;
		allowrotation = false;
		// Each enable uses up one SpinnerGame count stored in PlayerPrefs.
		PlayerPrefs.SetInt ("SpinnerGame", PlayerPrefs.GetInt ("SpinnerGame") - 1);

		// The swipe hint appears only on the first four enables, as counted in PlayerPrefs.
		if (PlayerPrefs.GetInt ("Swippopup") < 4)
		{
			swippopup.SetActive (true);
			PlayerPrefs.SetInt ("Swippopup", PlayerPrefs.GetInt ("Swippopup") + 1);
		}
	}

    // Update is called once per frame
    void Update()
    {
		if (speed > 0 && allowrotation == true)
		{
			spinner.Rotate (Vector3.forward * -speed * Time.deltaTime);	
			// Speed drops by a fixed 0.5 per frame, regardless of frame time, so a start speed of
			// 200 lasts 400 frames.
			speed -= 0.5f;
			if (speed <= 0)
			{
				spindetection.Invoke ("spinprize", 1);
			}
		}
    }
	public void OnBeginDrag(PointerEventData data)
	{
		if (allowrotation == false)
		{
			startpos = Mathf.Abs (data.position.x);
			temppos = startpos; 
			print (startpos);
			// After 2 seconds and then every second, the start point moves to the latest drag
			// position, so only recent movement counts toward the swipe length.
			InvokeRepeating ("settemppos", 2, 1);
		}
	}
	public void OnDrag(PointerEventData data){
		if (allowrotation == false)
		{
			print ("drag");
			temppos = Mathf.Abs (data.position.x);
		}
	}
	public void OnEndDrag(PointerEventData data){
		if (allowrotation == false)
		{
			CancelInvoke ();
			endpos = Mathf.Abs (data.position.x);
			float length = Mathf.Abs (endpos - startpos);
			// Example: a swipe from x 100 to x 400 gives 300 × 0.7 = 210, which is clamped to 200.
			length *= 0.7f;
			print (length);
			speed = Mathf.Clamp (length, 0, 200);
			print (speed);
			// A swipe that gives some speed locks out further drags until proceedquit clears the
			// flag.
			allowrotation = speed > 0;
		}
	}

	void settemppos()
	{
		startpos = temppos;
		print ("temp :" + startpos);
	}

	public void quitgame(){
		Time.timeScale = 0;
		quitpopup.SetActive (true);
	}

	public void proceedquit(){
		allowrotation = false;
		FirebaseAnalytics.LogEvent ("SPIN_QUIT","quit", 1);
		quitpopup.SetActive (false);
		transform.root.GetComponent<MiniGameManager> ().quitproceed ();
	}
	public void quitcancel(){
		Time.timeScale = 1;
		quitpopup.SetActive (false);
	}
}
