using System.Collections.Generic;

/// <summary>
/// Transcend reply. creature has no initializer, yet it still defaults to null like the other
/// fields.
/// </summary>
public class Result_CREATURE_TRANSCEND: ResultPacket
{
	public LordInfo					lord_info = null;			//경험치를 푸시하기 위해서...
	public CreatrureLevelMaxInfo	creature_level_max = null;		//최대레벨 정보
	public CreatureInfo				creature;
	public List<ItemInfo>			item_list = null;				//승급의 돌 아이템
	/// <summary>
	/// Only changed achievements come back, so merge them into local state rather than replacing
	/// it.
	/// </summary>
	public System.Collections.Generic.List<PermanentAchieve> 		permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보

}
