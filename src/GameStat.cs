/// <summary>
/// One game statistic: how much of something has happened over all play.
/// </summary>
public class GameStat
{
	public int Count;
}
