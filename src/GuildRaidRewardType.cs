/// <summary>
/// Kinds of guild raid reward rows (the table's reward type column).
/// </summary>
public enum GuildRaidRewardType
{
	RaidrewardType_Score,
}
