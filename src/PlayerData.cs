/// <summary>
/// The player's data holder kept by GameManager; no member is used yet.
/// </summary>
public class PlayerData
{
}
