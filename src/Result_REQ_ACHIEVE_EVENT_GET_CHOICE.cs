/// <summary>Reply to REQ_ACHIEVE_EVENT_GET_CHOICE: the event's reward state.</summary>
public class Result_REQ_ACHIEVE_EVENT_GET_CHOICE : ResultPacket
{
	public AchievementEventRewardInfo reward_info;
}
