/// <summary>
/// Ten int-backed inventory kinds numbered 0 to 9; Count, at 10, equals the number of kinds
/// declared before it.
/// </summary>
public enum SmallInventoryType
{
	Mercenary,
	ExpeditionCreature,
	FriendExpeditionMercenary,
	DungeonMercenary,
	GuildRaidMercenary,
	SetMyGuildRaidMercenary,
	ExchangeEquipmentTarget,
	SpecialRebirth,
	ExchangeRuneTarget,
	GuildRaidPractiveMercenary,
	Count
}
