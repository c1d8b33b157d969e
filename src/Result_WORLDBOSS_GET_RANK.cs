/// <summary>
/// Carries rank_list, my_rank_info and total_count, which default to null, null and 0.
/// </summary>
public class Result_WORLDBOSS_GET_RANK : ResultPacket
{
	public WorldBossPacketStructure.RankInfo[] rank_list = null;
	public WorldBossPacketStructure.RankInfo my_rank_info = null;
	public int total_count = 0;
}
