using UnityEngine;
using UnityEngine.UI;

public class Developer : MonoBehaviour
{
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.F1))
        {
            // GetInt returns 0 for a missing key, so the first press on a fresh save stores
            // exactly 5000.
            PlayerPrefs.SetInt(DataList.TOTAL_COINS, PlayerPrefs.GetInt(DataList.TOTAL_COINS) + 5000);
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - 1);
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            PlayerPrefs.SetInt(DataList.LAST_LEVEL_UNLOCKED, PlayerPrefs.GetInt(DataList.LAST_LEVEL_UNLOCKED) + 1);
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.SetInt(DataList.LAST_STATE_UNLOCKED, PlayerPrefs.GetInt(DataList.LAST_STATE_UNLOCKED) + 1);
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            PlayerPrefs.SetInt(DataList.LAST_LEVEL_UNLOCKED, PlayerPrefs.GetInt(DataList.LAST_LEVEL_UNLOCKED) - 1);
        }

        if(Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            print("Memory Card Cleared!");
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.SetInt(DataList.TOTAL_COINS, 0);
        }
    }
}
