/// <summary>
/// Two directions: PlayerToMercenary at 0 and MercenaryToPlayer at 1.
/// </summary>
public enum TagDirType
{
	PlayerToMercenary,
	MercenaryToPlayer
}
