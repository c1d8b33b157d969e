public class GuildSystemManager
{
	public static GuildSystemManager instance;
}
