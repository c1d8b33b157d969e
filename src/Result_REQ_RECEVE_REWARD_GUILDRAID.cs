public class Result_REQ_RECEVE_REWARD_GUILDRAID : ResultPacket
{
	public int					day_count = 0;
	/// <summary>
	/// Any of the three rewards can be null independently, so check each one separately.
	/// </summary>
	public GuildRaidRewardInfo	reward_lord = null;			// 지급한 영웅 보상, 안줬으면 null
	public GuildRaidRewardInfo	reward_daily = null;		// 지급한 요일별 보상, 안줬으면 null (요일)
	public GuildRaidRewardInfo	reward_guild = null;		// 지급한 주 길드 보상, 안줬으면 null (1~3)
}
