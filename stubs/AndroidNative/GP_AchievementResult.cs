// Stand-in for Stan's Assets' GP_AchievementResult (Google Play plug-in), for running the game's scripts without Unity.
using SA.Common.Models;

public class GP_AchievementResult : Result
{
	public string achievementId;

	public GP_AchievementResult(string achievementId, bool isSuccess)
	{
		this.achievementId = achievementId;
		this.isSuccess = isSuccess;
	}
}
