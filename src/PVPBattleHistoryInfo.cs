public class PVPBattleHistoryInfo
{
}
