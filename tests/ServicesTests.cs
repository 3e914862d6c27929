using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 17: info panels, credits, notifications, the outside services through their stand-ins, the
/// capture-planet mini-game and the developer commands (GeneralHelperMethods).
/// </summary>
public class ServicesTests : HostTest
{
	const string Info = "GeneralPool/UIGenericInfo";
	const string Capture = "GeneralPool/UICapturePlanet";

	static string Helper(string method, string argument = "")
	{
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
		get { return Singleton<AudioManager>.Instance.MusicSource; }
	}

	[Fact]
	public void TheMainMenusInfoAndServicesAnswer()
	{
		Boot();
		Assert.Contains("Heading \"Credits\"", Run("click MainMenu/Credits", "show " + Info));
		Run("click " + Info + "/Close");

		string said = Run(Helper("LoginToGPlay"), Helper("LoadCloudSaveUI"), Helper("OpenLeaderBoardsUI"),
			Helper("PostTweet", "Saved Eudora"), Helper("ShowToastMessage", "Hi"), Helper("OpenFBPage"));
		Assert.Contains("Notification: Not signed in to Google Play", said);
		Assert.Contains("Notification: Sign in to Google Play to use cloud save", said);
		Assert.Contains("leaderboards UI not shown", said);
		Assert.Contains("not posted: Saved Eudora", said);
		Assert.Contains("Toast: Hi", said);
		Assert.Contains("OpenURL: https://", said);

		Assert.Contains("Message \"Hello\"", Run(Helper("ShowNotification", "Hello"), "show GeneralPool"));
		Assert.DoesNotContain("Hello", Run("run 3", "show GeneralPool"));
		Assert.Contains("TempTestAccess", Run(Helper("OpenTestAccess"), "show GeneralPool"));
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
		Assert.False(Music.isPlaying);
		Run("click " + Capture + "/Start", "run 0.1");
		Assert.Equal("capture_planet_theme", Music.clip.name);
		Assert.True(Music.isPlaying);

		for (int i = 0; i < 10; i++)
		{
			Run("click " + Capture + "/Planet");
		}
		Assert.Contains("Info \"Planet Captured\"", Run("show " + Capture));
		Assert.True(Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet().isCaptured);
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
		Assert.Contains("Tap the planet 20 times", Run("show " + Capture));
		Run("click " + Capture + "/Start", "run 11", "click " + Capture + "/Planet");
		Assert.Contains("Info \"Time out!\"", Run("show " + Capture));
		Assert.False(Singleton<PlanetSystemDetails>.Instance.GetCurrentSelectedPlanet().isCaptured);
	}

	[Fact]
	public void TheDeveloperCommandsSetTheTestStage()
	{
		Boot();
		Run(Helper("SetCurrentEnemyBatch", "batch2"), Helper("SetMothershipID", "mothership2"), Helper("SetStagePrefab", "Stage_Nereus"),
			Helper("SetMWFU", "1"), Helper("SetECFB", "2"), Helper("SetELFB", "3"));
		PDVA_PlanetStageProperties props = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage("test101").stageProperties[0];
		Assert.Equal("batch2", props.EnemyBatchID);
		Assert.Equal("mothership2", props.motherShipID);
		Assert.Equal("Stage_Nereus", props.stagePrefabName);
		Assert.True(props.MWFU);
		Assert.Equal(2f, props.EnemyCountFactorB);
		Assert.Equal(3f, props.EnemyLevelFactorB);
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
