/*
 * Tallies a pending cartridge purchase. Add and Subtract step a count and its price by
 * coinsPerBullet and refresh both texts, and Reset clears them. The saved stock is never changed
 * here; callers read the totals through GetBulletsPurchased and GetCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cartridge : MonoBehaviour
{
    public Text cartridgeText;
    public Text coinsText;
    public int coinsPerBullet;

    private int quantity;
    private int price;

    private bool reload = true;

    public void Reset()
    {
        quantity = 0;
        price = 0;

        cartridgeText.text = GetBulletsPurchased().ToString();
        coinsText.text = GetCoins().ToString();
    }

    public void Add()
    {
    	int stock = PlayerPrefs.GetInt("BulletStock");
        int total = stock + quantity;

    	// Stock plus pending must stay at 119 or below; with 110 in stock, nine can be added, and
    	// the tenth shows the stock-limit popup.
    	if(total + 1 >= 120)
    	{
    		GameObject popup = ScreenManager.GetChild("Canvas", "StockLimitPopup");
        	popup.SetActive(true);
    		return;
    	}

        quantity++;
        price += coinsPerBullet;

        cartridgeText.text = GetBulletsPurchased().ToString();
        coinsText.text = GetCoins().ToString();
    }

    public void Subtract()
    {
        // The count never drops below zero, so the price stays a whole multiple of coinsPerBullet.
        if (quantity <= 0) return;

        quantity--;
        price -= coinsPerBullet;

        cartridgeText.text = GetBulletsPurchased().ToString();
        coinsText.text = GetCoins().ToString();
    }

    public int GetCoins()
    {
        return price;
    }

    public int GetBulletsPurchased()
    {
        return quantity;
    }
}
