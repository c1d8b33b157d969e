/// <summary>
/// State of a guild. None stands for no guild info; JOINED is a guild the player belongs to and
/// can enter (the guild raid lobby asks for it); Colosed is a closed guild.
/// </summary>
public enum GuildStateType
{
	None,
	Colosed,
	JOINED,
}
