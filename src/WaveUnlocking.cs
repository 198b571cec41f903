/*
 * Marks which wave buttons are open from the saved last-unlocked level: buttons before that index
 * are plain and unlocked, the button at it is unlocked with its Animator running and saved as the
 * current wave index, and later buttons show the locked sprite. The refresh runs once in Update
 * after OnEnable or Reload sets the reload flag. Insert raises the saved level by one, and F12
 * sets it past the last wave; both then ask for a refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveUnlocking : MonoBehaviour
{
    const int MaxLevel = 5;
    public GameObject[] buttons;

    bool reload = true;

    void OnEnable()
    {
        reload = true;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Insert))
        {
            PlayerPrefs.SetInt(DataList.LAST_LEVEL_UNLOCKED, PlayerPrefs.GetInt(DataList.LAST_LEVEL_UNLOCKED) + 1);
            PlayerPrefs.Save();
            Reload();
        }

        if(Input.GetKeyDown(KeyCode.F12))
        {
            // MaxLevel + 1 is 6, so with up to six buttons every button takes the first branch:
            // none is animated and WAVE_INDEX is left unchanged.
            PlayerPrefs.SetInt(DataList.LAST_LEVEL_UNLOCKED, MaxLevel + 1);
            PlayerPrefs.Save();
            Reload();
        }

        if (gameObject.activeSelf)
        {
            // Rewritten every frame while the panel is active.
            PlayerPrefs.SetInt("CalledFrom", 1);

            if (reload)
            {
                if (buttons.Length > 0)
                {
                    int waveLevelLastLevelUnlocked = PlayerPrefs.GetInt(DataList.LAST_LEVEL_UNLOCKED);

                    print("wavelastlevel " + waveLevelLastLevelUnlocked);

                    for (int i = 0; i < buttons.Length; i++)
                    {
                        GameObject button = buttons[i];
                        ButtonTransition bt = button.GetComponent<ButtonTransition>();

                        // With a saved level of 2, buttons 0 and 1 are plain, button 2 animates
                        // and is stored as WAVE_INDEX 2, and buttons 3 onward are locked.
                        if (i < waveLevelLastLevelUnlocked)
                        {
                            button.GetComponent<Image>().sprite = bt.unpressed;
                            button.GetComponent<Animator>().enabled = false;
                            bt.locked = false;
                        }
                        else if (i == waveLevelLastLevelUnlocked)
                        {
                            button.GetComponent<Image>().sprite = bt.unpressed;
                            button.GetComponent<Animator>().enabled = true;
                            bt.locked = false;
                            PlayerPrefs.SetInt(DataList.WAVE_INDEX, i);
                        }
                        else
                        {
                            button.GetComponent<Image>().sprite = bt.lockedUnpressed;
                            button.GetComponent<Animator>().enabled = false;
                            bt.locked = true;
                        }
                    }
                }

                reload = false;
            }
        }
    }

    public void Reload()
    {
        reload = true;
    }

    /// <summary>
    /// Stops every button's Animator, including the highlighted current wave, until the next
    /// refresh turns it back on.
    /// </summary>
    public void DisableAllAnimators()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animator>().enabled = false;
        }
    }
}
