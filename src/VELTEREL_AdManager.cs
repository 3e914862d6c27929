/*
 * Wraps three ad networks behind one interface that shows interstitials and rewarded videos and
 * keeps their ads cached. Init configures the networks and subscribes to the rewarded-video
 * callbacks from ChartBoost and AdBuddiz, which are re-raised as this class's static events. Ads
 * are re-cached after each scene load for players without the premium item and after each
 * completed rewarded video.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store.norlavia;
using Soomla.Store;

public class VELTEREL_AdManager : Singleton<VELTEREL_AdManager>, IInitCallBack{

    public static event System.Action rewardedVideoCompleted;

    public static event System.Action rewardedVideoDismissed;

    public static event System.Action rewardedVideoNotFound;


    /// <summary>
    /// Handlers are added in RegisterAdListeners and nowhere removed in this class, so each call to
    /// Init adds them again. The callback runs synchronously.
    /// </summary>
    public void Init(System.Action callBack){

        SA_Singleton<AndroidAdMobController>.Instance.Init("YOUR_ADMOB_AD_UNIT_ID"); 

        AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
        AdBuddizBinding.CacheAds();
        RegisterAdListeners();
        InitComplete();
        callBack();    
    }

    void InitComplete(){
        SplashScreen.UnRegisterSingleton(this.gameObject);
    }
  
    void RegisterAdListeners(){
        VELTEREL_ChartBoost.rewardedVideoCompleted += HandlerewardedVideoCompleted;
        VELTEREL_ChartBoost.rewardedVideoDismissed += HandlerewardedVideoDismissed;
        AdBuddizRewardedVideoManager.didComplete += HandlerewardedVideoCompleted;
        AdBuddizRewardedVideoManager.didNotComplete += HandlerewardedVideoDismissed;
    }

    void HandlerewardedVideoDismissed (){
        if(rewardedVideoDismissed != null){
            rewardedVideoDismissed();
        }
    }

    /// <summary>
    /// Re-caching after a completed video prepares the next one. A dismissed video does not trigger
    /// a re-cache.
    /// </summary>
    void HandlerewardedVideoCompleted (){
        if(rewardedVideoCompleted != null){
            rewardedVideoCompleted();
        }
        CacheAds();
    }

    #region Showing ad on Level Load
    /// <summary>
    /// Caching only happens once the store is initialized and the premium balance is zero or less.
    /// When the main menu loads from any scene other than the splash screen, an interstitial is
    /// shown after 0.5 seconds.
    /// </summary>
    void OnLevelWasLoaded(){
        if(Singleton<Soomla.Store.norlavia.Store>.Instance.storeInitialized &&  StoreInventory.GetItemBalance(StoreAssets.GO_PREMIUM_ID) <= 0)
        {
        
            CacheAds();
        }

        if(Application.loadedLevelName.Equals(Constants.GameLevels.Scene_Main_Menu.ToString()) && !Singleton<LevelLoader>.Instance.prevLevel.Equals(Constants.GameLevels.Scene_Splash_Screen.ToString())){
            ShowAd(0.5f);
        }

    }

    /// <summary>
    /// Each network is fetched only when it has nothing ready, so a ready ad is not requested
    /// again.
    /// </summary>
    void CacheAds(){
        if (!AdBuddizBinding.IsReadyToShowAd())
        {
            AdBuddizBinding.CacheAds();
        }

        if((!AdBuddizBinding.RewardedVideo.IsReadyToShow())){
            AdBuddizBinding.RewardedVideo.Fetch();
        }
       
        if ((!Singleton<VELTEREL_ChartBoost>.Instance.IsInterstitialAvailable()))
        {
            Singleton<VELTEREL_ChartBoost>.Instance.CacheInterstitial();
        }

        if ((!Singleton<VELTEREL_ChartBoost>.Instance.IsRewardVideoAvailable()))
        {
            Singleton<VELTEREL_ChartBoost>.Instance.CacheRewardedVideo();
        }

        
    }

    void ShowAd( float duration){
        StartCoroutine(ShowAdAfter(duration));
    }

    IEnumerator ShowAdAfter(float dur){
        yield return new WaitForSeconds(dur);
            ShowInterstitialAd();
    }

    #endregion



    #region interstitial Ads

    /// <summary>
    /// Premium owners never see an interstitial. Otherwise ChartBoost is tried first, then
    /// AdBuddiz, and AdMob is used when neither has an ad ready.
    /// </summary>
    public void ShowInterstitialAd(){
        if (StoreInventory.GetItemBalance(StoreAssets.GO_PREMIUM_ID) > 0)
        {
            return;
        }

        if (Singleton<VELTEREL_ChartBoost>.Instance.IsInterstitialAvailable())
        {
            Singleton<VELTEREL_ChartBoost>.Instance.ShowInterstitial();
        }
        else if (AdBuddizBinding.IsReadyToShowAd())
        {
            AdBuddizBinding.ShowAd();
        }
        else
        {
            SA_Singleton<AndroidAdMobController>.Instance.StartInterstitialAd();
        }
    }
    #endregion

    #region Rewarded ad.


    /// <summary>
    /// Only ChartBoost and AdBuddiz provide rewarded videos; AdMob is not checked.
    /// </summary>
    public bool IsRewardedVideoAvailable()
    {
        if (Singleton<VELTEREL_ChartBoost>.Instance.IsRewardVideoAvailable())
        {
            return true;
        }
        else if (AdBuddizBinding.RewardedVideo.IsReadyToShow())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same order as IsRewardedVideoAvailable. If neither network is ready,
    /// rewardedVideoNotFound is raised instead, provided it has subscribers.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (Singleton<VELTEREL_ChartBoost>.Instance.IsRewardVideoAvailable())
        {
            Singleton<VELTEREL_ChartBoost>.Instance.ShowRewardedVideo();
        }
        else if (AdBuddizBinding.RewardedVideo.IsReadyToShow())
        {
            AdBuddizBinding.RewardedVideo.Show();
        }
        else if(rewardedVideoNotFound != null){
            rewardedVideoNotFound();
        }
    }



    #endregion
}
