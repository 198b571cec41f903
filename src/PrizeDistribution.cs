/*
 * Grants mini-game prizes by editing PlayerPrefs values, then one second later passes a message to
 * the MiniGameManager on the object named "MiniGames". A temporary "full" upgrade copies current
 * weapon or bag values into matching "temp" keys, writes fixed high values and sets a flag key.
 * Whenever a flag is set, checkgun and checkbag copy the saved values back and clear it. Those
 * checks run in Start and before every gun or bag prize, so an upgrade lasts until the next such
 * prize or the next Start. The first instance is kept in instance and survives scene loads.
 */
using UnityEngine;
using Firebase.Analytics;

public class PrizeDistribution : MonoBehaviour
{
    public static PrizeDistribution instance;
    /// <summary>
    /// Shared by every prize and read only when the delayed popup fires, so a second prize within
    /// the one-second wait replaces the first message.
    /// </summary>
    string rewardmsg=string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        // Runs before the duplicate check, so even a copy that is about to be destroyed restores
        // any temporary upgrade.
        checkgun();
        checkbag();
        
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void zeroreward(string msg)
    {
        rewardmsg = msg;
        // noreward is called one second later through Invoke, by method name.
        Invoke("noreward", 1);
    }

    public void energyprize(int amount)
    {
        PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + amount);
        rewardmsg = "You Got " + amount + " Energy";
        Invoke("showrewardpopup", 1);
    }

    public void coinsprize(int amount)
    {
        PlayerPrefs.SetInt("TOTAL_COIN_KEY", PlayerPrefs.GetInt("TOTAL_COIN_KEY") + amount);
        rewardmsg = "You Got " + amount + " Coins";
        Invoke("showrewardpopup", 1);
    }

    public void cartridgesprize(int amount)
    {
        PlayerPrefs.SetInt("BulletStock", PlayerPrefs.GetInt("BulletStock") + amount);
        rewardmsg = "You Got "+ amount + " Cartridges";
        Invoke("showrewardpopup", 1);
    }

    public void spinprize(int amount)
    {
        PlayerPrefs.SetInt("SpinnerGame", PlayerPrefs.GetInt("SpinnerGame") + amount);
        rewardmsg = "You Got " + amount + " Free Spin";
        Invoke("showrewardpopup", 1);
    }


    public void fullupdatedgun() {

        // Restoring first makes the temp keys save the real values; without it, a second full
        // upgrade would store 3 and 5 as the values to return to.
        checkgun();

        PlayerPrefs.SetInt("fullupdatedgun", 1);

        // Weapon1 values go to 3 and Weapon2 values to 5, except recoil at 4; the grip and
        // capacity prizes below use the same caps.
        PlayerPrefs.SetInt("Weapon1Griptemp", PlayerPrefs.GetInt("Weapon1Grip"));
        PlayerPrefs.SetInt("Weapon1Grip", 3);

        PlayerPrefs.SetInt("Weapon1Rangetemp", PlayerPrefs.GetInt("Weapon1Range"));
        PlayerPrefs.SetInt("Weapon1Range", 3);

        PlayerPrefs.SetInt("Weapon2Griptemp", PlayerPrefs.GetInt("Weapon2Grip"));
        PlayerPrefs.SetInt("Weapon2Grip", 5);

        PlayerPrefs.SetInt("Weapon2Rangetemp", PlayerPrefs.GetInt("Weapon2Range"));
        PlayerPrefs.SetInt("Weapon2Range", 5);

        PlayerPrefs.SetInt("Weapon2Magazinetemp", PlayerPrefs.GetInt("Weapon2Magazine"));
        PlayerPrefs.SetInt("Weapon2Magazine", 5);

        PlayerPrefs.SetInt("Weapon2Recoiltemp", PlayerPrefs.GetInt("Weapon2Recoil"));
        PlayerPrefs.SetInt("Weapon2Recoil", 4);

        rewardmsg = "You Got Full Updated Gun For Limited Time";
        Invoke("showrewardpopup", 1);
        
    }

    void downgradegun()
    {
        PlayerPrefs.SetInt("fullupdatedgun", 0);

        PlayerPrefs.SetInt("Weapon1Grip", PlayerPrefs.GetInt("Weapon1Griptemp"));
        PlayerPrefs.SetInt("Weapon1Range", PlayerPrefs.GetInt("Weapon1Rangetemp"));

        PlayerPrefs.SetInt("Weapon2Grip", PlayerPrefs.GetInt("Weapon2Griptemp"));
        PlayerPrefs.SetInt("Weapon2Range", PlayerPrefs.GetInt("Weapon2Rangetemp"));
        PlayerPrefs.SetInt("Weapon2Magazine", PlayerPrefs.GetInt("Weapon2Magazinetemp"));
        PlayerPrefs.SetInt("Weapon2Recoil", PlayerPrefs.GetInt("Weapon2Recoiltemp"));
    }

    /// <summary>
    /// Each flag is checked separately. Each full-upgrade method here calls this before setting its
    /// own flag, so afterwards only that flag is set and the shared temp keys are not saved over by
    /// a second upgrade.
    /// </summary>
    public void checkgun() {
        if (PlayerPrefs.GetInt("fullupdatedgun") == 1)
        {
            downgradegun();
        }

        if (PlayerPrefs.GetInt("fullrangegun") == 1)
        {
            downgraderangegun();
        }

        if (PlayerPrefs.GetInt("fullgripgun") == 1)
        {
            downgradefullgripgun();
        }

        if (PlayerPrefs.GetInt("fullcapacitygun") == 1)
        {
            downgradefullcapacitygun();
        }

    }


    public void fullrangegun()
    {
        checkgun();
        PlayerPrefs.SetInt("fullrangegun", 1);

        PlayerPrefs.SetInt("Weapon1Rangetemp", PlayerPrefs.GetInt("Weapon1Range"));
        PlayerPrefs.SetInt("Weapon2Rangetemp", PlayerPrefs.GetInt("Weapon2Range"));

        PlayerPrefs.SetInt("Weapon1Range", 3);
        PlayerPrefs.SetInt("Weapon2Range", 5);

        rewardmsg = "You Got Full Range Gun For Limited Time";
        Invoke("showrewardpopup", 1);
    }

    void downgraderangegun()
    {
        PlayerPrefs.SetInt("fullrangegun", 0);

        PlayerPrefs.SetInt("Weapon1Range", PlayerPrefs.GetInt("Weapon1Rangetemp"));
        PlayerPrefs.SetInt("Weapon2Range", PlayerPrefs.GetInt("Weapon2Rangetemp"));
    }

    public void fullgripgun()
    {
        checkgun();
        PlayerPrefs.SetInt("fullgripgun", 1);

        PlayerPrefs.SetInt("Weapon1Griptemp", PlayerPrefs.GetInt("Weapon1Grip"));
        PlayerPrefs.SetInt("Weapon2Griptemp", PlayerPrefs.GetInt("Weapon2Grip"));

        PlayerPrefs.SetInt("Weapon1Grip", 3);
        PlayerPrefs.SetInt("Weapon2Grip", 5);

        rewardmsg = "You Got Full Grip Gun For Limited Time";
        Invoke("showrewardpopup", 1);
    }

    void downgradefullgripgun()
    {
        PlayerPrefs.SetInt("fullgripgun", 0);

        PlayerPrefs.SetInt("Weapon1Grip", PlayerPrefs.GetInt("Weapon1Griptemp"));
        PlayerPrefs.SetInt("Weapon2Grip", PlayerPrefs.GetInt("Weapon2Griptemp"));
    }

    public void fullcapacitygun()
    {
        checkgun();
        PlayerPrefs.SetInt("fullcapacitygun", 1);

        PlayerPrefs.SetInt("Weapon2Magazinetemp", PlayerPrefs.GetInt("Weapon2Magazine"));
        PlayerPrefs.SetInt("Weapon2Magazine", 5);

        rewardmsg = "You Got Full Capacity Gun For Limited Time";
        Invoke("showrewardpopup", 1);
    }

    void downgradefullcapacitygun()
    {
        PlayerPrefs.SetInt("fullcapacitygun", 0);

        PlayerPrefs.SetInt("Weapon2Magazine", PlayerPrefs.GetInt("Weapon2Magazinetemp"));
    }

    public void gungripprize(int amount)
    {
        checkgun();
        // Adds only while the result stays under the cap: 3 for Weapon1 and 5 for Weapon2.
        // Weapon1Grip 2 plus 1 makes 3, so it stays 2, but the message still reports the prize.
        if (PlayerPrefs.GetInt("Weapon1Grip") + amount < 3)
        {
            PlayerPrefs.SetInt("Weapon1Grip", PlayerPrefs.GetInt("Weapon1Grip") + amount);
        }

        if (PlayerPrefs.GetInt("Weapon2Grip") + amount < 5)
        {
            PlayerPrefs.SetInt("Weapon2Grip", PlayerPrefs.GetInt("Weapon2Grip") + amount);
        }

        rewardmsg = "You Got " + amount +" Grip Of Gun";
        Invoke("showrewardpopup", 1);
    }

    public void guncapacityprize(int amount)
    {
        checkgun();
        // Same rule with a cap of 5: a magazine of 3 plus 1 becomes 4, but 4 plus 1 is refused.
        if (PlayerPrefs.GetInt("Weapon2Magazine") + amount < 5)
        {
            PlayerPrefs.SetInt("Weapon2Magazine", PlayerPrefs.GetInt("Weapon2Magazine") + amount);
        }

        rewardmsg = "You Got " + amount + " Capacity Of Gun";
        Invoke("showrewardpopup", 1);
    }

    public void fullupdatedbag()
    {
        // Restores first so the temp keys hold the real bag values, not 100 and 3.
        checkbag();
        PlayerPrefs.SetInt("fullupdatedbag", 1);

        PlayerPrefs.SetInt("BagUpgradetemp", PlayerPrefs.GetInt("BagUpgrade"));
        PlayerPrefs.SetInt("BagUpgrade", 3);

        // A missing key would read as 0; writing 7 first makes 7 the value saved and later
        // restored.
        if (!PlayerPrefs.HasKey("BagCapacity")) {
            PlayerPrefs.SetInt("BagCapacity", 7);
        }
        
        PlayerPrefs.SetInt("BagCapacitytemp", PlayerPrefs.GetInt("BagCapacity"));
        PlayerPrefs.SetInt("BagCapacity", 100);

        // Likewise Index is saved as -1 when it was never set.
        if (!PlayerPrefs.HasKey("Index"))
        {
            PlayerPrefs.SetInt("Index", -1);
        }

        print(PlayerPrefs.GetInt("Index"));
        PlayerPrefs.SetInt("Indextemp", PlayerPrefs.GetInt("Index"));
        PlayerPrefs.SetInt("Index", 3);
        PlayerPrefs.SetInt("BagUpgrade", 3);

        rewardmsg = "You Got Full Updated Bag Of Cartridges For Limited Time";
        Invoke("showrewardpopup", 1);
    }

    void downgradebag()
    {
        PlayerPrefs.SetInt("fullupdatedbag", 0);
        PlayerPrefs.SetInt("BagUpgrade", PlayerPrefs.GetInt("BagUpgradetemp"));

        PlayerPrefs.SetInt("BagCapacity", PlayerPrefs.GetInt("BagCapacitytemp"));

        PlayerPrefs.SetInt("Index", PlayerPrefs.GetInt("Indextemp"));
        PlayerPrefs.SetInt("BagUpgrade", PlayerPrefs.GetInt("Indextemp"));

        // Once capacity drops back, cartridges above it move to BulletStock: Bag 60 with capacity
        // 20 becomes Bag 20 and adds 40 to stock.
        if (PlayerPrefs.GetInt("Bag") > PlayerPrefs.GetInt("BagCapacity")) {
            int excesscart = (PlayerPrefs.GetInt("Bag") - PlayerPrefs.GetInt("BagCapacity"));
            PlayerPrefs.SetInt("Bag", PlayerPrefs.GetInt("BagCapacity"));
            PlayerPrefs.SetInt("BulletStock", PlayerPrefs.GetInt("BulletStock") + excesscart);
        } 
    }

    public void checkbag()
    {
        if (PlayerPrefs.GetInt("fullupdatedbag") == 1)
        {
            downgradebag();
        }
    }

    public void bagprize(int amount)
    {
        checkbag();
        // Applies only while the new level is under 3, so bagLevel is 0 to 2 here and the capacity
        // becomes 15, 20 or 50.
        if (PlayerPrefs.GetInt("BagUpgrade") + amount < 3)
        {
            PlayerPrefs.SetInt("BagUpgrade", PlayerPrefs.GetInt("BagUpgrade") + amount);
            int bagLevel = PlayerPrefs.GetInt("BagUpgrade");
            if (bagLevel == 0)
            {
                PlayerPrefs.SetInt("BagCapacity", 15);
            }
            else if (bagLevel == 1)
            {
                PlayerPrefs.SetInt("BagCapacity", 20);
            }
            else if (bagLevel == 2)
            {
                PlayerPrefs.SetInt("BagCapacity", 50);
            }
            else if(bagLevel == 3)
            {
                PlayerPrefs.SetInt("BagCapacity", 100);
            }
            // Index follows the new level. BagUpgrade 0 plus 2 gives level 2, capacity 50 and
            // Index 2, while 1 plus 2 reaches 3 and changes nothing, though the message is still
            // shown.
            PlayerPrefs.SetInt("Index", bagLevel);
        }

        rewardmsg = "You Got " + amount + " Capacity Of Cartridges Bag";
        Invoke("showrewardpopup", 1);
    }
    public void noreward()
    {
        // GameObject.Find matches only active objects by name, so "MiniGames" must be active when
        // the delayed call runs.
        GameObject.Find("MiniGames").GetComponent<MiniGameManager>().showNorewardpopup(rewardmsg);
    }

    void showrewardpopup()
    {
        GameObject.Find("MiniGames").GetComponent<MiniGameManager>().showrewardpopup(rewardmsg);
    }
}
