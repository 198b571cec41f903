/*
 * Sets the reward label from the PlayerPrefs "videoindex" value on Start and on every enable; any
 * value other than 0, 1 or 2 leaves the text as it was.
 */
using UnityEngine;
using UnityEngine.UI;


public class RewardAdsButton : MonoBehaviour
{
    public Text rewardMessageText;

    // Use this for initialization
    void Start()
    {
		CheckRewardValue ();
    }

	void OnEnable(){
		CheckRewardValue ();
	}
    public void CheckRewardValue()
    {
		if (PlayerPrefs.GetInt ("videoindex") == 0) {
			rewardMessageText.text = "50 Coins";
		}
		if (PlayerPrefs.GetInt ("videoindex") == 1) {
			rewardMessageText.text = "1 Energy";
		}
		if (PlayerPrefs.GetInt ("videoindex") == 2) {
			rewardMessageText.text = "10 Cartridges";
		}
    }
}
