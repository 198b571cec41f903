// Stand-ins for the ad network (no network here): no banner is shown and no interstitial or
// video ad is ever loaded, so the scripts take their no-ad branches.
using UnityEngine;

public class AdsIntegration
{
    static AdsIntegration instance;
    public static AdsIntegration Instance => instance ??= new AdsIntegration();

    public void ShowBanner() { }
    public void HideBanner() { }
    public void LoadInterstitial() { }
    public bool IsInterstitialLoaded() => false;
    public void ShowInterstitial() { }
}

public class VideoAds : MonoBehaviour
{
    static VideoAds current;
    public static VideoAds instance => current ??= new VideoAds();

    public class RewardedVideo
    {
        public bool IsLoaded() => false;
    }

    public RewardedVideo rewardBasedVideo = new RewardedVideo();
    public int index;

    public void showad() => Debug.Log("No video ad loaded");
    public void loadad() { }
}
