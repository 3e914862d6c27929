/// <summary>
/// What the player is playing now: the system, planet, stage and difficulty chosen, kept across
/// level loads.
/// </summary>
public static class CurrentGame
{
	public static string currentSystemID = "Alpha-R24";
	public static MyUniverse.Planets currentPlanet = MyUniverse.Planets.Eudora;
	public static PDVA_PlanetStage currentStage;
	public static PDVA_PlanetStageProperties currentStageProps;
	public static DifficultyLevel.name currentDifficultyChosen = DifficultyLevel.name.Normal;

	// Index of the planetary system the system select screen points the player to.
	public static int psystemSelectPrompt;
}
