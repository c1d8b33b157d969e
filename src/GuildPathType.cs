/// <summary>
/// Guild path kinds, with AttendGuild as the only value.
/// </summary>
public enum GuildPathType
{
	AttendGuild
}
