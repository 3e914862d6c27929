/*
 * Forwards Chartboost calls as one singleton, always for CBLocation.Default. The check, cache and
 * show methods for interstitials and rewarded videos pass straight through to the SDK. The SDK's
 * completion and dismissal callbacks are raised again as parameterless static events, attached
 * only while the component is enabled.
 */
using System;
using ChartboostSDK;

/// <summary>
/// Wraps Chartboost: caches, checks and shows interstitials and rewarded videos at the default
/// location, and passes on the rewarded video's outcome.
/// </summary>
public class VELTEREL_ChartBoost : Singleton<VELTEREL_ChartBoost>
{
	public static event Action rewardedVideoCompleted;
	public static event Action rewardedVideoDismissed;

	void OnEnable()
	{
		Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
		Chartboost.didDismissRewardedVideo += HandledidDismissRewardedVideo;
	}

	void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
		Chartboost.didDismissRewardedVideo -= HandledidDismissRewardedVideo;
	}

	/// <summary>
	/// The location and the reward amount Chartboost reports are dropped; subscribers get only the
	/// fact of completion.
	/// </summary>
	void HandledidCompleteRewardedVideo(CBLocation location, int reward)
	{
		if (rewardedVideoCompleted != null)
		{
			rewardedVideoCompleted();
		}
	}

	void HandledidDismissRewardedVideo(CBLocation location)
	{
		if (rewardedVideoDismissed != null)
		{
			rewardedVideoDismissed();
		}
	}

	#region Interstitial
	public bool IsInterstitialAvailable()
	{
		return Chartboost.hasInterstitial(CBLocation.Default);
	}

	public void CacheInterstitial()
	{
		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public void ShowInterstitial()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}
	#endregion

	#region RewardedVideo
	public bool IsRewardVideoAvailable()
	{
		return Chartboost.hasRewardedVideo(CBLocation.Default);
	}

	public void CacheRewardedVideo()
	{
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	public void ShowRewardedVideo()
	{
		Chartboost.showRewardedVideo(CBLocation.Default);
	}
	#endregion
}
