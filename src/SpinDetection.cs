/*
 * Works out which wheel segment the spinner stopped on and pays the matching prize. While a
 * trigger overlaps and spinner.speed is below 2, the overlapping object's name is parsed as the
 * segment number. spinprize maps segments 1 to 12 to an analytics event and a PrizeDistribution
 * reward.
 */
using UnityEngine;
using Firebase.Analytics;

public class SpinDetection : MonoBehaviour
{
    public Spinner spinner;
    /// <summary>
    /// Starts at 1, so a payout before any slow overlap gives the 2-energy prize.
    /// </summary>
    int segment = 1;
    private void OnTriggerStay2D(Collider2D col)
    {
        // Fast overlaps are ignored; while the wheel is slow, each physics step of contact
        // overwrites the value, so the last segment touched wins.
        if (spinner.speed < 2)
        {            
            // int.Parse throws a FormatException for a name that is not a whole number, so segment
            // objects must be named 1, 2, 3 and so on.
            segment = int.Parse(col.gameObject.name);
            print(segment);
        }
    }

    void spinprize()
    {   
        
        // Numbers outside 1 to 12 match no branch and give neither an event nor a prize.
        if (segment == 1)
        {
            FirebaseAnalytics.LogEvent("SPIN_ENG_2", "reward", 1 );
            PrizeDistribution.instance.energyprize(2);
        }
        else if (segment == 2)
        {
            FirebaseAnalytics.LogEvent("SPIN_ENG_5", "reward",1 );
            PrizeDistribution.instance.energyprize(5);
        }
        else if (segment == 3)
        {
            FirebaseAnalytics.LogEvent("SPIN_BLT_10", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(10);
        }
        else if (segment == 4)
        {
            FirebaseAnalytics.LogEvent("SPIN_BLT_20", "reward", 1);
            PrizeDistribution.instance.cartridgesprize(20);
        }
        else if (segment == 5)
        {
            FirebaseAnalytics.LogEvent("SPIN_COIN_100", "reward", 1);
            PrizeDistribution.instance.coinsprize(100);
        }
        else if (segment == 6)
        {
            FirebaseAnalytics.LogEvent("SPIN_COIN_250", "reward", 1);
            PrizeDistribution.instance.coinsprize(250);
        }
        else if (segment == 7)
        {
            FirebaseAnalytics.LogEvent("SPIN_SPIN", "reward", 1);
            PrizeDistribution.instance.spinprize(1);
        }
        else if (segment == 8)
        {
            FirebaseAnalytics.LogEvent("SPIN_GUN_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedgun();
        }
        else if (segment == 9)
        {
            FirebaseAnalytics.LogEvent("SPIN_BAG_FULL", "reward", 1);
            PrizeDistribution.instance.fullupdatedbag();
        }
        else if (segment == 10)
        {
            FirebaseAnalytics.LogEvent("SPIN_GUNRNG_FULL", "reward", 1);
            PrizeDistribution.instance.fullrangegun();
        }
        else if (segment == 11)
        {
            FirebaseAnalytics.LogEvent("SPIN_GUNGRIP_FULL", "reward", 1);
            PrizeDistribution.instance.fullgripgun();
        }
        else if (segment == 12)
        {
            FirebaseAnalytics.LogEvent("SPIN_GUNCPT_FULL", "reward", 1);
            PrizeDistribution.instance.fullcapacitygun();
        }

    }
}
