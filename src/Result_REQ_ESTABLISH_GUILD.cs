using System.Collections.Generic;

/// <summary>
/// Establishing a guild returns only achievement updates, and no guild data at all.
/// </summary>
public class Result_REQ_ESTABLISH_GUILD : ResultPacket
{
	public System.Collections.Generic.List<PermanentAchieve> permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}
