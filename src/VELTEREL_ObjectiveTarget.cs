/// <summary>
/// The limit of an objective and how far the current stage has gone toward it.
/// </summary>
public class VELTEREL_ObjectiveTarget
{
	public int maxVal;
	public int current;
}
