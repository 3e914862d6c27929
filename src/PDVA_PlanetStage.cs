using System.Collections.Generic;

/// <summary>
/// A stage played on a planet, with one set of properties per difficulty and the objectives the
/// player must keep while playing it.
/// </summary>
public class PDVA_PlanetStage
{
	public string ID;
	public string planetID;
	public string stageName;
	public bool isTutorial;
	public List<PDVA_PlanetStageProperties> stageProperties = new List<PDVA_PlanetStageProperties>();
	public Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget> objectives = new Dictionary<VELTEREL_Objective, VELTEREL_ObjectiveTarget>();
}
