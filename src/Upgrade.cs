/*
 * Runs one upgrade button: it reads its level from the PlayerPrefs key named by data, lights one
 * indicator per level, and raises the level on press, disabling the button and hiding its Image
 * child at maximumLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    public int maximumLevel;
    int currentLevel;

    public GameObject[] levels;

    public string data;

    public bool incremental;

    void OnEnable()
    {
        currentLevel = PlayerPrefs.GetInt(data);

        if(currentLevel >= maximumLevel)
        {
            GetComponent<Button>().interactable = false;
            transform.Find("Image").gameObject.SetActive(false);
        }

        if(levels.Length > 0)
        {
            for(int i = 0; i<currentLevel;i++)
            {
                levels[i].SetActive(true);
            }
        }
    }

    public void UpgradeWeapon()
    {
        currentLevel++;

        if (currentLevel >= maximumLevel)
        {
            currentLevel = maximumLevel;
            GetComponent<Button>().interactable = false;
            transform.Find("Image").gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt(data, currentLevel);
        // levels[currentLevel - 1] is the indicator for the level just reached, so level 2 lights
        // levels[1].
        if(levels.Length > 0)
            levels[currentLevel - 1].SetActive(true);
    }
}
