using System.Collections.Generic;

/// <summary>Reply to REQ_ACHIEVE_EVENT_LIST: the player's attendance missions and reward states.</summary>
public class Result_REQ_ACHIEVE_EVENT_LIST : ResultPacket
{
	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}
