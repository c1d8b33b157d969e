public class GuildRaidManager
{
	public static GuildRaidManager instance;
}
