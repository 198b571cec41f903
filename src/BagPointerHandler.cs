/*
 * Repeats BagManager.AddCartridge while a button is held. The pointer events record the control
 * and the hold state, and Update fires once per 0.15 s of hold time, resetting the timer on
 * release. The BagManager must sit on the first dependency of the control's ButtonTransition.
 */
using UnityEngine;

public class BagPointerHandler : MonoBehaviour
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
        if(onHold && control)
        {
            timer += Time.deltaTime;

            if (timer > 0.15f)
            {
                control.GetComponent<ButtonTransition>().dependencies[0].GetComponent<BagManager>().AddCartridge();
                timer = 0f;
            }
        } else
        {
            timer = 0f;
        }
    }
}
