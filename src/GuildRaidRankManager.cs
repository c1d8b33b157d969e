public class GuildRaidRankManager
{
	public static GuildRaidRankManager instance;
}
