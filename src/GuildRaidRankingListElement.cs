using UnityEngine;

/// <summary>
/// One member (or guild) of the guild raid ranking: name and score.
/// </summary>
public class GuildRaidRankingListElement : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNickName;
	[SerializeField]
	private UILabel uiScore;

	public void SetData(GuildRaidGuildMemberRankInfo member)
	{
		uiNickName.text = member.friend_nick;
		uiScore.text = member.rank_score.ToString();
	}

	public void SetData(GuildRaidGuildRankInfo guild)
	{
		uiNickName.text = guild.guild_name;
		uiScore.text = guild.rank_score.ToString();
	}
}
