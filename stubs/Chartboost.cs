// Stand-in for the Chartboost SDK: no ad network can be reached, so there is never an ad.
// Each call prints what it was asked for; a rewarded video always fails to load.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError { NoAdFound }

#pragma warning disable CS0067 // never raised: no ad is ever shown
    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation> willDisplayVideo;

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: cache interstitial at " + location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: show interstitial at " + location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: has rewarded video at " + location + ": False");
            return false;
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: show rewarded video at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: cache rewarded video at " + location);
            // The failure is raised inside this call, so its handlers run before
            // cacheRewardedVideo returns; the SDK reports a failed load later, once its ad request
            // ends.
            didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
        }
    }
}
