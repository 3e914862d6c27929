/*
 * Opens a planetary system from the main menu, sets the current planet by name through a developer
 * command, and checks the info panels, the tap-to-capture mini-game with its timer and music, and
 * further GeneralHelperMethods commands reached through host call commands.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Info panels, the capture-planet mini-game and the developer commands (GeneralHelperMethods).
/// </summary>
public class ServicesTests : HostTest
{
	const string Info = "GeneralPool/UIGenericInfo";
	const string Capture = "GeneralPool/UICapturePlanet";

	static string Helper(string method, string argument = "")
	{
		// Trim drops the trailing space when no argument is given.
		return ("call MainMenu GeneralHelperMethods." + method + " " + argument).Trim();
	}

	// The current planet is kept across tests, so each sets it
	void OpenPlanetarySystem(string planet)
	{
		Boot();
		Run("click MainMenu/Play", "run 2", "click SystemSelect/AlphaR24", "run 2",
			"call PlanetarySystem GeneralHelperMethods.SetCurrentPlanet " + planet);
	}

	static AudioSource Music
	{
		get { return Find("AudioManager/Music").GetComponent<AudioSource>(); }
	}

	// The system and planet panels show the current ones; SetCurrentPlanet ignores case
	[Theory]
	[InlineData("SystemInfo", "eudora", "Alpha-R24")]
	[InlineData("PlanetInfo", "eudora", "Eudora")]
	[InlineData("PlanetInfo", "NEREUS", "Nereus")]
	public void InfoPanelsShowTheCurrentSystemOrPlanet(string button, string planet, string heading)
	{
		OpenPlanetarySystem(planet);
		Assert.Contains("Heading \"" + heading + "\"", Run("click PlanetarySystem/" + button, "show " + Info));
	}

	[Fact]
	public void AnUnknownInfoIDLeavesThePanelBlank()
	{
		Boot();
		// Credits fills the shared info panel first, so a blank panel afterwards shows that the
		// unknown ID clears it rather than leaving it as it was.
		Run("click MainMenu/Credits", "click " + Info + "/Close");
		string shown = Run(Helper("ShowInfoFor", "Nowhere"), "show " + Info);
		Assert.DoesNotContain("Heading \"", shown);
		Assert.DoesNotContain("Info \"", shown);
	}

	[Fact]
	public void TappingThePlanetInTimeCapturesItAndTheMusicFollowsTheGame()
	{
		OpenPlanetarySystem("Eudora");
		Run("click PlanetarySystem/CapturePlanet", "run 1.5");
		// The music is silent while the mini-game waits for Start, and the capture theme begins
		// only after Start.
		Assert.False(Music.isPlaying);
		Run("click " + Capture + "/Start", "run 0.1");
		Assert.Equal("capture_planet_theme", Music.clip.name);
		Assert.True(Music.isPlaying);

		// Ten taps within the time capture Eudora, and the capture is read back from the shared
		// planet data.
		for (int i = 0; i < 10; i++)
		{
			Run("click " + Capture + "/Planet");
		}
		Assert.Contains("Info \"Planet Captured\"", Run("show " + Capture));
		Assert.True(Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet().isCaptured);
		// The music stops shortly after the capture, and closing the panel brings back the
		// planetary system theme.
		Run("run 1.5");
		Assert.False(Music.isPlaying);

		Run("click " + Capture + "/Close", "run 2");
		Assert.Equal("planetary_system_theme", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void TheCaptureDifficultySetsTheTapsAndTheTimeCanRunOut()
	{
		OpenPlanetarySystem("Nereus");
		Run("click PlanetarySystem/CapturePlanet");
		// Nereus asks for 20 taps; once 11 seconds have passed, a tap only shows the time-out and
		// leaves the planet uncaptured.
		Assert.Contains("Tap the planet 20 times", Run("show " + Capture));
		Run("click " + Capture + "/Start", "run 11", "click " + Capture + "/Planet");
		Assert.Contains("Info \"Time out!\"", Run("show " + Capture));
		Assert.False(Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet().isCaptured);
	}

	// Only "1" turns the test stage's MWFU flag on
	[Fact]
	public void SetMWFUTurnsTheFlagOnOnlyForOne()
	{
		Boot();
		PDVA_PlanetStageProperties props = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101").stageProperties[0];
		Run(Helper("SetMWFU", "1"));
		// props is read after each call, so the command changes this stage property object in
		// place.
		Assert.True(props.MWFU);
		Run(Helper("SetMWFU", "2"));
		Assert.False(props.MWFU);
	}

	// A virtual item is given; one sold for real money is not
	[Theory]
	[InlineData("meteor_strike", 1)]
	[InlineData("go_premium", 0)]
	public void GiveVirtualItemGivesOnlyVirtualItems(string itemID, int balance)
	{
		Boot();
		Run(Helper("GiveVirtualItem", itemID));
		Assert.Equal(balance, StoreInventory.GetItemBalance(itemID));
	}
}
