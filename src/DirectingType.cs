/// <summary>
/// Byte-backed directing kinds: RedRuby 0, FriendShipPoint 1, BlackCoocoo 2.
/// </summary>
public enum DirectingType : byte
{
	RedRuby,
	FriendShipPoint,
	BlackCoocoo
}
