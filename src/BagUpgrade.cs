/*
 * Drives a bag upgrade button whose level is saved under the PlayerPrefs key named by data, with
 * -1 meaning none. OnEnable restores that level and UpgradeBag advances it. Both then hide others,
 * light levels 0..index, show only the coin icon at index and show only the bag at index.
 * UpgradeBag also stores that bag's capacity in "BagCapacity".
 */
using UnityEngine;

public class BagUpgrade : MonoBehaviour
{
    public int maximumLevel;
    public GameObject[] others;
    public GameObject[] levels;
    public GameObject[] coins;
    public GameObject[] bags;
    private int index = -1;
    public string data;
    public bool incremental;

    /// <summary>
    /// With no upgrade, the first entry of others supplies the Bag; otherwise the bag at the
    /// current level does.
    /// </summary>
    public Bag CurrentBag
    {
        get { return index == -1 ? others[0].GetComponent<Bag>() : bags[index].GetComponent<Bag>(); }
    }

    private void OnEnable()
    {
        if(!PlayerPrefs.HasKey(data))
        {
            PlayerPrefs.SetInt(data, -1);
        }

        index = PlayerPrefs.GetInt(data);

        if (index > -1)
        {
            if (index >= maximumLevel) GetComponent<UnityEngine.UI.Button>().interactable = false;

            DeactivateOthers();
            NextLevel();
            NextCoins();
            NextBag();
        }
    }

    public void UpgradeBag()
    {
        index++;

        // The level is capped at maximumLevel, where the button is disabled, so bags and levels
        // need maximumLevel+1 entries.
        if (index >= maximumLevel)
        {
            index = maximumLevel;
            GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        
        PlayerPrefs.SetInt(data, index);

        DeactivateOthers();
        NextLevel();
        NextCoins();
        NextBag();
        PlayerPrefs.SetInt("BagCapacity", bags[index].GetComponent<Bag>().capacity);
    }

    private void DeactivateOthers()
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(false);
        }
    }

    private void NextLevel()
    {
        for (int i = 0; i <= index; i++)
        {
            levels[i].SetActive(true);
        }
    }

    private void NextCoins()
    {
        for (int i = 0; i < coins.Length; i++)
        {
            coins[i].SetActive(false);
        }

        // A level past the last coin icon leaves every icon hidden.
        if (index > coins.Length - 1) return;
        coins[index].SetActive(true);
    }

    private void NextBag()
    {
        for(int i = 0; i < bags.Length; i++)
        {
            bags[i].SetActive(false);
        }

        bags[index].SetActive(true);
    }
}
