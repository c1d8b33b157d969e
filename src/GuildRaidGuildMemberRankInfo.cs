/// <summary>
/// A guild member's place in this week's guild raid: who, the score reached, and the creature
/// that stands for the member on the score bar.
/// </summary>
public class GuildRaidGuildMemberRankInfo
{
	public long friend_idx;
	public string friend_nick;
	public int rank_score;

	private readonly InventoryCreatureData _firstCreatureData;
	public InventoryCreatureData firstCreatureData
	{
		get { return _firstCreatureData; }
	}

	public GuildRaidGuildMemberRankInfo(GuildRaidMemberRankingList rankingList)
	{
		friend_idx = rankingList.friend_idx;
		friend_nick = rankingList.friend_nick;
		rank_score = rankingList.rank_score;
		if (rankingList.hired_soldier != null)
		{
			_firstCreatureData = new InventoryCreatureData(rankingList.hired_soldier, LordType.Friend);
		}
	}
}
