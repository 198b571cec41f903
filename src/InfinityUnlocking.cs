/*
 * Shows the level buttons unlocked so far, based on the saved "LastStateUnlocked", and animates
 * the name of the newest one. Reload flags a refresh that Update applies once while the object is
 * active. Pressing Insert raises the saved count by one, saves it and flags a refresh.
 */
using UnityEngine;

public class InfinityUnlocking : MonoBehaviour
{
    public GameObject[] buttons;
    private const int MaxLevel = 39;

    private bool reload = true;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Insert))
        {
            PlayerPrefs.SetInt("LastStateUnlocked", PlayerPrefs.GetInt("LastStateUnlocked") + 1);
            PlayerPrefs.Save();
            Reload();
        }

        if (gameObject.activeSelf && reload)
        {
            if(buttons.Length  > 0)
            {
                for(int i = 0; i < buttons.Length; i++)
                {
                    GameObject button = buttons[i];

                    // With LastStateUnlocked at 3, buttons 0 and 1 are shown still, button 2 is
                    // shown with its name animating, and later buttons are hidden. Every button
                    // needs a "Name" child with an Animator.
                    if (i < PlayerPrefs.GetInt("LastStateUnlocked") - 1)
                    {
                        button.SetActive(true);
                        button.transform.Find("Name").GetComponent<Animator>().enabled = false;
                    }
                    else if (i == PlayerPrefs.GetInt("LastStateUnlocked") - 1)
                    {
                        button.SetActive(true);
                        button.transform.Find("Name").GetComponent<Animator>().enabled = true;
                    }
                    else
                    {
                        button.SetActive(false);
                        button.transform.Find("Name").GetComponent<Animator>().enabled = false;
                    }
                }
            }

            reload = false;
        }
    }

    public void Reload()
    {
        reload = true;
    }

    public void DisableAllAnimators()
    {
        for(int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.Find("Name").GetComponent<Animator>().enabled = false;
        }
    }
}
