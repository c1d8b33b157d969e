/*
 * Result with a request type plus current and last rank lists.
 */
using System.Collections.Generic;

public class Result_GET_RANK_LIST_GUILD : ResultPacket
{
	public int req_type = 0; // 0:일반 1:지난 주
	public List<GuildRaidGuildRankInfo> rank_list;
	public List<GuildRaidGuildRankInfo> last_rank_list;
}
