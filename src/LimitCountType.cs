/// <summary>
/// Daily limit counters the server keeps per lord.
/// </summary>
public enum LimitCountType
{
	DailyReward,
	DungeonClear,
	DungeonMercenary,
	RegionClear,
	RemoveFriendCount,
	ShopPurchaseCount,
	GuildRaidMercenary,
	GuildRaidExtraJoin,
}
