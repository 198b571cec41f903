/*
 * On start hides the "RewardedGame Popup" under "Canvas". With a 2-in-5 chance (Random.Range(1, 6)
 * gives 1 to 5, and 2 or 4 win) it activates the balloon or board duck, at equal odds, after 7
 * seconds.
 */
using UnityEngine;

public class SpecialDuck : MonoBehaviour
{
    public GameObject balloonduck;
    public GameObject boardduck;
    // Start is called before the first frame update
    void Start()
    {
        ScreenManager.GetChild("Canvas", "RewardedGame Popup").SetActive(false);
        int randomnum = Random.Range(1, 6);
        if(randomnum == 2 || randomnum == 4)
        {
            Invoke("spawnduck", 7f);
        }
    }

    void spawnduck()
    {
        print("spawn duck");
        int randomnum = Random.Range(1, 3);

        if (randomnum == 1)
        {
            balloonduck.SetActive(true);
        }
        else
        {
            boardduck.SetActive(true);
        }
    }

}
