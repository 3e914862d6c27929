// Stand-in for the AdBuddiz ad SDK binding (AdBuddizBinding), for running the game's scripts without Unity.
// There is never an ad to show: nothing gets ready and every call is printed.
using UnityEngine;

public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string publisherKey)
	{
		Debug.Log("AdBuddiz: publisher key set");
	}

	public static void CacheAds()
	{
		Debug.Log("AdBuddiz: CacheAds: no ad available");
	}

	public static bool IsReadyToShowAd()
	{
		return false;
	}

	public static void ShowAd()
	{
		Debug.Log("AdBuddiz: ShowAd: no ad to show");
	}

	public static class RewardedVideo
	{
		public static void Fetch()
		{
			Debug.Log("AdBuddiz: RewardedVideo.Fetch: no video available");
		}

		public static bool IsReadyToShow()
		{
			return false;
		}

		public static void Show()
		{
			Debug.Log("AdBuddiz: RewardedVideo.Show: no video to show");
		}
	}
}
