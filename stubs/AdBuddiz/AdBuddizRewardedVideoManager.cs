// Stand-in for the AdBuddiz rewarded-video callbacks (AdBuddizRewardedVideoManager), for running the game's scripts without Unity.
// No video is ever shown, so these never fire.
using System;

public static class AdBuddizRewardedVideoManager
{
	public static event Action didComplete;
	public static event Action didNotComplete;
}
