using UnityEngine;
using System;

public class Screenshot : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Saves the frame as a PNG named by the current tick count, so every capture gets a
		// distinct file.
		if(Input.GetKeyDown(KeyCode.A))
        {
            Application.CaptureScreenshot("D:\\ScreenShot\\" + System.DateTime.Now.Ticks + ".png",1);
        }
	}
}
