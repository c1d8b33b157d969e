using System.Collections.Generic;

/// <summary>
/// Reply to REQ_ONLINE_EVENT_DATA: seconds the lord has been online today and the online reward
/// times (minutes, as in the online reward table) with whether each one was taken.
/// </summary>
public class Result_REQ_ONLINE_EVENT_DATA : ResultPacket
{
	public int online_seconds;
	public List<OnlineRewardInfo> reward_list = null;
}
