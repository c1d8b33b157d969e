public class WorldBossShipInfo
{
}
