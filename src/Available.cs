/*
 * Each frame, shows every upgrade object once the saved "LastLevelUnlocked" reaches unlockAtWave;
 * it never hides them again.
 */
using UnityEngine;

public class Available : MonoBehaviour
{
    public GameObject[] upgrades;
    public int unlockAtWave = 2;

    private void Update()
    {
        int lastWaveUnlocked = PlayerPrefs.GetInt("LastLevelUnlocked");
        if(lastWaveUnlocked >= unlockAtWave)
        {
            for(int i = 0; i < upgrades.Length; i++)
            {
                upgrades[i].SetActive(true);
            }
        }
    }
}
