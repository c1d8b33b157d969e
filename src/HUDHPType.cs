/// <summary>
/// Hp bar kinds of a character HUD.
/// </summary>
public enum HUDHPType
{
	Partner,
	MapObject,
}
