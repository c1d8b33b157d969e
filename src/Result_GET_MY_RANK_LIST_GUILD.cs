/*
 * Result holding a list of guild raid member ranking entries.
 */
using System.Collections.Generic;

public class Result_GET_MY_RANK_LIST_GUILD : ResultPacket
{
	public List<GuildRaidMemberRankingList> rank_list;
}
