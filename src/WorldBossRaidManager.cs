public class WorldBossRaidManager
{
	public static WorldBossRaidManager instance;
}
