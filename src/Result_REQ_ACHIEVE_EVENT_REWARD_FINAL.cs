/// <summary>Reply to REQ_ACHIEVE_EVENT_REWARD_FINAL: the lord after the final reward, and the event's reward state.</summary>
public class Result_REQ_ACHIEVE_EVENT_REWARD_FINAL : ResultPacket
{
	public LordInfo lord_info;
	public AchievementEventRewardInfo reward_info;
}
