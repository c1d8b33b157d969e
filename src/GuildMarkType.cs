/// <summary>
/// Guild events shown with the guild mark in the negative directing pop-up.
/// </summary>
public enum GuildMarkType
{
	JoinGuild,
	OutGuild,
	Eliminate,
	Takeover,
	GuildDisband,
}
