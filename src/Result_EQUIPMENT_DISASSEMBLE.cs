using System.Collections.Generic;

/// <summary>
/// Disassembly reply. items is keyed by string, and every list and object starts null.
/// </summary>
public class Result_EQUIPMENT_DISASSEMBLE: ResultPacket
{
	public LordInfo						lord_info = null;				// 골드 업데이트용
	public List<DisassembleReward> 		disassembles = null; 			// 보상 리스트
	public Dictionary<string, ItemInfo>	items = null; 					// 반환된 아이템
	public Alchemy						alchemy = null;					// 연금술 포인트
	public List<EquipBook>				equip_books = null;				// 해금된 장비 book
	/// <summary>
	/// Only changed achievements are listed, so merge them into local state instead of replacing
	/// it.
	/// </summary>
	public System.Collections.Generic.List<PermanentAchieve> 		permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}
