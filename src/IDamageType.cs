/// <summary>
/// Objects that react to the type of damage they take (fire, EMP, sonic...).
/// </summary>
public interface IDamageType
{
	void TakeDamage(DamageSystem.DamageType type, float duration, int totalDamage);
}
