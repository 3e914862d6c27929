using UnityEngine;

/// <summary>
/// Twitter sharing. No Twitter service is reachable, so it stays disconnected and prints what it
/// would post.
/// </summary>
public class VELTEREL_TwitterManager : Singleton<VELTEREL_TwitterManager>
{
	public void Connect()
	{
		Debug.Log("Twitter: no connection available");
	}

	public void PostTweet(string message)
	{
		Debug.Log("Twitter: not connected, not posted: " + message);
	}
}
