using System.Collections.Generic;

public class Result_RUNE_ENCHANT: ResultPacket
{
	public LordInfo						lord_info = null;
	public EventCoin					event_coin = null; // 이벤트 코인 정보
	/// <summary>
	/// Defaults to false. update_rune and the lists start null whether or not the enchant
	/// succeeded.
	/// </summary>
	public bool 						is_success = false;
	public RuneInfo						update_rune = null;
	public List<DailyAchieve> 			daily_achieve_arr = null;		// 일일 업적 리스트(변경된 업적만)
	public bool							is_daily_reset = false; 		// 일일업적 카운트 초기화인지 여부
	/// <summary>
	/// Only changed achievements are listed, so merge them into local state instead of replacing
	/// it.
	/// </summary>
	public List<PermanentAchieve> 		permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}
