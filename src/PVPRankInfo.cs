public class PVPRankInfo
{
}
