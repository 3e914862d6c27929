// Stand-in for Stan's Assets' GooglePlayManager (Google Play plug-in), for running the game's scripts without Unity.
// The player is never signed in: the UIs are printed, and each achievement call answers at once with a failed result.
using System;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;

	#region UIs
	public void ShowAchievementsUI()
	{
		Debug.Log("Google Play: achievements UI not shown, not signed in");
	}

	public void ShowLeaderBoardsUI()
	{
		Debug.Log("Google Play: leaderboards UI not shown, not signed in");
	}

	public void ResetAllAchievements()
	{
		Debug.Log("Google Play: achievements not reset, not signed in");
	}
	#endregion

	#region Achievements
	public void UnlockAchievementById(string achievementId)
	{
		Fail(achievementId, "unlock");
	}

	public void IncrementAchievementById(string achievementId, int numsteps)
	{
		Fail(achievementId, "increment by " + numsteps);
	}

	void Fail(string achievementId, string what)
	{
		Debug.Log("Google Play: achievement " + achievementId + " " + what + " failed, not signed in");
		if (ActionAchievementUpdated != null)
			ActionAchievementUpdated(new GP_AchievementResult(achievementId, false));
	}
	#endregion
}
