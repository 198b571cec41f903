/*
 * Holds per-button settings: an id, normal and locked sprites, delays, click sounds, and
 * dependencies whose first entry the pointer handlers use as the target.
 */
using UnityEngine;

public class ButtonTransition : MonoBehaviour
{
    public string id;

    public bool useTransition = false;
    public Sprite unpressed;
    public Sprite pressed;

    public bool locked = false;
    public Sprite lockedUnpressed;
    public Sprite lockedPressed;

    public float transitionDelay = 0.2f;
    public float triggerDelay = 0.15f;

    public bool useAudio;
    public AudioClip clickAudio;
    public AudioClip lockedClickedAudio;

    public GameObject[] dependencies;
}
