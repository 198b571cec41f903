/*
 * While a purchase button is held, calls Add or Subtract on the Cartridge of the control's first
 * ButtonTransition dependency once per 0.15 s of hold time. The timer resets on release.
 */
using UnityEngine;

public class BulletPurchasePointerHandler : MonoBehaviour
{
    private bool onHold = false;

    public bool OnHold
    {
        get { return onHold; }
        set { onHold = value; }
    }

    private float timer = 0f;

    private GameObject control;

    public void OnPointerUp(GameObject control)
    {
        this.control = control;
        onHold = false;
    }

    public void OnPointerDown(GameObject control)
    {
        this.control = control;
        onHold = true;
    }

    private void Update()
    {
        if(onHold)
        {
            timer += Time.deltaTime;

            if (timer > 0.15f)
            {
	            // The control's id picks the direction: "BulletPurchasedUpButton" adds, and any
	            // other id subtracts.
	            if(control.GetComponent<ButtonTransition>().id == "BulletPurchasedUpButton")
	            	control.GetComponent<ButtonTransition>().dependencies[0].GetComponent<Cartridge>().Add();
		        else control.GetComponent<ButtonTransition>().dependencies[0].GetComponent<Cartridge>().Subtract();
		        
                timer = 0f;
            }
        } else
        {
            timer = 0f;
        }
    }
}
