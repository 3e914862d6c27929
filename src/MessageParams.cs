/// <summary>
/// Parameters carried with game messages; GameManager keeps one, no member is used yet.
/// </summary>
public class MessageParams
{
}
