/// <summary>
/// A visual of a unit that is set up when its upgrade level is chosen.
/// </summary>
public interface IInitialize
{
	void Initialize();
}
