/// <summary>
/// Marks a weapon script.
/// </summary>
public interface IWeapon
{
}
