/// <summary>
/// What an item does when used (the item table's function column).
/// </summary>
public enum ItemFunctionType
{
	GuildRaidKey,
	PVPStaminaPotion,
	RevivalStone,
}
