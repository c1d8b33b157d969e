/// <summary>
/// Byte-backed cost currencies, Gold 0 to FriendPoint 5, with None 6.
/// </summary>
public enum CostType : byte
{
	Gold,
	ManaStone,
	Cash,
	Stamina,
	PVPStamina,
	FriendPoint,
	None
}
