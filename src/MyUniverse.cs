/// <summary>
/// The planets of the game. PlanetTagValues holds their tag values in the order of Planets, so a
/// planet's enum value indexes its tag; a stage's planetID is one of these tags.
/// </summary>
public class MyUniverse
{
	public enum Planets
	{
		Eudora,
		Nereus,
		Thalassa
	}

	public static string[] PlanetTagValues = { "Eudora-A1", "Nereus-A2", "Thalassa-T1" };
}
