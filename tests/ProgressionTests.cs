using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// XP given raises the level on XPLevelHelper's curve; the main menu's XP bar and button
/// follow, the level-up menu shows its unlocks, and an upgrade's unlock level is announced.
/// </summary>
public class ProgressionTests : HostTest
{
	const string Notification = "Notification: Weapons can now be Upgraded to Level ";

	[Fact]
	public void XPGivenAnimatesTheBarAndALevelUpShowsItsMenuAndTheUpgradeUnlock()
	{
		Boot();
		Run("call MainMenu GeneralHelperMethods.GiveXP 30", "run 1");
		Assert.Contains("Level \"1\"", Run("show MainMenu/XPBar"));
		Assert.Contains("Level \"2\"", Run("show MainMenu/XPButton"));
		Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("STAT_HIGHEST_XP_LEVEL"));

		Assert.Contains(Notification + "2", Run("run 1.5"));
		string menu = Run("show GeneralPool/LevelUpMenu");
		Assert.Contains("Level \"2\"", menu);
		Assert.Contains("Amount \"Weapon Upgrade\"", menu);
		string bar = Run("run 2.5", "show MainMenu/XPBar");
		Assert.Contains("Bar [5/100]", bar);
		Assert.Contains("Level \"2\"", bar);
		Assert.Contains("RequiredXP \"100\"", bar);
	}

	/// <summary>
	/// XP given again while the bar still shows a level-up joins it: the level-up is announced and
	/// its menu opened once.
	/// </summary>
	[Fact]
	public void XPGivenDuringALevelUpShowsTheLevelUpOnce()
	{
		Boot();
		string log = Run("call MainMenu GeneralHelperMethods.GiveXP 30", "run 1", "call MainMenu GeneralHelperMethods.GiveXP 5", "run 5");
		Assert.Single(Regex.Matches(log, Notification));
		Assert.Single(Regex.Matches(Run("show GeneralPool"), "LevelUpMenu"));
		Assert.Contains("Bar [10/100]", Run("show MainMenu/XPBar"));
	}

	[Fact]
	public void TheXPButtonOpensTheProfile()
	{
		Boot();
		Run("click MainMenu/XPButton");
		Assert.True(Find("GeneralPool/UIProfile").activeInHierarchy);
	}

	#region Level for XP
	/// <summary>
	/// Level n+1 starts at 25 (1² + ... + n²) XP; each level reached gives a skill point; the upgrade
	/// levels unlocked at the level shown are announced.
	/// </summary>
	[Theory]
	[InlineData("24", 1, 24, 25, 0, "")]
	[InlineData("25", 2, 0, 100, 1, "2")]
	[InlineData("124,1", 3, 0, 225, 2, "2")]
	[InlineData("750", 5, 0, 625, 4, "3")]
	[InlineData("3475", 7, 1200, 1225, 6, "")]
	public void TheLevelFollowsTheXPCurve(string given, int level, int levelXP, int nextLevelXP, int skillPoints, string announced)
	{
		Boot();
		string log = "";
		foreach (string xp in given.Split(','))
		{
			log += Run("call MainMenu GeneralHelperMethods.GiveXP " + xp, "run 5");
		}
		ProgressionManager progression = Singleton<ProgressionManager>.Instance;
		Assert.Equal(level, progression.CurrLevel);
		Assert.Equal(levelXP, progression.CurrLevelXP);
		Assert.Equal(nextLevelXP, progression.NextLevelXP);
		Assert.Equal(skillPoints, progression.GetSkillPointBalance());
		Assert.Equal(announced, string.Join(",", Regex.Matches(log, Notification + "(\\d)").Select(m => m.Groups[1].Value)));
	}
	#endregion
}
