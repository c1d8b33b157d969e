/// <summary>
/// Messages of the guild welcome pop-up.
/// </summary>
public enum GuildWelcomeMessage
{
	BuiltGuild,
	JoindGuildMember,
	Attendance,
	EliminateMember,
}
