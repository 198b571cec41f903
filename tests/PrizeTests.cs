/*
 * Checks that the full gun boost lifts saved upgrade levels (grip 1 to 3, magazine 2 to 5) and
 * sets its flag, and that the next Game.Start rolls all three back.
 */
using Xunit;

public class PrizeTests : HostTest
{
    [Fact]
    public void FullGunBoostKeepsOldLevelsAndRollsThemBackAtTheNextStart()
    {
        Claimed();
        Prefs(("Weapon1Grip", 1), ("Weapon2Magazine", 2));
        PrizeDistribution.instance.fullupdatedgun();
        Assert.Equal(3, Int("Weapon1Grip"));
        Assert.Equal(5, Int("Weapon2Magazine"));
        Assert.Equal(1, Int("fullupdatedgun"));

        UnityEngine.PlayerPrefs.Save();
        Game.Start(Data);
        Assert.Equal(1, Int("Weapon1Grip"));
        Assert.Equal(2, Int("Weapon2Magazine"));
        Assert.Equal(0, Int("fullupdatedgun"));
    }
}
