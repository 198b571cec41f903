/*
 * Keeps one entry of guns active at a time and exposes its Gun as CurrentGun. Start restores the
 * saved weapon index, shows the matching HUD cover and applies that weapon's upgrade levels.
 * SwitchGun with no argument cycles to the next gun and plays its pick animation; with an index it
 * activates that gun directly.
 */
using UnityEngine;

public class GunManager : MonoBehaviour
{
    public GameObject[] guns;
    public int gunIndex;

    public Gun CurrentGun
    {
        get { return guns[gunIndex].GetComponent<Gun>(); }
    }

	void Start ()
    {
        // GetInt returns 0 for a missing key, so a new save starts on the first gun; the saved
        // value must be a valid index into guns.
        gunIndex = PlayerPrefs.GetInt("WeaponIndex");
        SwitchGun(gunIndex);
        
        if(gunIndex == 0)
        {
            ScreenManager.GetChild("Canvas", "HudPanel").transform.Find("Gun1Cover").gameObject.SetActive(true);
            ScreenManager.GetChild("Canvas", "HudPanel").transform.Find("Gun2Cover").gameObject.SetActive(false);

            CurrentGun.LoadWeapon1Upgrades();
        }
        else if(gunIndex == 1)
        {
           
            ScreenManager.GetChild("Canvas", "HudPanel").transform.Find("Gun1Cover").gameObject.SetActive(false);
            ScreenManager.GetChild("Canvas", "HudPanel").transform.Find("Gun2Cover").gameObject.SetActive(true);
            CurrentGun.LoadWeapon2Upgrades();
        }
        
    }

    /// <summary>
    /// Only indices 0 and 1 have upgrade loaders; other guns keep their inspector values.
    /// </summary>
    public void checkgunupgrades()
    {
        if (gunIndex == 0)
        {
            CurrentGun.LoadWeapon1Upgrades();
        }
        else if (gunIndex == 1)
        {
            CurrentGun.LoadWeapon2Upgrades();
        }
    }

    public void SwitchGun()
    {
        Next();
        CurrentGun.Pick();
    }

    public void SwitchGun(int index)
    {
        if(guns.Length > 0)
        {
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }

            guns[index].SetActive(true);
            gunIndex = index;
        }
    }

    public void Next()
    {
        if (guns.Length > 0)
        {
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }

            // Wraps around: with three guns, index 2 moves to 0. Next loads no upgrades.
            gunIndex++;
            if(gunIndex > guns.Length - 1)
            {
                gunIndex = 0;
            }

            guns[gunIndex].SetActive(true);
        }
    }
}
