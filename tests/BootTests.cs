/*
 * Boots through the splash screen and checks the main menu state and the rate-the-game prompt,
 * reading the boot counters back from PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The splash screen initializes the boot singletons and loads the main menu.
/// </summary>
public class BootTests : HostTest
{
	[Fact]
	public void BootReachesTheMainMenuWithItsPlaylistAndCountsTheBoot()
	{
		Boot();
		Assert.Equal("Scene_Main_Menu", Application.loadedLevelName);
		Assert.Contains("(playing main_menu_theme)", Run("show AudioManager"));
		Assert.Equal(1, PlayerPrefs.GetInt("BootUpCount", 0));
		Singleton<ProgressionManager>.Instance.LevelUpEvent(2);
		Assert.Contains("Amount \"Weapon Upgrade\"", Run("show GeneralPool/LevelUpMenu"));
	}

	[Theory]
	[InlineData(AndroidDialogResult.RATED, 1, 3)]
	[InlineData(AndroidDialogResult.REMIND, 0, 6)]
	[InlineData(AndroidDialogResult.DECLINED, 1, 3)]
	public void FromTheThirdBootTheRatePromptShowsOnComingBackFromSystemSelect(AndroidDialogResult answer, int rateState, int bootCountToRate)
	{
		// A saved count of 2 makes this boot the third, yet the prompt waits for the return from
		// system select.
		PlayerPrefs.SetInt("BootUpCount", 2);
		Boot();
		Assert.Null(AndroidRateUsPopUp.Current);
		Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2");
		AndroidRateUsPopUp.Current.Answer(answer);
		// Rating or declining stores state 1 and keeps the threshold at 3, while Remind leaves
		// state 0 and moves the threshold to 6.
		Assert.Equal(rateState, PlayerPrefs.GetInt("RateGameState", 0));
		Assert.Equal(bootCountToRate, PlayerPrefs.GetInt("BootCountToRate", 3));
	}
}
