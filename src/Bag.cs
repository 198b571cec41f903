/*
 * Moves one cartridge from the saved bullet stock into the saved bag count. When the stock is
 * empty or the bag is full, it opens a popup instead.
 */
using UnityEngine;

public class Bag : MonoBehaviour
{
    public int capacity;

    private int quantity;

    public void Add()
    {
        if(PlayerPrefs.GetInt("BulletStock") <= 0)
        {
        	GameObject popup = ScreenManager.GetChild("Canvas", "BuyCartridgesPopup");
			popup.SetActive(true);   
			return;
        }

        if(PlayerPrefs.GetInt("Bag") >= capacity)
        {

        	// A capacity of exactly 100 shows the stock-limit popup; any other full capacity asks
        	// for a bag upgrade.
        	GameObject popup = ScreenManager.GetChild("Canvas", (capacity==100)?"StockLimitPopup":"UpgradeBagPopup");
			popup.SetActive(true);
		    return;
		}

        quantity ++;

        PlayerPrefs.SetInt("Bag", PlayerPrefs.GetInt("Bag") + 1);
        PlayerPrefs.SetInt("BulletStock", PlayerPrefs.GetInt("BulletStock") - 1);
    }
}
