// Stand-in for Stan's Assets' AndroidAdMobController (AdMob plug-in), for running the game's scripts without Unity.
// There is never an ad to show; calls are printed.
using UnityEngine;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public void Init(string adUnitId)
	{
		Debug.Log("AdMob: init");
	}

	public void StartInterstitialAd()
	{
		Debug.Log("AdMob: StartInterstitialAd: no ad to show");
	}
}
