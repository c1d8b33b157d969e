using System.Collections.Generic;

/// <summary>Reply to REQ_ACHIEVE_EVENT_REWARD: the lord after the mission's reward, and the mission now rewarded.</summary>
public class Result_REQ_ACHIEVE_EVENT_REWARD : ResultPacket
{
	public LordInfo lord_info;
	public List<AchievementEventInfo> activate_event_achieve;
}
