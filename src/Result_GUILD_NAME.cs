using System.Collections.Generic;

public class Result_GUILD_NAME : ResultPacket
{
	public string guild_name = null;
	/// <summary>
	/// Has no initializer, but it still defaults to null. guild_name also starts null.
	/// </summary>
	public LordInfo lord_info;
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}
