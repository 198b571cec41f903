/*
 * Runs a four-level bag upgrade screen backed by PlayerPrefs keys. "Index" holds the upgrade level
 * (-1 for none), "BagCapacity" the current capacity, "Bag" the cartridges loaded and "BulletStock"
 * the cartridges owned. OnEnable restores the level visuals, Upgrade charges coins and advances
 * the level, and AddCartridge and FillBag move cartridges from stock into the bag. The private
 * quantity caches "Bag", and Update and AddCartridge read that cache. It must be refreshed through
 * ReadQuantity, OnEnable or FillBag whenever other code changes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagManager : MonoBehaviour
{
    public GameObject[] bags;
    public GameObject[] bars;
    public GameObject[] coins;
    public GameObject[] others;
    private int index = -1;

    private int quantity;

    public int[] capacities;
    public GameObject upgradeButton;

    public Text levelText;
    public Text capacityText;

    /// <summary>
    /// Returns the price of the next upgrade, chosen by the current capacity; capacities other than
    /// 7, 15, 20 or 50 fall through to 300.
    /// </summary>
    public int GetRequiredCoins()
    {
        int cap = PlayerPrefs.GetInt("BagCapacity");

        if (cap == 7) return 600;
        if (cap == 15) return 900;
        if (cap == 20) return 1500;
        if (cap == 50) return 2000;
        else return 300;
    }

    public void ReadQuantity()
    {
        quantity = PlayerPrefs.GetInt("Bag");
    }

    /// <summary>
    /// The first enable seeds capacity 7 and level -1, so the level text reads "0 / 4" and no bars
    /// are lit.
    /// </summary>
    private void OnEnable()
    {
        if(!PlayerPrefs.HasKey("BagCapacity"))
        {
            PlayerPrefs.SetInt("BagCapacity", 7);
        }

        if(!PlayerPrefs.HasKey("Index"))
        {
            PlayerPrefs.SetInt("Index", -1);
        }

        quantity = PlayerPrefs.GetInt("Bag");
        print(quantity);

        index = PlayerPrefs.GetInt("Index");
        print(index);

        // Restores the visuals: the level is clamped to 3, where the upgrade button is disabled,
        // bars 0..index are lit, and only the coin icon at index is shown. BagCapacity is then
        // overwritten from capacities[index], so capacities and bars need at least index+1
        // entries.
        if (index > -1)
        {
            if (index >= 3)
            {
                index = 3;
                upgradeButton.GetComponent<Button>().interactable = false;
            }

            DeactivateOthers();

            for (int i = 0; i <= index; i++)
            {
                bars[i].SetActive(true);
            }

            for (int x = 0; x < coins.Length; x++)
            {
                coins[x].SetActive(false);
            }

            if (index <= coins.Length - 1) coins[index].SetActive(true);
            PlayerPrefs.SetInt("BagCapacity", capacities[index]);
        }
    }

    private void DeactivateOthers()
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(false);
        }
    }

    private void Update()
    {
        levelText.text = (index + 1) + " / 4";
        capacityText.text = quantity + " / " + PlayerPrefs.GetInt("BagCapacity");
    }

    /// <summary>
    /// Deducts the coin price chosen by the capacity before the upgrade; for any other capacity
    /// nothing is deducted, and the balance is not checked here.
    /// </summary>
    public void Upgrade()
    {
        int cap = PlayerPrefs.GetInt("BagCapacity");

        if(cap == 7)
        {
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY", 0) - 600);
        }
        else if(cap == 15)
        {
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY", 0) - 900);
        }
        else if (cap == 20)
        {
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY", 0) - 1500);
        }
        else if (cap == 50)
        {
            PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY", 0) - 2000);
        }

        index++;

        

        // The level stops at 3, shown as "4 / 4", and the upgrade button is disabled there.
        if(index >= 3)
        {
            index = 3;
            upgradeButton.GetComponent<Button>().interactable = false;
        }

        PlayerPrefs.SetInt("Index", index);

        DeactivateOthers();

        for(int i = 0; i <= index; i++)
        {
            bars[i].SetActive(true);
        }

        for(int x = 0; x < coins.Length; x++)
        {
            coins[x].SetActive(false);
        }

        if (index <= coins.Length - 1) coins[index].SetActive(true);
        
        PlayerPrefs.SetInt("BagCapacity", capacities[index]);
    }

    /// <summary>
    /// The capacity check runs before the stock check, so a full bag shows its popup even when
    /// stock is empty. With no upgrade (index -1) the limit is 7, and a cached quantity of 100 or
    /// more shows the stock-limit popup instead of the upgrade one.
    /// </summary>
    public void AddCartridge()
    {
        int stock = PlayerPrefs.GetInt("BulletStock");

        if(quantity >= (index==-1?7:capacities[index]))
        {
        	if(quantity >= 100)
			{
				GameObject popup = ScreenManager.GetChild("Canvas", "StockLimitPopup");
				popup.SetActive(true);
				return;
			}

			GameObject upgradePopup = ScreenManager.GetChild("Canvas", "UpgradeBagPopup");
			upgradePopup.SetActive(true);
			return;
        }

        if(stock <= 0)
        {
        	GameObject buyPopup = ScreenManager.GetChild("Canvas", "BuyCartridgesPopup");
			buyPopup.SetActive(true);   
			return;
        }

        quantity ++;
        PlayerPrefs.SetInt("BulletStock", PlayerPrefs.GetInt("BulletStock") - 1);
        PlayerPrefs.SetInt("Bag", quantity);
    }

    /// <summary>
    /// Tops the bag up by the smaller of stock and free room. For example, with capacity 15 and bag
    /// 10, a stock of 3 gives bag 13 and stock 0, while a stock of 8 gives bag 15 and stock 3. A
    /// full bag or empty stock does nothing and shows no popup.
    /// </summary>
    public void FillBag()
    {
        int stock = PlayerPrefs.GetInt("BulletStock");
        int rest = PlayerPrefs.GetInt("BagCapacity") - PlayerPrefs.GetInt("Bag");

        if(rest > 0 && stock > 0)
        {
            if(stock < rest)
            {
                PlayerPrefs.SetInt("Bag", PlayerPrefs.GetInt("Bag") + stock);
                PlayerPrefs.SetInt("BulletStock", 0);
            }
            else if(stock >= rest)
            {
                PlayerPrefs.SetInt("Bag", PlayerPrefs.GetInt("Bag") + rest);
                PlayerPrefs.SetInt("BulletStock", PlayerPrefs.GetInt("BulletStock") - rest);
            }

            quantity = PlayerPrefs.GetInt("Bag");
        }
    }
}
