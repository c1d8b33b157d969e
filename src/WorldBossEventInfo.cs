public class WorldBossEventInfo
{
}
