/*
 * Both public entry points go through OpenSaveUI, which shows a sign-in notice when Google Play is
 * not connected and otherwise logs the name of the requested screen.
 */
using UnityEngine;

/// <summary>
/// Cloud save screens, which need a Google Play sign-in.
/// </summary>
public class VELTEREL_CloudSaveManager : Singleton<VELTEREL_CloudSaveManager>
{
	public void OpenCustomCloudSaveUI()
	{
		OpenSaveUI("custom cloud save");
	}

	public void OpenCloudSaveUI()
	{
		OpenSaveUI("Google Play saved games");
	}

	void OpenSaveUI(string screen)
	{
		if (!GooglePlayConnection.Instance.IsConnected)
		{
			Singleton<UISystem>.Instance.ShowGenericUINotification("Sign in to Google Play to use cloud save", UISystem.NotificationLocation.Top);
			return;
		}
		Debug.Log("Cloud save: opening " + screen);
	}
}
