/// <summary>
/// Rank of a guild member.
/// </summary>
public enum GuildMemberType
{
	General,
	Master,
}
