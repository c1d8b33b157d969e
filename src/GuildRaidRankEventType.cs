/// <summary>
/// Guild raid ranking events sent through EventGenerator.
/// </summary>
public enum GuildRaidRankEventType
{
	MemberRanking,
	GuildRanking,
}
