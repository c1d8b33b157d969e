public class PVPRewardIconManager
{
	public static PVPRewardIconManager instance;
}
