public class WorldBossRaidInfo
{
}
