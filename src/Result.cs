/*
 * Response classes for game server requests, each deriving from ResultPacket, which adds an
 * ErrorCodes field and an optional message to PacketCmd. Several results reuse another's fields
 * through inheritance with empty bodies, so a change to the base class changes every derived
 * response. Groups of fields recur across many results, above all the achievement trio and the
 * daily-achievement pair, but each class declares them itself rather than inheriting them.
 */
using System;
using System.Collections.Generic;

public class ResultPacket : PacketCmd
{
	/// <summary>
	/// Keeps ERROR_MISSING_ERROR_CODE unless the response assigns it; PacketLockManager.Unlock
	/// treats anything but SUCCESS as an error.
	/// </summary>
	public ErrorCodes ERROR = ErrorCodes.ERROR_MISSING_ERROR_CODE;
	/// <summary>
	/// Null rather than empty when absent, unlike the chat payload strings.
	/// </summary>
	public string msg = null;
}

/// <summary>
/// Base of the sub-story reward and smelt results, which therefore also carry equip_books.
/// </summary>
public class Result_GET_EQUIP_BOOK : ResultPacket
{
	public List<EquipBook> equip_books;
}

// 로그인
public class Result_LOGIN : ResultPacket
{
	/// <summary>
	/// Result_CREATE_ACCOUNT derives from this class with no members of its own, so account
	/// creation returns these same fields.
	/// </summary>
	public long lord_idx;
	public string nick_name; 
	public string access_code;
	public string server_code;
	public List<DailyAchieve> daily_achieve_arr;
	/// <summary>
	/// is_daily_reset travels with daily_achieve_arr here and in the grade-up, dungeon-start and
	/// rebirth results.
	/// </summary>
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;
	public int remain_count;
	public string monthly_start_date;
	public bool rev_mail;
	public int pay_start;
	public List<CooCooGift> delivery_list;
	public DateTime last_play_date;
	public List<AttendanceShort> attend_short_list;
	/// <summary>
	/// These three counters start at -1 rather than 0 until assigned.
	/// </summary>
	public int zone_offset = -1;
	public int attend_count = -1;
	public int attend_accum_count = -1;
	public short user_permission = -1;

	public int anti;
	public int gametime;

	/// <summary>
	/// activate_event_achieve, activate_process_achieve and reward_info recur in many results in
	/// this file. Each class declares them separately, so a handler must read them from each
	/// concrete type.
	/// </summary>
	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;

	/// <summary>
	/// Typed as DateTime, like last_play_date, rather than as a string such as monthly_start_date.
	/// </summary>
	public DateTime reg_date;
}

// 계정생성
public class Result_CREATE_ACCOUNT : Result_LOGIN
{
	
}

// 유저 닉네임
public class Result_BANGDING : ResultPacket
{
	public string nick_name;
}

// 기본정보 - 자신
public class Result_GET_MY_INFO : ResultPacket
{
	/// <summary>
	/// Carries the lord's base info together with the day-boundary timing and shop and tier
	/// counters in one response.
	/// </summary>
	public LordInfo my_info;
	public string line;
	public long hired_soldier_idx;
	public List<HiredSoldierEquip> hired_soldier_deck;
	public GuildRaidHiredSoldierInfo guild_hired_soldier_info;
	/// <summary>
	/// left_seconds and midnight_left_seconds are plain ints, while local_time is a DateTime.
	/// </summary>
	public int left_seconds;
	public int midnight_left_seconds;
	public List<GeneInfo> gene_list;
	public List<DailyCountInfo> daily_count; // msg : ErrorString
	public TotalTierInfo total_tier_info;
	public List<ShopBuyCount> shop_buy_count_list;
	public int midnight_add_minutes;
	public DateTime local_time;
	public EventCoin event_coin;
	public List<AlchemySetEquipmentsCount> alchemy;
	public List<int> levelup_bonus;
	public StaminaUpdateInfo pvp_stamina_update_info;
	public PenetrationResetInfo penetration_reset_info;
}

// 개별정보 - 마스터리
public class Result_OPEN_MASTERY : ResultPacket
{
	public List<MasteryInfo> mastery_info;
	public LordInfo lord_info;
}

public class Result_GET_MY_MASTERY_INFO : ResultPacket
{
	public List<MasteryInfo> masteries;
}

// 개별정보 - 출진부대
public class Result_GET_ATTACK_TEAM : ResultPacket
{
	/// <summary>
	/// active_slot is a short, matching the short keys of attack_team_name.
	/// </summary>
	public short active_slot;
	public long[] attack_teams;
	public Dictionary<short, string> attack_team_name;
}

/// <summary>
/// Declares no fields, so only ERROR and msg carry information.
/// </summary>
public class Result_SET_ATTACK_TEAM_NAME : ResultPacket
{
}

// 개체들 리스트
public class Result_GET_MY_CREATURE_INFO : ResultPacket
{
	/// <summary>
	/// Creatures arrive together with a separate list of level-cap records.
	/// </summary>
	public List<CreatureInfo> creatures;
	public List<CreatrureLevelMaxInfo> creature_level_max_list;
}
public class Result_GET_MY_MONSTER_INFO : ResultPacket
{
	public List<MonsterInfo> monsters;
}
public class Result_GET_MY_ITEM_INFO : ResultPacket
{
	public List<ItemInfo> items;
}
public class Result_GET_MY_COSTUME_INFO : ResultPacket
{
	public List<CostumeInfo> costumes;
}

public class Result_GET_MY_SOULGEAR_INFO : ResultPacket
{
	public List<SoulGearInfo> soulgears;
}

// 포텐셜 업
public class Result_GRADEUP_CREATURE : ResultPacket
{
	public LordInfo lord_info;
	public PotentialInfo potential_info;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 다중 포텐셜 업
public class Result_GRADEUP_MULTI_CREATURE : ResultPacket
{
	public LordInfo lord_info;
	/// <summary>
	/// Uses PotentialMultiInfo, whereas the single grade-up and the select results use
	/// PotentialInfo.
	/// </summary>
	public PotentialMultiInfo potential_info;
	public List<DailyAchieve> daily_achieve_arr;
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 포텐셜 업 적용
public class Result_GET_GRADEUP_MULTI_CREATURE : ResultPacket
{
	public PotentialMultiInfo potential_info;
}

// 중첩 업
public class Result_UNLOCK_POTENTIAL : ResultPacket
{
	/// <summary>
	/// Result_UPGRADE_POTENTIAL_SLOT declares the same two fields as a separate class rather than
	/// inheriting them.
	/// </summary>
	public int left_manastone;
	public PotentialInfo potential;
}

// 슬롯 확장
public class Result_UPGRADE_POTENTIAL_SLOT : ResultPacket
{
	public int left_manastone;
	public PotentialInfo potential;
}

// 포텐셜 되돌리기
public class Result_ROLLBACK_GRADEUP_CREATURE : ResultPacket
{
	public PotentialInfo potential;
}

// 포텐셜 업 적용
public class Result_SELECT_GRADEUP_CREATURE : ResultPacket
{
	public PotentialInfo potential_info;
}

// 다중 포텐셜 업 적용
public class Result_SELECT_GRADEUP_MULTI_CREATURE : ResultPacket
{
	/// <summary>
	/// Uses PotentialInfo even though it selects a multi grade-up, unlike the PotentialMultiInfo in
	/// Result_GET_GRADEUP_MULTI_CREATURE.
	/// </summary>
	public PotentialInfo potential_info;
}

// 개체에 사용한 재료 결과
public class Result_SUMEXP_CREATURE : ResultPacket
{
	/// <summary>
	/// Gold balances are ints in this and the equipment results.
	/// </summary>
	public int left_gold;
	public int left_cash_gold;
	public int s_result; // SUMEXP_SUCCESS = 0 , SUMEXP_BONUS_SUCCESS=1, SUMEXP_FAIL=2
	public CreatureInfo creature;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 마스터리 초기화
public class Result_RESET_MASTERY : ResultPacket
{
	public LordInfo lord_info;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 스테미너 업데이트
public class Result_UPDATE_STAMINA_TIME : ResultPacket
{
	/// <summary>
	/// Stamina values and the seconds count are all plain ints.
	/// </summary>
	public int left_stamina;
	public int max_stamina;
	public int left_seconds;
}

// 개체 도감
public class Result_GET_CREATURE_BOOK : ResultPacket
{
	/// <summary>
	/// Entries are strings rather than structured records, as are crs_code below.
	/// </summary>
	public List<string> creature_book;
}

public class Result_GetCreaturePermission : ResultPacket
{
	public List<string> crs_code;
}

// 던전 진입
public class Result_START_GAME : ResultPacket
{
	public int dungeon_key; // 실제 게임진행을 위한 던전 개임키. 요청한 것으로 설정됨.
	public List<LordFriend> recommend_list;
	public bool replay;
}

// 던전 진입(2차)
public class Result_START_GAME_2ND : ResultPacket 
{
	public EventTable event_table;

	/// <summary>
	/// The hired_ fields describe the hired unit, while the all_ and lord_mastery lists serve the
	/// copy noted beside them.
	/// </summary>
	public CreatureInfo hired_info;
	public CostumeInfo_forFriend hired_costume;
	public List<EquipmentInfo_forFriend> hired_equips;
	public List<RuneInfo_forFriend> hired_runes;
	public GameReward game_reward;
	public bool is_win_box;
	public List<MasteryInfo> lord_mastery; // AI카피용
	public List<CostumeInfo_forFriend> all_costumes; // AI카피용
	public List<SoulGearInfo> hired_soulgears;
	public List<SoulGearInfo> all_soulgears;
	public List<DailyAchieve> daily_achieve_arr;
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
	/// <summary>
	/// Starts at -1 until assigned, so a response that omits it can be told apart from zero
	/// stamina.
	/// </summary>
	public int left_stamina = -1;
}

// 던전 진입(3차)
public class Result_START_GAME_3RD : ResultPacket
{
	public LordInfo lord_info; // 재화 획득량 및 보조스토리 처리에 의한 변화를 받는 용도
}

// 보조스토리 읽음
public class Result_READ_SUB_STORY : ResultPacket
{
	
}

// 보조스토리 보상받기
public class Result_RECV_REWARD_SUB_STORY : Result_GET_EQUIP_BOOK
{
	/// <summary>
	/// Inherits equip_books from Result_GET_EQUIP_BOOK, so it arrives alongside these fields.
	/// </summary>
	public LordInfo lord_info;
	public EquipmentInfo add_equip;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 지역,던잔 클리어 정보
public class Result_GET_CLEAR_STAGE : ResultPacket
{
	public List<ClearStageInfo> clear_stage_info;
}

// 장비 아이템 리스트
public class Result_GET_MY_EQUIPMENT_INFO : ResultPacket
{
	public List<EquipmentInfo> equipments;
}

// 장비 그레이드 업
public class Result_GRADEUP_EQUIPMENT : ResultPacket
{
	public int left_gold;
	public int left_cash_gold;
	/// <summary>
	/// is_success is separate from ERROR, so a response can carry a request result and an outcome
	/// flag at once.
	/// </summary>
	public bool is_success;
	public EquipmentInfo equipment;
	public List<DailyAchieve> daily_achieve_arr;
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;
	public EventCoin event_coin;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 장비 초월
public class Result_TRANSCEND_EQUIPMENT : ResultPacket
{
	public EquipmentInfo equipment;
	/// <summary>
	/// material_type is a byte, and stuff_idx is a single index here but a list in the rebirth
	/// result.
	/// </summary>
	public byte material_type;
	public long stuff_idx;
	public ItemInfo item_used;
	public int beforeEnchant_cnt;
	public int left_gold;
	public int left_cash_gold;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 장비 용해
public class Result_SMELT_EQUIPMENT : Result_GET_EQUIP_BOOK
{
	/// <summary>
	/// Also derives from Result_GET_EQUIP_BOOK, so it carries equip_books.
	/// </summary>
	public LordInfo lord_info;
	public EquipmentInfo equipment;
	public ItemInfo metal_info;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 장비 옵션 변경
public class Result_EQUIPMENT_OPTION_CHANGE : ResultPacket
{
	public EquipmentInfo equipment;
	public ItemInfo used_item;
	public List<PermanentAchieve> permanent_achieve_arr;
}

// 개체에 장비 착용
public class Result_SET_EQUIPMENT : ResultPacket
{
	/// <summary>
	/// Result_SET_EQUIPMENT_LIST, Result_EQUIPMENT_UNDRESS and Result_EQUIPMENT_SWAP derive from
	/// this class with no members, so all four responses share these fields.
	/// </summary>
	public LordInfo lord_info;
	public List<EquipEquipmentInfo> equips;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 개체에 장비 착용(일괄)
public class Result_SET_EQUIPMENT_LIST : Result_SET_EQUIPMENT {}

// 개체에서 장비 해제
public class Result_EQUIPMENT_UNDRESS : Result_SET_EQUIPMENT {}

// 개체에서 장비 스왑
public class Result_EQUIPMENT_SWAP : Result_SET_EQUIPMENT {}

// 장비 자동 그레이드 업
public class Result_EQUIPMENT_AUTO_GRADEUP : Result_GRADEUP_EQUIPMENT
{
	/// <summary>
	/// Adds one item to the fields inherited from Result_GRADEUP_EQUIPMENT.
	/// </summary>
	public ItemInfo item;
}

// 장비 종류 변경
public class Result_EQUIPMENT_TRANSFORM : ResultPacket
{
	public EquipmentInfo equipment;
	public ItemInfo item;
}

// 장비 합성
public class Result_EQUIPMENT_COMPOSE : ResultPacket
{
	/// <summary>
	/// Declares its own equip_books field rather than deriving from Result_GET_EQUIP_BOOK.
	/// </summary>
	public LordInfo lord_info;
	public ItemInfo gauge_item;
	public List<EquipmentInfo> equip_info;
	public List<ItemInfo> item_info;
	public List<EquipBook> equip_books;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 개체의 보물 해제
public class Result_RUNE_UNDRESS : Result_RUNE_MOUNT {}

// 개체('서로' 보물 장착중) 보물 스왑
public class Result_RUNE_SWAP : Result_RUNE_MOUNT {}

// 보물 자동 강화
public class Result_RUNE_AUTO_ENCHANT : Result_RUNE_ENCHANT {}

// 장비 전환
public class Result_EQUIPMENT_DIVERT : ResultPacket
{
	public ItemInfo item_used;
	public EquipmentInfo equip_divert;
	/// <summary>
	/// Also declares equip_books directly instead of inheriting it.
	/// </summary>
	public List<EquipBook> equip_books;
}

// 닉네임 중복 체크
public class Result_CHECK_NICK_NAME : ResultPacket {}

// 유저 마스터리 타입 설정
public class Result_SET_ACTIVE_MASTERY : ResultPacket {}

// 유저 마스터리 타입 받기
public class Result_GET_ACTIVE_MASTERY : ResultPacket
{
	/// <summary>
	/// active_code is a string code, not an index.
	/// </summary>
	public string active_code;
}

// 개체 환생
public class Result_REBIRTH_CREATURE : ResultPacket
{
	/// <summary>
	/// Returns both the updated lord info and the creature's new level cap beside the rebirth
	/// result.
	/// </summary>
	public LordInfo lord_info;
	public CreatureInfo rebirth_creature;
	public CreatrureLevelMaxInfo creature_level_max;
	public List<long> stuff_idx;
	public List<DailyAchieve> daily_achieve_arr;
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;
	public List<ItemInfo> item_list;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 개체 환생 - 아이템으로
public class Result_REBIRTH_CREATURE_USE_ITEM : ResultPacket
{
	/// <summary>
	/// Unlike Result_REBIRTH_CREATURE, this returns no lord info or level-cap record.
	/// </summary>
	public CreatureInfo creature;
	public List<ItemInfo> item_list;
	public List<DailyAchieve> daily_achieve_arr;
	public bool is_daily_reset;
	public List<PermanentAchieve> permanent_achieve_arr;

	public List<AchievementEventInfo> activate_event_achieve;
	public List<AchievementEventInfo> activate_process_achieve;
	public List<AchievementEventRewardInfo> reward_info;
}

// 보석함에 개체 옮기기
public class Result_TAKE_CREATURE : ResultPacket
{
	/// <summary>
	/// Carries only the moved creature besides the common error fields.
	/// </summary>
	public CreatureInfo take_creature;
}
