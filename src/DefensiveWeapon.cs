/// <summary>
/// A unit that acts for a while after it is placed and then goes away.
/// </summary>
public class DefensiveWeapon : UnitWeapon
{
	public float LifeTime;
}
