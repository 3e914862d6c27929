using ChartboostSDK;
using Soomla.Store;
using Soomla.Store.norlavia;
using Xunit;

/// <summary>
/// The ad manager through the ad stand-ins, which never have an ad to show.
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
		// Boot alone requests nothing; the request first appears after Play and then Back to the
		// main menu.
		Assert.DoesNotContain(Interstitial, boot);

		Assert.Contains(Interstitial, Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2"));

		string menu = Run("click MainMenu/FreeCoins", "show GeneralPool/RewardedVideoMenu");
		Assert.Contains("Amount \"100\"", menu);
		// The offer still lists 100 coins, but Watch is disabled, and calling it anyway only posts
		// the notification.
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
		// A balance of 1 on the premium item suppresses both the interstitial request and the
		// caching on the same round trip, while 0 keeps both.
		StoreInventory.SetBalanceForTest(StoreAssets.GO_PREMIUM_ID, premium);
		string printed = Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2");
		Assert.Equal(ads, printed.Contains(Interstitial));
		Assert.Equal(ads, printed.Contains("Chartboost: cacheInterstitial"));
	}

	// The stand-in never shows an ad, so the test raises Chartboost's display and close events
	[Fact]
	public void AllAudioPausesWhileAnAdShowsAndResumesWhenItCloses()
	{
		Boot();
		Chartboost.RaiseInterstitialForTest(CBLocation.Default, true);
		// The bool chooses the event: true stops the main menu theme, and false lets it play
		// again.
		Assert.Contains("(stopped main_menu_theme)", Run("run 2", "show AudioManager"));
		Chartboost.RaiseInterstitialForTest(CBLocation.Default, false);
		Assert.Contains("(playing main_menu_theme)", Run("show AudioManager"));
	}
	#endregion
}
