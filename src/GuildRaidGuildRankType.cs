/// <summary>
/// Which guild ranking of the guild raid to ask for (sent as its number).
/// </summary>
public enum GuildRaidGuildRankType
{
	ThisWeek = 0,
}
