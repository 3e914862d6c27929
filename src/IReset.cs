/// <summary>
/// Pooled objects put themselves back to their defaults when they return to the pool.
/// </summary>
public interface IReset
{
	void ResetToDefaults();
}
