/// <summary>
/// Called on an object just before it dies.
/// </summary>
public interface IPreDeath
{
	void PreDeath();
}
