/// <summary>
/// A guild of the guild raid's guild ranking: its name and score.
/// </summary>
public class GuildRaidGuildRankInfo
{
	public string guild_name;
	public int rank_score;
}
