/// <summary>
/// Result with guild raid member ranking entries for a dungeon key check.
/// </summary>
public class Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY : ResultPacket
{
	public System.Collections.Generic.List<GuildRaidMemberRankingList> rank_list;
}
