using System.Reflection;
using ChartboostSDK;
using Soomla.Store;
using Soomla.Store.norlavia;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 14: the ad manager through the ad stand-ins, which never have an ad to show.
/// </summary>
public class AdTests : HostTest
{
	const string Interstitial = "AdMob: StartInterstitialAd: no ad to show";

	[Fact]
	public void AdsStartAtBootAnInterstitialFollowsAReturnToTheMainMenuAndNoVideoIsFound()
	{
		Boot();
		string boot = Log.ToString();
		Assert.Contains("AdMob: init", boot);
		Assert.Contains("AdBuddiz: publisher key set", boot);
		Assert.DoesNotContain(Interstitial, boot);

		Assert.Contains(Interstitial, Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2"));

		string menu = Run("click MainMenu/FreeCoins", "show GeneralPool/RewardedVideoMenu");
		Assert.Contains("Amount \"100\"", menu);
		Assert.Contains("Watch (disabled)", menu);
		Assert.Contains("Notification: No video available, try again later", Run("call GeneralPool/RewardedVideoMenu UIRewardedVideo.Watch"));
	}

	#region Ad branches
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void APremiumPlayerGetsNoAdsAndNoAdCaching(int premium, bool ads)
	{
		Boot();
		StoreInventory.SetBalanceForTest(StoreAssets.GO_PREMIUM_ID, premium);
		string printed = Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2");
		Assert.Equal(ads, printed.Contains(Interstitial));
		Assert.Equal(ads, printed.Contains("Chartboost: cacheInterstitial"));
	}

	/// <summary>
	/// The stand-in never shows an ad, so the handlers GameManager hangs on Chartboost's display and
	/// close events are called as those events would.
	/// </summary>
	[Fact]
	public void AllAudioPausesWhileAnAdShowsAndResumesWhenItCloses()
	{
		Boot();
		AudioSource music = Singleton<AudioManager>.Instance.MusicSource;
		AdEvent("HandledidDisplayAd");
		Assert.False(music.isPlaying);
		Run("run 2");
		Assert.False(music.isPlaying);
		AdEvent("HandledidCloseAd");
		Assert.True(music.isPlaying);
	}

	static void AdEvent(string handler)
	{
		typeof(GameManager).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(Singleton<GameManager>.Instance, new object[] { CBLocation.Default });
	}
	#endregion
}
