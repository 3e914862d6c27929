/*
 * Saves stage completions straight through GameDataManager, opens the offered stage with the main
 * menu's Continue, and reads the difficulty chooser back from its printed text and its Button and
 * Image components. Each difficulty opens only after the one before it has been won on that stage,
 * and a locked pick leaves the chosen difficulty unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The difficulty chooser of the stage offered after a completed one, with its locks and
/// ticks from the saved completions.
/// </summary>
public class DifficultyTests : HostTest
{
	const string Menu = "GeneralPool/PlanetPlayMenu";

	// What a won stage saves (LevelEndHandler); the last one completed decides the stage offered next.
	static void Complete(string completions)
	{
		// Entries are stage:difficulty pairs, applied left to right; a name outside
		// DifficultyLevel.name makes Enum.Parse throw, and an entry with no colon fails on
		// parts[1].
		foreach (string entry in completions.Split(','))
		{
			string[] parts = entry.Split(':');
			CurrentGame.currentStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage(parts[0]);
			CurrentGame.currentDifficultyChosen = (DifficultyLevel.name)System.Enum.Parse(typeof(DifficultyLevel.name), parts[1]);
			Singleton<GameDataManager>.Instance.SetCurrentLevelComplete();
		}
	}

	string Choose(DifficultyLevel.name difficulty)
	{
		// Opens the current-difficulty button, picks the entry, then prints the menu, so the text
		// returned is the state after the pick.
		return Run("click " + Menu + "/Difficulty/Current", "click " + Menu + "/Difficulty/List/" + difficulty, "show " + Menu);
	}

	[Fact]
	public void ContinueOffersTheNextStageInNormalWithHardLockedUntilNormalIsWon()
	{
		Boot();
		Complete("EudoraS1:Normal");
		string shown = Run("click MainMenu/Continue", "run 1", "show " + Menu);
		Assert.Contains("Stage \"Stage 2\"", shown);
		Assert.Contains("Text \"Normal\"", shown);
		Assert.DoesNotContain("Play (disabled)", shown);

		shown = Choose(DifficultyLevel.name.Hard);
		Assert.Contains("Message \"Complete this level in Normal to unlock this difficulty\"", shown);
		Assert.Contains("Play (disabled)", shown);
		// Because the Hard pick is locked, it is refused and Normal stays chosen.
		Assert.Equal(DifficultyLevel.name.Normal, CurrentGame.currentDifficultyChosen);
	}

	#region Difficulty locks
	/// <summary>
	/// Winning stage 1 on Hard alone leaves even Normal locked on the next stage. Ticks mark
	/// difficulties already won on the offered stage, and Empty marks an open difficulty that has
	/// not been won.
	/// </summary>
	[Theory]
	[InlineData("EudoraS1:Hard", DifficultyLevel.name.Normal, false, "LockIcon", "LockIcon LockIcon LockIcon")]
	[InlineData("EudoraS2:Normal,EudoraS1:Normal", DifficultyLevel.name.Hard, true, "Empty", "UITickMark - LockIcon")]
	[InlineData("EudoraS2:Normal,EudoraS1:Normal", DifficultyLevel.name.Extreme, false, "LockIcon", "UITickMark - LockIcon")]
	[InlineData("EudoraS2:Hard,EudoraS2:Normal,EudoraS1:Normal", DifficultyLevel.name.Hard, true, "UITickMark", "UITickMark UITickMark -")]
	[InlineData("EudoraS2:Hard,EudoraS2:Normal,EudoraS1:Normal", DifficultyLevel.name.Extreme, true, "Empty", "UITickMark UITickMark -")]
	public void EachDifficultyIsPlayableOnlyOnceTheOneBeforeIsWon(string completions, DifficultyLevel.name choice, bool playable, string status, string listIcons)
	{
		Boot();
		Complete(completions);
		Run("click MainMenu/Continue", "run 1");
		Choose(choice);

		Assert.Equal(playable, Find(Menu + "/Play").GetComponent<Button>().interactable);
		Assert.Equal(playable, CurrentGame.currentDifficultyChosen == choice);
		Assert.Equal(status, Find(Menu + "/Difficulty/Current/Status").GetComponent<Image>().sprite.name);
		string icons = "";
		foreach (DifficultyLevel.name level in new[] { DifficultyLevel.name.Normal, DifficultyLevel.name.Hard, DifficultyLevel.name.Extreme })
		{
			Image icon = Find(Menu + "/Difficulty/List/" + level + "/Status").GetComponent<Image>();
			// A hidden icon is written as -, so the string always holds one token per difficulty.
			icons += (icons.Length > 0 ? " " : "") + (icon.enabled ? icon.sprite.name : "-");
		}
		Assert.Equal(listIcons, icons);
	}
	#endregion
}
