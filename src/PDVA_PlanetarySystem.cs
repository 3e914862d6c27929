using System.Collections.Generic;

/// <summary>
/// A planetary system: its planets and its stages, in the order they are played.
/// </summary>
public class PDVA_PlanetarySystem
{
	public string ID;
	public List<PDVA_Planet> planets = new List<PDVA_Planet>();
	public List<PDVA_PlanetStage> stages = new List<PDVA_PlanetStage>();
}
