using System.Collections.Generic;

/// <summary>
/// Arena tables. The four system lists start null rather than empty, and week_no defaults to 0.
/// </summary>
public class Result_GET_ARENA_LIST : ResultPacket
{
	public int week_no = 0;													// 이번 주 정보
	public bool is_update = false;												//서버에 데이터가 업데이트 되었는지 여부
	public int system_arena_update_idx = 0;										//클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public bool was_received_week_reward = false;								//주 보상 받았는지 여부

	/// <summary>
	/// Starts null, as do all the table lists below it.
	/// </summary>
	public ArenaInfo arena_info = null;											//아레나 정보
	public List<ArenaTeamListTable> system_arena_team_list = null;				//아레나 팀 리스트 테이블
	public List<ArenaRuleScheduleTable> system_arena_rule_schedule = null;		//아레나 룰 스케쥴 테이블
	public List<ArenaRuleMainTable> system_arena_rule_main = null;				//아레나 룰 리스트 테이블
	public List<ArenaRuleDataTable> system_arena_rule_data = null;				//아레나 나이트메어 + 스킬 효과 테이블
}
