// Stand-in for the Chartboost ad SDK (ChartboostSDK.Chartboost), for running the game's scripts without Unity.
// There is never an ad to show: nothing is cached, every call is printed, and its events fire only when a test raises them.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		// Tests only: reports an interstitial at the location shown, or closed when shown is false
		public static void RaiseInterstitialForTest(CBLocation location, bool shown)
		{
			(shown ? didDisplayInterstitial : didCloseInterstitial)(location);
		}

		#region Interstitials
		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: cacheInterstitial(" + location + "): no ad available");
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return false;
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: showInterstitial(" + location + "): no ad to show");
		}
		#endregion

		#region Rewarded videos
		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: cacheRewardedVideo(" + location + "): no ad available");
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return false;
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: showRewardedVideo(" + location + "): no ad to show");
		}
		#endregion
	}
}
