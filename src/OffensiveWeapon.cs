/// <summary>
/// A unit that fires on its own cycle: charges (0 for none), fires, then cools down.
/// </summary>
public class OffensiveWeapon : UnitWeapon
{
	public float ChargeTime;
	public float CoolDownTime;
}
