/// <summary>
/// The difficulties a stage can be played at. Extreme is the one the UI and the stats call Insane.
/// </summary>
public class DifficultyLevel
{
	public enum name
	{
		Normal,
		Hard,
		Extreme
	}
}
