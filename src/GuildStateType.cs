/// <summary>
/// State of a guild.
/// </summary>
public enum GuildStateType
{
	None,
	Colosed,
}
