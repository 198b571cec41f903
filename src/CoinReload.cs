/*
 * Each frame, copies the saved coin, score and energy values into whichever texts are assigned,
 * skipping unassigned ones. Energy is shown out of 7, and the energy plus button is visible only
 * while energy is below 7. energyPlusButton must be assigned whenever energyText is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinReload : MonoBehaviour
{
    public Text coinText;

    public Text scoreText;

    public Text energyText;

    public GameObject energyPlusButton;

    private bool reload = true;

    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (coinText)
            {
                coinText.text = PlayerPrefs.GetInt("TOTAL_COIN_KEY").ToString();
            }

            if (scoreText)
            {
                scoreText.text = PlayerPrefs.GetInt("TOTAL_SCORE_KEY").ToString();
            }

            if (energyText)
            {
                energyText.text = PlayerPrefs.GetInt("Energy") + " / 7";
                if (PlayerPrefs.GetInt("Energy") >= 7)
                {
                    if (energyPlusButton.activeSelf)
                    {
                        energyPlusButton.SetActive(false);
                    }
                }
                else
                {
                    if (!energyPlusButton.activeSelf)
                    {
                        energyPlusButton.SetActive(true);
                    }
                }
            }
        }
    }
}
