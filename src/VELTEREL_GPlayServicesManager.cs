using UnityEngine;

/// <summary>
/// Google Play sign-in, sign-out and connection status, each answered with a notification.
/// </summary>
public class VELTEREL_GPlayServicesManager : Singleton<VELTEREL_GPlayServicesManager>
{
	public void SignInAttempt()
	{
		GooglePlayConnection.Instance.Connect();
		CheckConStatus();
	}

	public void DisconnectWithDefaults()
	{
		GooglePlayConnection.Instance.Disconnect();
		CheckConStatus();
	}

	public void CheckConStatus()
	{
		string status = GooglePlayConnection.Instance.IsConnected ? "Signed in to Google Play" : "Not signed in to Google Play";
		Singleton<UISystem>.Instance.ShowGenericUINotification(status, UISystem.NotificationLocation.Top);
	}
}
