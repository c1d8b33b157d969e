public class PVPRewardInfo
{
}
