using System.Collections.Generic;

/// <summary>
/// Reply to REQ_ONLINE_EVENT_REWARD: the taken reward time, and the lord's goods and the items as
/// the reward left them.
/// </summary>
public class Result_REQ_ONLINE_EVENT_REWARD : ResultPacket
{
	public OnlineRewardInfo online_reward;
	public LordInfo lord_info;
	public List<ItemInfo> item_list = null;
}
