using UnityEngine;
using Xunit;

/// <summary>
/// The stage objectives dialog pauses play; an objective gone over its limit loses the stage
/// with its text.
/// </summary>
public class ObjectiveTests : HostTest
{
	const string Failed = "GeneralPool/LevelFailedMenu";

	// The test level is stage 1 of Eudora, whose objective is "Build no more than 6 weapons".
	static bool StageLost()
	{
		GameObject menu = Find(Failed);
		return menu != null && menu.activeInHierarchy;
	}

	[Fact]
	public void TheObjectivesDialogPausesPlayAndGoingOverTheLimitLosesTheStage()
	{
		Boot();
		string shown = Run("click MainMenu/TestLevel", "run 3", "show GeneralPool/UIGenericInfo");
		Assert.Contains("Heading \"Stage Objectives\"", shown);
		Assert.Contains("Info \"Build no more than 6 weapons\"", shown);
		Assert.Equal(0f, Time.timeScale);
		// The loading cover is gone, not left fading over the dialog
		Assert.DoesNotContain("Loading", Run("show LevelLoader"));
		Run("click GeneralPool/UIGenericInfo/Close", "run 1");
		Assert.Equal(1f, Time.timeScale);

		// What seven weapon builds log (GUIPodScript)
		Singleton<GameStatistics>.Instance.LogIncreasingStat("STAT_WEAPON_BUILD_COUNT", 7);
		Assert.Contains("Info \"Stage Objective: Build no more than 6 weapons - Failed!\"", Run("run 2", "show " + Failed));
	}

	#region Objective limits
	/// <summary>
	/// Amounts logged in one play of the stage; "|" restarts the stage before the next ones.
	/// </summary>
	[Theory]
	[InlineData("STAT_WEAPON_BUILD_COUNT", "3,3", false)]
	[InlineData("STAT_WEAPON_BUILD_COUNT", "3,3,1", true)]
	[InlineData("STAT_MODULE_BUILD_COUNT", "7", false)]
	[InlineData("STAT_WEAPON_BUILD_COUNT", "6|1", false)]
	public void OnlyTheObjectivesStatGoingOverItsLimitInOnePlayLosesTheStage(string statID, string plays, bool lost)
	{
		OpenTestLevel();
		string[] stagePlays = plays.Split('|');
		for (int i = 0; i < stagePlays.Length; i++)
		{
			if (i > 0)
			{
				Run("click GameCanvas/Pause", "click GeneralPool/PauseMenu/Restart", "run 3", "click GeneralPool/UIGenericInfo/Close", "run 1");
			}
			foreach (string amount in stagePlays[i].Split(','))
			{
				Singleton<GameStatistics>.Instance.LogIncreasingStat(statID, int.Parse(amount));
			}
		}
		Run("run 2");
		Assert.Equal(lost, StageLost());
	}
	#endregion
}
