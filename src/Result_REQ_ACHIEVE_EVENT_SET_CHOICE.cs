/// <summary>Reply to REQ_ACHIEVE_EVENT_SET_CHOICE: the event's reward state with the choice kept.</summary>
public class Result_REQ_ACHIEVE_EVENT_SET_CHOICE : ResultPacket
{
	public AchievementEventRewardInfo reward_info;
}
