/// <summary>
/// Guild events that the lobby plays a directing for.
/// </summary>
public enum GuildDirectingEvent
{
	OutGuildMember,
	GuildDisband,
}
