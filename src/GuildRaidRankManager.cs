using System.Collections.Generic;

/// <summary>
/// The guild raid ranking of the lord's own guild: its members in rank order, as the member
/// ranking reply gives them.
/// </summary>
public class GuildRaidRankManager
{
	private static readonly GuildRaidRankManager _instance = new GuildRaidRankManager();
	public static GuildRaidRankManager instance
	{
		get { return _instance; }
	}

	private readonly List<GuildRaidGuildMemberRankInfo> _guildMemberRanks = new List<GuildRaidGuildMemberRankInfo>();

	/// <summary>How many guild members took part in the raid (the ranked ones).</summary>
	public int myGuildAttendence
	{
		get { return _guildMemberRanks.Count; }
	}

	private GuildRaidRankManager()
	{
	}

	/// <summary>Replaces the member ranking with the reply's rows, in their order.</summary>
	public void SetGuildMemberRanking(List<GuildRaidMemberRankingList> rankList)
	{
		_guildMemberRanks.Clear();
		if (rankList == null)
			return;

		foreach (GuildRaidMemberRankingList rank in rankList)
		{
			_guildMemberRanks.Add(new GuildRaidGuildMemberRankInfo(rank));
		}
	}

	/// <summary>The member at this rank (from 0), or null.</summary>
	public GuildRaidGuildMemberRankInfo GetGuildMemberRankInfo(int index)
	{
		if (index < 0 || index >= _guildMemberRanks.Count)
			return null;

		return _guildMemberRanks[index];
	}
}
