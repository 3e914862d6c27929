using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Levels load behind the loading fade, the test level with its background, fast tracking,
/// pause and unpause, restart, and quit.
/// </summary>
public class NavigationTests : HostTest
{
	static bool Shown(string path)
	{
		GameObject go = Find(path);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void LevelsLoadBehindTheLoadingFade()
	{
		Boot();
		Run("click MainMenu/Play", "run 0.1");
		Assert.InRange(Find("LevelLoader/Loading").GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
		Assert.Equal("Scene_Main_Menu", Application.loadedLevelName);
		Run("run 0.2");
		Assert.Equal("Scene_Planetary_System_Select", Application.loadedLevelName);
		Assert.True(Shown("LevelLoader/Loading"));
		Run("run 1");
		Assert.False(Shown("LevelLoader/Loading"));

		Run("click SystemSelect/AlphaR24", "run 1");
		Assert.Equal("Scene_Planetary_System", Application.loadedLevelName);
		Run("click PlanetarySystem/Back", "run 1", "click SystemSelect/Back", "run 1");
		Assert.Equal("Scene_Main_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheTestLevelLoadsItsStageWithTheBackgroundFromResources()
	{
		Boot();
		Run("click MainMenu/TestLevel", "run 3");
		Assert.Equal("Scene_Main_Level", Application.loadedLevelName);
		Assert.Equal("EudoraS1", CurrentGame.currentStage.ID);
		RawImage background = Find("WorldCanvas/Stage_Eudora").GetComponent<RawImage>();
		Assert.Equal(2, background.texture.width);
		Assert.Equal(Color.white, background.color);

		// Leaving the level lets the texture go
		Run("click GeneralPool/UIGenericInfo/Close", "call GameCanvas GeneralHelperMethods.LoadMainMenu", "run 0.3");
		Assert.Null(background.texture);
		Assert.Equal(Color.black, background.color);
	}

	/// <summary>
	/// The pause button pauses at once with its menu; the tutorial panel pauses a frame later
	/// without it.
	/// </summary>
	[Theory]
	[InlineData("click GameCanvas/Pause", "click GeneralPool/PauseMenu/Resume", 0f, true)]
	[InlineData("call GameCanvas GeneralHelperMethods.ShowMainLevelTutorial", "click GeneralPool/MainGameTutorialInfo/Close", 1f, false)]
	public void PausingStopsTimeAndUnpausingRestartsIt(string pause, string resume, float scaleAtOnce, bool withMenu)
	{
		OpenTestLevel();
		Run(pause);
		Assert.Equal(scaleAtOnce, Time.timeScale);
		Run("run 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(withMenu, Shown("GeneralPool/PauseMenu"));
		if (withMenu)
		{
			Assert.Contains("Stage \"Stage 1 - Normal\"", Run("show GeneralPool/PauseMenu"));
		}

		Run(resume, "run 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("GeneralPool/PauseMenu"));
	}

	/// <summary>
	/// The pause menu's buttons leave the paused level, which loads as time runs again.
	/// </summary>
	[Theory]
	[InlineData("Restart", "Scene_Main_Level")]
	[InlineData("MainMenu", "Scene_Main_Menu")]
	public void LeavingFromThePauseMenuLoadsALevel(string button, string level)
	{
		OpenTestLevel();
		GameObject stage = Find("GameCanvas");
		Run("click GameCanvas/Pause", "click GeneralPool/PauseMenu/" + button, "run 1");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.True(stage == null);
		Assert.False(Shown("GeneralPool/PauseMenu"));
	}

	/// <summary>
	/// Continue (LoadNextAvailable) after the stage completed: this session offers the next stage, or
	/// the system when it was the system's last; with none this session it goes to the system of the
	/// last stage saved (PromptToContinueInLastSystemPlayed), or to system select when there is none.
	/// </summary>
	[Theory]
	[InlineData(null, false, "Scene_Planetary_System_Select", null)]
	[InlineData("EudoraS1", true, "Scene_Planetary_System", "Alpha-R24")]
	[InlineData("EudoraS1", false, "Scene_Main_Menu", "Alpha-R24")]
	[InlineData("test101", false, "Scene_Planetary_System", "Dev-T1")]
	public void ContinueFastTracksFromTheLastStageCompleted(string stageID, bool earlierSession, string level, string system)
	{
		Boot();
		if (stageID != null)
		{
			CurrentGame.currentStage = Singleton<PlanetSystemDetails>.Instance.GetPlanetStage(stageID);
			Singleton<GameDataManager>.Instance.SetCurrentLevelComplete();
		}
		if (earlierSession)
		{
			Restart();
		}
		CurrentGame.currentSystemID = null;

		Run("click MainMenu/Continue", "run 1");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(system, CurrentGame.currentSystemID);
		Assert.Equal(level == "Scene_Main_Menu", Shown("GeneralPool/PlanetPlayMenu"));
		if (level == "Scene_Main_Menu")
		{
			Assert.Contains("Stage \"Stage 2\"", Run("show GeneralPool/PlanetPlayMenu"));
		}
	}

	[Fact]
	public void QuitWaitsForEveryQuitListener()
	{
		Boot();
		GameObject listener = new GameObject("Listener");
		Singleton<GameManager>.Instance.RegisterQuitListener(listener);
		string shown = Run("click MainMenu/Quit", "run 0.5");
		Assert.Contains("Google Play: disconnected", shown);
		Assert.False(Engine.QuitRequested);

		Singleton<GameManager>.Instance.UnregisterQuitListener(listener);
		Assert.Contains("Application.Quit", Run("run 0.1"));
		Assert.True(Engine.QuitRequested);
	}
}
