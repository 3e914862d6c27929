/// <summary>
/// A stage objective: a limit on how much a game statistic may grow while the stage is played.
/// displayString is a format text; {0} is the target's maxVal.
/// </summary>
public class VELTEREL_Objective
{
	public string statID;
	public string displayString;
}
