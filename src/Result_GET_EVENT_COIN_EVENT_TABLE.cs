using System.Collections.Generic;

/// <summary>
/// Event coin tables. All three lists start null rather than empty, so check each before iterating.
/// </summary>
public class Result_GET_EVENT_COIN_EVENT_TABLE: ResultPacket
{
	public bool 								is_update = false;							// 서버에 데이터가 업데이트 되었는지 여부
	public int 									event_coin_time_idx = 0;					// 클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public List<SystemEventCoinEventTable>		system_event_coin_event = null;				// 이벤트 코인 정보 테이블
	public List<SystemEventCoinRewardTable>		system_event_coin_reward = null;				// 이벤트 코인 보상 테이블
	public List<SystemEventCoinEquipSuccessProb>	system_event_coin_equip_success_prob = null;	// 장비 강화 확률 테이블
}
