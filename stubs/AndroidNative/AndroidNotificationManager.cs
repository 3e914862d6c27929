// Stand-in for Stan's Assets' AndroidNotificationManager (Android Native plug-in), for running the game's scripts without Unity.
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public void ShowToastNotification(string text, int duration)
	{
		Debug.Log("Toast: " + text);
	}
}
