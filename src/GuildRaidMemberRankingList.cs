/// <summary>
/// One guild member's row of the guild raid member ranking: who, the score reached and the
/// creature shown for the member.
/// </summary>
public class GuildRaidMemberRankingList
{
	public long friend_idx;
	public string friend_nick;
	public int rank_score;
	public CreatureInfo hired_soldier;
}
