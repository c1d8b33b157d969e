using System.Collections.Generic;

/// <summary>
/// Base for the sweep, guild raid, defence, arena, nightmare and world boss results. A field added
/// here reaches all of them.
/// </summary>
public class Result_GAME_RESULT: Result_GET_EQUIP_BOOK
{	
	public LordInfo						lord_info = null;			// 경험치를 푸시하기 위해서...
	public FirstClearReward_forResult	first_clear_reward = null;	// 처음 클리어 IP에 해당하는 보상(없으면 null)
	public List<GetCreatureExp>			crs_exp_result = null;		// 크리쳐 유닛 경험치 획득 결과
	public List<MonsterInfo>			mon_reward_result = null;	// 처치한 몬스터 수 보상
	public List<EquipmentInfo>			equip_reward_result = null; // 장비 보상 결과
	public List<ItemInfo>				item_reward_result = null; 	// 아이템 보상 결과
	public List<GeneInfo>				gene_reward_result = null; 	// 유전자 보상 결과
	public List<CreatureInfo>			gene_reward_creature = null;// 유전자 보상으로 획득한 크리쳐 정보 갱신용
	public EventCoin					event_coin_result = null; 	// 이벤트 코인 정보
	/// <summary>
	/// Defaults to 0 when no stamina comes back.
	/// </summary>
	public int							return_stamina = 0; 		// 반환된 스태미너
	public List<DailyAchieve>			daily_achieve_arr = null;		// 일일 업적 리스트(변경된 업적만)
	public bool							is_daily_reset = false; 		// 일일업적 카운트 초기화인지 여부
	/// <summary>
	/// Only changed achievements are listed, so merge them into local state instead of replacing
	/// it.
	/// </summary>
	public List<PermanentAchieve>		permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
	public List<DailyCountInfo>			daily_count = null; 			// 일일 클리어 수 (스테이지 중에 30일에서 29일 넘어가는 경우 위해서)
	public int							dungeon_yymm = 0;				// 던전일 경우 어느 시즌의 던전인지
	public int							server_yymm = 0;				// 서버 시즌
	public RewardObject					coocoobox_reward = null;		// 쿠쿠 상자 보상
	public List<RewardObject>			coocoobox_reward_list = null;	// 쿠쿠 상자 보상 리스트(마지막 상자에서 리셋인 경우)
	public List<RuneInfo>				rune_reward_result = null; 	// 룬 보상 결과
	public GameReward					game_reward = null;				// 막대한 이득 Hot time의 경우 증폭된 보상
	/// <summary>
	/// Unlike every other field, this one is created up front, so it is not null by default.
	/// </summary>
	public ClearStageInfo 				clear_stage = new ClearStageInfo();			// 스테이지 node_id 값
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_event_achieve = null;	// 완료상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventInfo> 	activate_process_achieve = null;// 진행상태가 된 이벤트 업적
	public System.Collections.Generic.List<AchievementEventRewardInfo>	reward_info = null; 			// 이벤트 업적 보상 정보
}
