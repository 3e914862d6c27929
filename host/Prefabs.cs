/// <summary>
/// The pool's prefabs, registered once at the splash screen.
/// </summary>
public static partial class Prefabs
{
	public static void RegisterAll()
	{
		RegisterUI();
		RegisterUnits();
	}
}
