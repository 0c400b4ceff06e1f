/*
 * Shows Chartboost interstitials and rewarded videos at the default location. The static show
 * methods request a new cache right after showing, so the next ad can load in the background.
 * OnEnable and OnDisable add and remove the same set of handlers on Chartboost's static events.
 * Most handlers do nothing or only log.
 */
using UnityEngine;
using ChartboostSDK;

public class MyChartboost : MonoBehaviour
{
	void  Start ()
	{
		Chartboost.cacheInterstitial( CBLocation.Default );
	}

	/// <summary>
	/// Returns true in every case, whether or not an interstitial was cached.
	/// </summary>
	public static bool ShowInterstial(bool forced = false)
    {
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
        return true;
    }

	public static void ShowRewardedVideo()
	{
		// Shows only when a video is already cached, but requests caching either way, so a later
		// call can succeed.
		if( Chartboost.hasRewardedVideo( CBLocation.Default ) )
		{
			Chartboost.showRewardedVideo( CBLocation.Default );
		}
		Chartboost.cacheRewardedVideo( CBLocation.Default );
	}

	void OnEnable()
	{
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.willDisplayVideo += willDisplayVideo;

	}

	/// <summary>
	/// Must mirror OnEnable exactly; a handler left subscribed would keep this disabled component
	/// referenced by the static events.
	/// </summary>
	void OnDisable()
	{
		// Remove event handlers
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.willDisplayVideo -= willDisplayVideo;
	}
	/// <summary>
	/// Returning true lets every rewarded video display.
	/// </summary>
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		return true;
	}
	
	void didDisplayRewardedVideo(CBLocation location)
	{
	}
	
	void didCacheRewardedVideo(CBLocation location)
	{
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
        Debug.Log("hackyhack: fail to load rewarded video");
    }
	
	void didDismissRewardedVideo(CBLocation location)
	{
        Debug.Log("hackyhack: dismis rewarded video");
    }

	void didCloseRewardedVideo(CBLocation location)
	{

	}
	
	void didClickRewardedVideo(CBLocation location)
	{
	}
	
	/// <summary>
	/// Completion and its reward value are only logged here; no coins are credited.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
        Debug.Log("hackyhack: complete rewarded video");
    }
	
	void willDisplayVideo(CBLocation location)
	{
	}
}
