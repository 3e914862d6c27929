// Stand-in for Stan's Assets' AndroidNativeUtility (Android Native plug-in), for running the game's scripts without Unity.
using UnityEngine;

public class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Debug.Log("Open app rating page: " + url);
	}
}
