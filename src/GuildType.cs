public enum GuildType
{
	JOINED
}
