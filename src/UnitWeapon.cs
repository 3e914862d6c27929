using System.Collections.Generic;

/// <summary>
/// A unit's base stats as read from XMLFiles/UnitDetails.xml (before any upgrade). The subclass
/// matching type carries the stats of that kind of unit.
/// </summary>
public class UnitWeapon
{
	public string Name;
	public string Description;
	public UnitDetails.UnitType type;

	public int Health;
	public int Damage;
	// Sight length in world units (0 for units that do not aim)
	public int Range;

	#region placing
	public int ResourceRequired;		// crystals
	public int PowerRequired;
	public float RechargeTime;			// seconds before the slot can place another
	public int UnlockedAtXPLevel;
	public bool isPremium;				// needs the premium pack
	#endregion

	public List<WeaponParameter> Parameters = new List<WeaponParameter>();
}
