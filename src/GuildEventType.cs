/// <summary>
/// Guild join and deny events sent through EventGenerator.
/// </summary>
public enum GuildEventType
{
	RequestJoin,
	VisitGuild,
}
