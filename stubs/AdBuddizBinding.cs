// Stand-in for the AdBuddiz ads SDK: it logs what it is asked to do; no ad is shown and nothing is rewarded.
using UnityEngine;

public static class AdBuddizBinding
{
    public static void SetAndroidPublisherKey(string key)
    {
        Debug.Log("AdBuddiz: publisher key " + key);
    }

    public static void CacheAds()
    {
        Debug.Log("AdBuddiz: ads cached");
    }

    public static void ShowAd()
    {
        Debug.Log("AdBuddiz: interstitial shown");
    }

    public static class RewardedVideo
    {
        public static void Fetch()
        {
            Debug.Log("AdBuddiz: rewarded video fetched");
        }

        public static void Show()
        {
            Debug.Log("AdBuddiz: rewarded video shown");
        }
    }
}
