/// <summary>
/// Tabs of the guild raid reward window.
/// </summary>
public enum GuildRaidRewardTabType
{
}
