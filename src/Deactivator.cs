/*
 * Shows an object for lifeTime seconds, then hides it; if trigger is set, it also opens the canvas
 * screen named after trigger. Activate raises a flag that Update turns into one delayed Deactivate
 * call. Calling Activate again before that call fires schedules another.
 */
using UnityEngine;

public class Deactivator :MonoBehaviour
{
    public float lifeTime;
    public GameObject trigger;

    private bool update = false;

    private void Start()
    {
        
    }

    private void Update()
    {
        if(gameObject.activeSelf && update)
        {
            Invoke("Deactivate", lifeTime);
            update = false;
        }
    }

    private void Deactivate()
    {
        gameObject.SetActive(false);
        if(trigger)
        {
            ProcessInterstitial();
        }
    }

    public void Activate()
    {
        update = true;
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Sets the opened screen's Escape target to the trigger name. It then refreshes only the first
    /// unlocking component found, checked in the order mode, wave, infinity.
    /// </summary>
    public void ProcessInterstitial()
    {
        GameObject newScreen = ScreenManager.SetActive("Canvas", trigger.name);

        if (newScreen.GetComponent<Escape>())
        {
           newScreen.GetComponent<Escape>().goBackPanel = trigger.name;
        }

		if(newScreen.GetComponent<ModeUnlocking>())
		{
			newScreen.GetComponent<ModeUnlocking>().Reset();
		}
		else if(newScreen.GetComponent<WaveUnlocking>())
		{
			newScreen.GetComponent<WaveUnlocking>().Reload();
		}
		else if(newScreen.GetComponent<InfinityUnlocking>())
		{
			newScreen.GetComponent<InfinityUnlocking>().Reload();
		}
    }
}
