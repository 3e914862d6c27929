// Stand-in for Stan's Assets' GooglePlayQuests (Google Play plug-in), for running the game's scripts without Unity.
using UnityEngine;

public class GooglePlayQuests : SA_Singleton<GooglePlayQuests>
{
	public void ShowQuests()
	{
		Debug.Log("Google Play: quests UI not shown, not signed in");
	}
}
