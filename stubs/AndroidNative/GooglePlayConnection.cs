// Stand-in for Stan's Assets' GooglePlayConnection (Google Play plug-in), for running the game's scripts without Unity.
// Sign-in is unavailable: the state stays disconnected.
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public bool IsConnected
	{
		get { return false; }
	}

	public void Connect()
	{
		Debug.Log("Google Play: sign-in unavailable, staying disconnected");
	}

	public void Disconnect()
	{
		Debug.Log("Google Play: disconnected");
	}
}
