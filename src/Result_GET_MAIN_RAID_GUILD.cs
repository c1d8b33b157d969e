using System.Collections.Generic;

public class Result_GET_MAIN_RAID_GUILD : ResultPacket
{
	/// <summary>
	/// Valid values run from 1 to 3, so the default 0 is outside that range.
	/// </summary>
	public int				week_count = 0;			// 1~3까지
	public string			pre_week_top = null;		// 지난 주 1등 길드 이름
	public GuildMyRank		my_guild_rank = null;	// 내 길드 순위
	public List<GuildDailyRank>	daily_first = null;		// 요일별 1등 길드
	public int 				my_score = 0;			// 내 길드의 주간 점수
	public GuildRaidRewardInfoAll		reward_info = null;		// 요일별 보상 정보
}
