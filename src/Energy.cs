/*
 * Tallies an energy purchase out of 7, with Add and Subtract stepping the count and its price by
 * pricePerEnergy. Reload and Reset only flag a refresh. The next active Update performs it,
 * resetting the count to the saved "Energy" and the price to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Energy : MonoBehaviour
{
    public Text energyText;
    public Text coinsText;
    public int pricePerEnergy;

    private int quantity;
    private int price;

    private bool reload = true;

    public void Reload()
    {
        reload = true;
    }

    public void Reset()
    {
        quantity = 0;
        price = 0;

        Reload();
    }

    private void Update()
    {
        if (gameObject.activeSelf && reload)
        {
            int energy = PlayerPrefs.GetInt("Energy");

            quantity = energy;
            price = 0;
            energyText.text = energy + " / 7";
            coinsText.text = "0";

            reload = false;
        }
    }

    public void Add()
    {
        if (quantity >= 7) return;

        quantity++;
        price += pricePerEnergy;

        energyText.text = GetEnergiesPurchased() + " / " + 7;
        coinsText.text = GetCoins().ToString();
    }

    public void Subtract()
    {
        // The count cannot fall below the saved energy, so only purchased units can be removed.
        // For example, with 4 saved, three Adds reach 7 for three times pricePerEnergy, and
        // Subtract stops again at 4.
        if (quantity <= PlayerPrefs.GetInt("Energy")) return;

        quantity--;
        price -= pricePerEnergy;

        energyText.text = GetEnergiesPurchased() + " / " + 7;
        coinsText.text = GetCoins().ToString();
    }

    public int GetCoins()
    {
        return price;
    }

    public int GetEnergiesPurchased()
    {
        return quantity;
    }

}
