/// <summary>
/// A unit that blows up ChargeTime seconds after an enemy comes near, hitting every enemy within
/// RadiusRange (world units).
/// </summary>
public class ExplosiveWeapon : UnitWeapon
{
	public float ChargeTime;
	public float RadiusRange;
}
