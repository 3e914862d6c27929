using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Stat updates check the achievements, which go to the Google Play stand-in (never signed
/// in, so every request fails); their state is saved and loaded through GameDataManager, and reset.
/// </summary>
public class AchievementTests : HostTest
{
	const string GreenThumb = "YOUR_ACHIEVEMENT_ID_GREEN_THUMB";

	// A save whose entry for Green Thumb (meteor strikes called) replaces its definition.
	void SaveGreenThumb(bool achieved, string criteria, string type, int count)
	{
		Directory.CreateDirectory(SaveDir);
		File.WriteAllText(Path.Combine(SaveDir, "GameData.xml"), "<GameData lastCompletedStage=\"none\"><Achievement ID=\"" + GreenThumb
			+ "\" achieved=\"" + achieved + "\" statID=\"STAT_METEOR_STRIKES_CALLED\" unlockCount=\"" + count
			+ "\" criteria=\"" + criteria + "\" type=\"" + type + "\" /></GameData>");
	}

	string LogMeteorStrikes(params int[] amounts)
	{
		int start = Log.GetStringBuilder().Length;
		foreach (int amount in amounts)
		{
			Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_METEOR_STRIKES_CALLED", amount);
		}
		return Log.ToString().Substring(start);
	}

	static bool SavedAchieved()
	{
		return Singleton<GameDataManager>.Instance.GetGameAchievements()[GreenThumb].IsAchieved;
	}

	[Fact]
	public void AnEarnedAchievementLoadsAndAfterAResetAndASceneLoadTheNextStatUpdateAsksGooglePlayAgain()
	{
		SaveGreenThumb(true, "GT", "Normal", 0);
		Boot();
		Assert.DoesNotContain(GreenThumb, LogMeteorStrikes(1));
		Assert.True(SavedAchieved());

		Run("click MainMenu/Profile", "call GeneralPool/UIProfile GeneralHelperMethods.ResetAchievements", "click MainMenu/Play", "run 2");
		Assert.Contains("Google Play: achievement " + GreenThumb + " unlock failed", LogMeteorStrikes(1));
		Assert.False(SavedAchieved());
		Assert.Contains("ID=\"" + GreenThumb + "\" achieved=\"False\"", File.ReadAllText(Path.Combine(SaveDir, "GameData.xml")));
	}

	/// <summary>
	/// The win stats the difficulty achievements wait for; Extreme is the one they call Insane.
	/// </summary>
	[Theory]
	[InlineData(DifficultyLevel.name.Hard, "STAT_HARD_WIN_COUNT")]
	[InlineData(DifficultyLevel.name.Extreme, "STAT_INSANE_WIN_COUNT")]
	public void AWinCountsForTheAchievementsOfItsDifficulty(DifficultyLevel.name difficulty, string statID)
	{
		Boot();
		Singleton<GameStatistics>.Instance.LogLevelWonStat(difficulty);
		Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt(statID, 0));
	}

	#region Achievement criteria
	/// <summary>
	/// How many requests reach Google Play for the stat counts the amounts add up to, and the flag
	/// saved after its failed answers.
	/// </summary>
	[Theory]
	[InlineData(false, "GT", "Normal", 2, new[] { 1, 1, 1 }, 1, false)]
	[InlineData(false, "LT", "Normal", 2, new[] { 1, 1 }, 1, false)]
	[InlineData(false, "EQ", "Normal", 2, new[] { 1, 1, 1 }, 1, false)]
	[InlineData(false, "EQ", "Normal", 2, new[] { 3 }, 0, false)]
	[InlineData(true, "GT", "Normal", 0, new[] { 1 }, 0, true)]
	[InlineData(true, "GT", "Incremental", 99, new[] { 2, 3 }, 2, false)]
	public void AchievementsAskGooglePlayByTheirCriteria(bool achieved, string criteria, string type, int count, int[] amounts, int requests, bool savedAchieved)
	{
		SaveGreenThumb(achieved, criteria, type, count);
		Boot();
		string printed = LogMeteorStrikes(amounts);
		Assert.Equal(requests, Regex.Matches(printed, "achievement " + GreenThumb + " ").Count);
		if (type == "Incremental")
		{
			Assert.Contains(GreenThumb + " increment by 3 failed", printed);
		}
		Assert.Equal(savedAchieved, SavedAchieved());
	}
	#endregion
}
