/// <summary>
/// One stat of a unit as the menus show it: a slider from displayMin to displayMax at displayVal,
/// and a line of info text. Only upgradable stats grow with the unit's upgrade level.
/// </summary>
public class WeaponParameter
{
	public string ID;
	public string Name;
	public string description;
	public bool isVisibleOnUI;
	public bool isUpgradable;
	public float displayMin;
	public float displayMax;
	public float displayVal;
}
