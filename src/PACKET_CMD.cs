/// <summary>
/// Holds the command name strings as compile-time constants, one public const string per command,
/// grouped by feature such as account, creatures, equipment, PVP, guild, world boss and shop.
/// Because they are const, the compiler copies each value into the code that uses it, so a changed
/// value only takes effect once that code is rebuilt. The class is static and internal, so it has
/// no instances or state and is visible only inside its own assembly. For most fields the text is
/// the same as the field name, but for several it is not, and callers get the text, not the name.
/// </summary>
internal static class PACKET_CMD
{
	public const string CREATE_ACCOUNT = "CREATE_ACCOUNT";

	/// <summary>
	/// Unlike the other values, this text mixes upper and lower case, exactly as the field name
	/// does, so any copy of it elsewhere must keep that casing.
	/// </summary>
	public const string CHECK_Tsi_Bind = "CHECK_Tsi_Bind";

	public const string LOGIN = "LOGIN";

	public const string LOGIN_ANDROID = "LOGIN_ANDROID";

	public const string GET_TKIO_INSTALL = "GET_TKIO_INSTALL";

	public const string GET_BUY_PAY_START = "GET_BUY_PAY_START";

	public const string LOGOUT = "LOGOUT";

	public const string CHECK_NICK_NAME = "CHECK_NICK_NAME";

	public const string GET_MY_INFO = "GET_MY_INFO";

	public const string GET_MY_MASTERY_INFO = "GET_MY_MASTERY_INFO";

	public const string GET_MY_CREATURE_INFO = "GET_MY_CREATURE_INFO";

	public const string GET_MY_ITEM_INFO = "GET_MY_ITEM_INFO";

	public const string GET_MY_EXPEDITION_INFO = "GET_MY_EXPEDITION_INFO";

	public const string OPEN_MASTERY = "OPEN_MASTERY";

	public const string RESET_MASTERY = "RESET_MASTERY";

	public const string REBIRTH_CREATURE = "REBIRTH_CREATURE";

	public const string REBIRTH_CREATURE_USE_ITEM = "REBIRTH_CREATURE_USE_ITEM";

	public const string GRADEUP_CREATURE = "GRADEUP_CREATURE";

	public const string UNREGISTER = "UNREGISTER";

	public const string UNREGISTER_CANCEL = "UNREGISTER_CANCEL";

	public const string UNLOCK_POTENTIAL = "UNLOCK_POTENTIAL";

	public const string UPGRADE_POTENTIAL_SLOT = "UPGRADE_POTENTIAL_SLOT";

	public const string ROLLBACK_GRADEUP_CREATURE = "ROLLBACK_GRADEUP_CREATURE";

	/// <summary>
	/// The field name is spelled SELECT but its text is spelled SELLECT, the same spelling that
	/// SELLECT_GRADEUP_MULTI_CREATURE uses in both its name and its text. A search for the command
	/// text therefore finds this field only by its value, not by its name.
	/// </summary>
	public const string SELECT_GRADEUP_CREATURE = "SELLECT_GRADEUP_CREATURE";

	public const string GRADEUP_MULTI_CREATURE = "GRADEUP_MULTI_CREATURE";

	public const string GET_GRADEUP_MULTI_CREATURE = "GET_GRADEUP_MULTI_CREATURE";

	public const string SELLECT_GRADEUP_MULTI_CREATURE = "SELLECT_GRADEUP_MULTI_CREATURE";

	public const string SUMEXP_CREATURE = "SUMEXP_CREATURE";

	public const string SET_ATTACK_TEAM_NAME = "SET_ATTACK_TEAM_NAME";

	public const string SET_ATTACK_TEAM = "SET_ATTACK_TEAM";

	public const string GET_ATTACK_TEAM = "GET_ATTACK_TEAM";

	public const string GAME_RESULT = "GAME_RESULT";

	public const string SUBSENARIO_RESULT = "SUBSENARIO_RESULT";

	public const string UPDATE_STAMINA_TIME = "UPDATE_STAMINA_TIME";

	public const string GET_CREATURE_BOOK = "GET_CREATURE_BOOK";

	/// <summary>
	/// START_GAME and START_GAME_2ND are two separate strings, and the infinity, nightmare,
	/// defence, riddle and TOG modes each define their own _2ND pair as well.
	/// </summary>
	public const string START_GAME = "START_GAME";

	public const string START_GAME_2ND = "START_GAME_2ND";

	public const string READ_SUB_STORY = "READ_SUB_STORY";

	public const string RECV_REWARD_SUB_STORY = "RECV_REWARD_SUB_STORY";

	public const string GET_CLEAR_STAGE = "GET_CLEAR_STAGE";

	public const string GET_MY_EQUIPMENT_INFO = "GET_MY_EQUIPMENT_INFO";

	public const string GRADEUP_EQUIPMENT = "GRADEUP_EQUIPMENT";

	public const string DUNGEON_SWEEP = "DUNGEON_SWEEP";

	public const string CREATURE_TRANSCEND = "CREATURE_TRANSCEND";

	public const string EQUIPMENT_UNDRESS = "EQUIPMENT_UNDRESS";

	public const string EQUIPMENT_SWAP = "EQUIPMENT_SWAP";

	public const string EQUIPMENT_AUTO_GRADEUP = "EQUIPMENT_AUTO_GRADEUP";

	public const string EQUIPMENT_TRANSFORM = "EQUIPMENT_TRANSFORM";

	public const string EQUIPMENT_COMPOSE = "EQUIPMENT_COMPOSE";

	public const string RUNE_UNDRESS = "RUNE_UNDRESS";

	public const string RUNE_SWAP = "RUNE_SWAP";

	public const string RUNE_AUTO_ENCHANT = "RUNE_AUTO_ENCHANT";

	public const string TRANSCEND_EQUIPMENT = "TRANSCEND_EQUIPMENT";

	public const string SMELT_EQUIPMENT = "SMELT_EQUIPMENT";

	public const string EQUIPMENT_OPTION_CHANGE = "EQUIPMENT_OPTION_CHANGE";

	public const string SET_EQUIPMENT = "SET_EQUIPMENT";

	public const string SET_EQUIPMENT_LIST = "SET_EQUIPMENT_LIST";

	public const string EQUIPMENT_DISASSEMBLE = "EQUIPMENT_DISASSEMBLE";

	public const string EQUIPMENT_OPTION_LOCK = "EQUIPMENT_OPTION_LOCK";

	public const string EQUIPMENT_DIVERT = "EQUIPMENT_DIVERT";

	public const string TAKE_CREATURE = "TAKE_CREATURE";

	public const string GET_MY_MONSTER_INFO = "GET_MY_MONSTER_INFO";

	public const string GET_MY_READ_SUB_STORY_INFO = "GET_MY_READ_SUB_STORY_INFO";

	public const string SET_COSTUME = "SET_COSTUME";

	public const string GET_MY_COSTUME_INFO = "GET_MY_COSTUME_INFO";

	public const string GET_MY_SOULGEAR_INFO = "GET_MY_SOULGEAR_INFO";

	public const string SOULGEAR_SET = "SOULGEAR_SET";

	public const string SOULGEAR_ENCHANT = "SOULGEAR_ENCHANT";

	public const string SOULGEAR_MAKE = "SOULGEAR_MAKE";

	public const string SKILL_LEVELUP_CREATURE = "SKILL_LEVELUP_CREATURE";

	public const string LIMIT_BREAK_CREATURE = "LIMIT_BREAK_CREATURE";

	public const string GET_EVENT_TABLE = "GET_EVENT_TABLE";

	public const string GET_FRIEND_LIST = "GET_FRIEND_LIST";

	public const string GET_FRIEND_REQ_LIST = "GET_FRIEND_REQ_LIST";

	public const string GET_MAIL_INFO = "GET_MAIL_INFO";

	public const string GET_MAIL_LIST = "GET_MAIL_LIST";

	public const string READ_MAIL = "READ_MAIL";

	public const string READ_MAIL_ALL = "READ_MAIL_ALL";

	public const string REQ_SEARCH_FRIEND = "REQ_SEARCH_FRIEND";

	public const string REQ_ADD_FRIEND = "REQ_ADD_FRIEND";

	public const string ACCEPT_FRIEND = "ACCEPT_FRIEND";

	public const string REQ_REMOVE_FRIEND = "REQ_REMOVE_FRIEND";

	public const string SEND_MAIL = "SEND_MAIL";

	public const string VISIT_FRIEND = "VISIT_FRIEND";

	public const string UPDATE_FRIEND_MERCENARY = "UPDATE_FRIEND_MERCENARY";

	public const string SET_HIRED_SOLDIER = "SET_HIRED_SOLDIER";

	public const string GET_HIRED_SOLDIER_DECK = "GET_HIRED_SOLDIER_DECK";

	public const string START_EXPEDITION = "START_EXPEDITION";

	public const string EXPEDITION_RESULT = "EXPEDITION_RESULT";

	public const string SET_LINE = "SET_LINE";

	/// <summary>
	/// The guild, defence, infinity, nightmare and world boss modes each have their own dungeon-key
	/// check string, and none of them equals this one. The guild variant's text,
	/// CHECK_DUNGEON_KEY_GUILD, follows this naming pattern even though its field is named
	/// REQ_GUILDRAID_CHECK_DUNGEONKEY.
	/// </summary>
	public const string CHECK_DUNGEON_KEY = "CHECK_DUNGEON_KEY";

	public const string GET_CLEAR_TUTORIAL = "GET_CLEAR_TUTORIAL";

	public const string CLEAR_TUTORIAL = "CLEAR_TUTORIAL";

	public const string UPDATE_DAILY_DATA = "UPDATE_DAILY_DATA";

	public const string GET_ATTACK_TEAM_PVP = "GET_ATTACK_TEAM_PVP";

	public const string REQ_REGISTER_PVP = "REQ_REGISTER_PVP";

	public const string SET_DEFENSE_TEAM_PVP = "SET_DEFENSE_TEAM_PVP";

	public const string GET_DEFENSE_TEAM_PVP = "GET_DEFENSE_TEAM_PVP";

	public const string REQ_MATCHING_PVP = "REQ_MATCHING_PVP";

	public const string REQ_START_PVP = "REQ_START_PVP";

	public const string GET_WHOLE_RANKING_PVP = "GET_WHOLE_RANKING_PVP";

	public const string GET_PREVIOUS_RANKING_PVP = "GET_PREVIOUS_RANKING_PVP";

	public const string GET_MY_RANKING_INFO_PVP = "GET_MY_RANKING_INFO_PVP";

	public const string GET_FRIEND_RANKING_INFO_PVP = "GET_FRIEND_RANKING_INFO_PVP";

	public const string REQ_MY_REWARD_PVP = "REQ_MY_REWARD_PVP";

	public const string REQ_RESULT_PVP = "REQ_RESULT_PVP";

	public const string REQ_START_FRIENDLYPVP = "REQ_START_FRIENDLYPVP";

	public const string REQ_RESULT_FRIENDLYPVP = "REQ_RESULT_FRIENDLYPVP";

	public const string REQ_START_ARCADEPVP = "REQ_START_ARCADEPVP";

	/// <summary>
	/// This PVP stamina string is kept separate from UPDATE_STAMINA_TIME, and the guild raid has
	/// its own string, UPDATE_GUILDRAID_STAMINA.
	/// </summary>
	public const string UPDATE_STAMINA_TIME_PVP = "UPDATE_STAMINA_TIME_PVP";

	public const string GET_MATCHING_HISTORY_PVP = "GET_MATCHING_HISTORY_PVP";

	public const string REQ_MATCHING_REVENGE_PVP = "REQ_MATCHING_REVENGE_PVP";

	public const string GET_INVALID_MY_REWARD_PVP = "GET_INVALID_MY_REWARD_PVP";

	public const string GET_VISIT_ATTACK_TEAM_PVP = "GET_VISIT_ATTACK_TEAM_PVP";

	public const string GET_ACHIEVE_DAILY_LIST = "GET_ACHIEVE_DAILY_LIST";

	public const string UPDATE_ACHIEVE_DAILY_LIST = "UPDATE_ACHIEVE_DAILY_LIST";

	public const string REQ_REWARD_ACHIEVE = "REQ_REWARD_ACHIEVE";

	public const string REQ_REWARD_ACHIEVE_ALL = "REQ_REWARD_ACHIEVE_ALL";

	public const string GET_ACHIEVE_PERMANENT_LIST = "GET_ACHIEVE_PERMANENT_LIST";

	public const string REQ_ACHIEVE_PERMANENT_ACCOUNT = "REQ_ACHIEVE_PERMANENT_ACCOUNT";

	public const string REQ_MONTHLY_DELIVERY = "REQ_MONTHLY_DELIVERY";

	public const string USE_ITEM = "USE_ITEM";

	public const string USE_ITEM_MILEAGE = "USE_ITEM_MILEAGE";

	public const string CHANGE_COUNTRY = "CHANGE_COUNTRY";

	public const string CHEAT = "CHEAT";

	public const string GET_SERVER_INFO = "GET_SERVER_INFO";

	public const string LIVE = "LIVE";

	public const string GET_EVENT_REWARD = "GET_EVENT_REWARD";

	public const string GET_PROMOTION = "GET_PROMOTION";

	public const string GET_LABORATORY_INFO = "GET_LABORATORY_INFO";

	public const string USE_LABORATORY = "USE_LABORATORY";

	public const string REQ_TRANSFORM_GENE = "REQ_TRANSFORM_GENE";

	public const string REGISTER_DUNGEON_BOARD = "REGISTER_DUNGEON_BOARD";

	public const string READ_DUNGEON_BOARD = "READ_DUNGEON_BOARD";

	public const string LIKEIT_DUNGEON_BOARD = "LIKEIT_DUNGEON_BOARD";

	public const string DEL_DUNGEON_BOARD = "DEL_DUNGEON_BOARD";

	public const string DUNGEON_RECOM_INFO = "DUNGEON_RECOM_INFO";

	public const string SET_SAVE_FORCE = "SET_SAVE_FORCE";

	public const string REQ_STAGE_MATCHING = "REQ_STAGE_MATCHING";

	public const string REQ_STAGE_START = "REQ_STAGE_START";

	public const string REQ_STAGE_RESULT = "REQ_STAGE_RESULT";

	public const string GET_MY_HEROES = "GET_MY_HEROES";

	public const string UPDATE_RESET_COUNT = "UPDATE_RESET_COUNT";

	public const string REQ_RESET_PENETRATION = "REQ_RESET_PENETRATION";

	public const string REQ_STAGE_REMATCHING = "REQ_STAGE_REMATCHING";

	public const string GET_EVENT_COIN_EVENT_TABLE = "GET_EVENT_COIN_EVENT_TABLE";

	public const string GET_EVENT_COIN_INFO = "GET_EVENT_COIN_INFO";

	public const string EQUIPMENT_LOCK = "EQUIPMENT_LOCK";

	public const string CLEAR_LOBBY_QUEST = "CLEAR_LOBBY_QUEST";

	public const string GET_CLEAR_LOBBY_QUEST = "GET_CLEAR_LOBBY_QUEST";

	public const string GET_SHOP_FIRST_BUY = "GET_SHOP_FIRST_BUY";

	public const string GET_SHOP_LIST = "GET_SHOP_LIST";

	public const string GET_ACHIEVENT_SCHEDULE = "GET_ACHIEVENT_SCHEDULE";

	public const string SHOP_BUY = "SHOP_BUY";

	public const string SHOP_BUY_CONTENTS = "SHOP_BUY_CONTENTS";

	public const string SHOP_ENABLE_BUY = "SHOP_ENABLE_BUY";

	public const string SHOP_BUY_CASH_GOOGLE = "SHOP_BUY_CASH_GOOGLE";

	public const string SHOP_BUY_CASH_APPLE = "SHOP_BUY_CASH_APPLE";

	public const string SHOP_SELL = "SHOP_SELL";

	public const string SHOP_BUY_EVENT_ALL = "SHOP_BUY_EVENT_ALL";

	/// <summary>
	/// The field is named COUPON, but its text is USE_COUPON. COUPON_CN follows the same pattern
	/// with the _CN suffix.
	/// </summary>
	public const string COUPON = "USE_COUPON";

	public const string GET_MY_SHOP_POPUP_INFO = "GET_MY_SHOP_POPUP_INFO";

	public const string SET_MY_SHOP_POPUP_INFO = "SET_MY_SHOP_POPUP_INFO";

	public const string GET_EQUIP_BOOK = "GET_EQUIP_BOOK";

	public const string LOG_EXCEPTION_ERRORS = "LOG_EXCEPTION_ERRORS";

	public const string LOG_LATENCY = "LOG_LATENCY";

	public const string LOG_SHOP_BIRTHDAY = "LOG_SHOP_BIRTHDAY";

	public const string TERMS_CONDITIONS = "TERMS_CONDITIONS";

	public const string METAL_PROCCESS = "METAL_PROCCESS";

	public const string GET_ATTENDANCE_LIST = "GET_ATTENDANCE_LIST";

	public const string GET_ATTENDANCE_SHORT_LIST = "GET_ATTENDANCE_SHORT_LIST";

	public const string CHECK_ATTENDANCE_SHORT = "CHECK_ATTENDANCE_SHORT";

	public const string GET_INFINITY_LIST = "GET_INFINITY_LIST";

	public const string INFINITY_START_GAME = "INFINITY_START_GAME";

	public const string INFINITY_START_GAME_2ND = "INFINITY_START_GAME_2ND";

	public const string INFINITY_RESULT_GAME = "INFINITY_RESULT_GAME";

	public const string INFINITY_CLEAR_LIST = "INFINITY_CLEAR_LIST";

	public const string INFINITY_CHECK_DUNGEON_KEY = "INFINITY_CHECK_DUNGEON_KEY";

	public const string INFINITY_RANK_LIST = "INFINITY_RANK_LIST";

	public const string INFINITY_GET_MY_RANK = "INFINITY_GET_MY_RANK";

	public const string GET_ARENA_LIST = "GET_ARENA_LIST";

	public const string ARENA_START_GAME = "ARENA_START_GAME";

	public const string ARENA_RESULT_GAME = "ARENA_RESULT_GAME";

	public const string ARENA_SET_ATTACK_TEAM = "ARENA_SET_ATTACK_TEAM";

	public const string ARENA_GET_ATTACK_TEAM = "ARENA_GET_ATTACK_TEAM";

	public const string ARENA_WEEK_REWARD = "ARENA_WEEK_REWARD";

	public const string GET_MY_GUILD_INFO = "GET_MY_GUILD_INFO";

	public const string REQ_SEARCH_GUILD = "REQ_SEARCH_GUILD";

	public const string GET_INVITED_LIST = "GET_INVITED_LIST";

	public const string REQ_ESTABLISH_GUILD = "REQ_ESTABLISH_GUILD";

	public const string GET_LOG_GUILD = "GET_LOG_GUILD";

	public const string REQ_DO_GUILD = "REQ_DO_GUILD";

	public const string GET_VISIT_GUILD = "GET_VISIT_GUILD";

	public const string GET_REQ_LIST = "GET_REQ_LIST";

	public const string REQ_INVITE_GUILD = "REQ_INVITE_GUILD";

	public const string REQ_MANAGE_GUILD = "REQ_MANAGE_GUILD";

	public const string REQ_JOIN_GUILD = "REQ_JOIN_GUILD";

	public const string GET_FRIEND_GUILD_INFO = "GET_FRIEND_GUILD_INFO";

	public const string GET_ATTENDANCE_GUILD_LIST = "GET_ATTENDANCE_GUILD_LIST";

	public const string REQ_DESTROY_GUILD = "REQ_DESTROY_GUILD";

	public const string GET_REWARD_GUILD = "GET_REWARD_GUILD";

	/// <summary>
	/// The field name carries a GET_ prefix that its text, GUILD_MARK, does not. GUILD_NAME, just
	/// below, keeps the same text as its name.
	/// </summary>
	public const string GET_GUILD_MARK = "GUILD_MARK";

	public const string GUILD_NAME = "GUILD_NAME";

	public const string GET_MY_RANK_LIST_GUILD = "GET_MY_RANK_LIST_GUILD";

	public const string GET_RANK_LIST_GUILD = "GET_RANK_LIST_GUILD";

	public const string UPDATE_GUILDRAID_STAMINA = "UPDATE_GUILDRAID_STAMINA";

	public const string START_GUILDRAID = "START_GUILDRAID";

	public const string GET_MAIN_RAID_GUILD = "GET_MAIN_RAID_GUILD";

	public const string REQ_START_GAME_GUILD = "REQ_START_GAME_GUILD";

	public const string REQ_RESULT_GAME_GUILD = "REQ_RESULT_GAME_GUILD";

	/// <summary>
	/// The field name and its text differ here: the text is CHECK_DUNGEON_KEY_GUILD.
	/// </summary>
	public const string REQ_GUILDRAID_CHECK_DUNGEONKEY = "CHECK_DUNGEON_KEY_GUILD";

	public const string SET_HIRED_GUILD = "SET_HIRED_GUILD";

	public const string SET_HIRED_GUILD_DECK = "SET_HIRED_GUILD_DECK";

	public const string GET_HIRED_GUILD_DECK = "GET_HIRED_GUILD_DECK";

	public const string REQ_PRACTICE_START_GUILD = "REQ_PRACTICE_START_GUILD";

	public const string REQ_PRACTICE_RESULT_GUILD = "REQ_PRACTICE_RESULT_GUILD";

	public const string REQ_START_GAME_DEFENCE = "REQ_START_GAME_DEFENCE";

	public const string REQ_START_GAME_DEFENCE_2ND = "REQ_START_GAME_DEFENCE_2ND";

	public const string REQ_WAVE_GAME_DEFENCE = "REQ_WAVE_GAME_DEFENCE";

	public const string REQ_RESULT_GAME_DEFENCE = "REQ_RESULT_GAME_DEFENCE";

	public const string CHECK_DUNGEON_KEY_DEFENCE = "CHECK_DUNGEON_KEY_DEFENCE";

	public const string REQ_LEVELUP_BONUS = "REQ_LEVELUP_BONUS";

	public const string RUNE_MOUNT = "RUNE_MOUNT";

	public const string RUNE_ENCHANT = "RUNE_ENCHANT";

	public const string GET_MY_RUNE_INFO = "GET_MY_RUNE_INFO";

	public const string RUNE_LOCK = "RUNE_LOCK";

	public const string GET_COUPON_OPEN_INFO = "GET_COUPON_OPEN_INFO";

	public const string TEST = "TEST";

	public const string REQ_MY_SETTINGS = "REQ_MY_SETTINGS";

	public const string CONNECTION_INFO_READ = "CONNECTION_INFO_READ";

	public const string CONNECTION_INFO_WRITE = "CONNECTION_INFO_WRITE";

	public const string CHECK_CERTIFICATION = "CHECK_CERTIFICATION";

	public const string REQ_SHOP_INIT = "REQ_SHOP_INIT";

	/// <summary>
	/// The _CN-suffixed purchase strings are separate from SHOP_BUY_CASH_GOOGLE and
	/// SHOP_BUY_CASH_APPLE. GET_BUY_CASH_AND_CN, two lines below, is a third string of its own.
	/// </summary>
	public const string SHOP_BUY_CASH_APPLE_CN = "SHOP_BUY_CASH_APPLE_CN";

	public const string SHOP_BUY_CASH_AND_CN = "SHOP_BUY_CASH_AND_CN";

	public const string GET_BUY_CASH_AND_CN = "GET_BUY_CASH_AND_CN";

	/// <summary>
	/// The text is USE_COUPON_CN, which is the COUPON text with _CN added. The field name itself
	/// has no USE_ prefix.
	/// </summary>
	public const string COUPON_CN = "USE_COUPON_CN";

	public const string GET_MY_SHOP_EVENT_INFO = "GET_MY_SHOP_EVENT_INFO";

	public const string GET_SIDE_MENU_CONTROL = "GET_SIDE_MENU_CONTROL";

	public const string GET_RECOMMEND_EQUIPMENTS = "GET_RECOMMEND_EQUIPMENTS";

	public const string SET_PRESET_INFO = "SET_PRESET_INFO";

	public const string GET_PRESET_INFO = "GET_PRESET_INFO";

	public const string APPLY_PRESET_INFO = "APPLY_PRESET_INFO";

	public const string APPLY_PRESET_INFO_PVP = "APPLY_PRESET_INFO_PVP";

	public const string APPLY_PRESET_INFO_PVP_DEFENSE = "APPLY_PRESET_INFO_PVP_DEFENSE";

	public const string SET_PRESET_NAME = "SET_PRESET_NAME";

	public const string EVENT_BUFF_INFO = "EVENT_BUFF_INFO";

	public const string NIGHTMARE_CHECK_DUNGEON_KEY = "NIGHTMARE_CHECK_DUNGEON_KEY";

	public const string NIGHTMARE_CLEAR_LIST = "NIGHTMARE_CLEAR_LIST";

	public const string NIGHTMARE_RESULT_GAME = "NIGHTMARE_RESULT_GAME";

	public const string NIGHTMARE_START_GAME = "NIGHTMARE_START_GAME";

	public const string NIGHTMARE_START_GAME_2ND = "NIGHTMARE_START_GAME_2ND";

	public const string WORLDBOSS_GET_MY_INFO = "WORLDBOSS_GET_MY_INFO";

	public const string WORLDBOSS_CHECK_DUNGEON_KEY = "WORLDBOSS_CHECK_DUNGEON_KEY";

	public const string WORLDBOSS_RESULT_GAME = "WORLDBOSS_RESULT_GAME";

	public const string WORLDBOSS_START_GAME = "WORLDBOSS_START_GAME";

	public const string WORLDBOSS_RAID_WEEK_REWARD = "WORLDBOSS_RAID_WEEK_REWARD";

	public const string WORLDBOSS_GET_ATTACK_TEAM = "WORLDBOSS_GET_ATTACK_TEAM";

	public const string WORLDBOSS_SET_ATTACK_TEAM = "WORLDBOSS_SET_ATTACK_TEAM";

	public const string WORLDBOSS_GET_BOSS = "WORLDBOSS_GET_BOSS";

	public const string WORLDBOSS_GET_EVENT = "WORLDBOSS_GET_EVENT";

	public const string WORLDBOSS_RESULT_EVENT = "WORLDBOSS_RESULT_EVENT";

	public const string WORLDBOSS_RESULT_ROWING = "WORLDBOSS_RESULT_ROWING";

	public const string WORLDBOSS_RESULT_CONTRIBUTION = "WORLDBOSS_RESULT_CONTRIBUTION";

	public const string WORLDBOSS_RESULT_REPAIR = "WORLDBOSS_RESULT_REPAIR";

	public const string WORLDBOSS_START_REPAIR = "WORLDBOSS_START_REPAIR";

	public const string WORLDBOSS_REPAIR_IMMEDIATELY = "WORLDBOSS_REPAIR_IMMEDIATELY";

	public const string WORLDBOSS_REVIVE_REPAIR = "WORLDBOSS_REVIVE_REPAIR";

	public const string WORLDBOSS_SHIP_SKILL_LEVELUP = "WORLDBOSS_SHIP_SKILL_LEVELUP";

	public const string WORLDBOSS_SHIP_PART_LEVELUP = "WORLDBOSS_SHIP_PART_LEVELUP";

	public const string WORLDBOSS_REQUEST_RESCUE = "WORLDBOSS_REQUEST_RESCUE";

	public const string WORLDBOSS_CANCEL_RESCUE = "WORLDBOSS_CANCEL_RESCUE";

	public const string WORLDBOSS_ACT_RESCUE = "WORLDBOSS_ACT_RESCUE";

	public const string WORLDBOSS_GET_RANK = "WORLDBOSS_GET_RANK";

	public const string WORLDBOSS_GET_TROPHY = "WORLDBOSS_GET_TROPHY";

	public const string WORLDBOSS_GET_REWARD = "WORLDBOSS_GET_REWARD";

	public const string WORLDBOSS_REQUEST_VOYAGE_FULL = "WORLDBOSS_REQUEST_VOYAGE_FULL";

	public const string WORLDBOSS_PRESET_INFO_SET = "WORLDBOSS_PRESET_INFO_SET";

	public const string WORLDBOSS_PRESET_INFO_GET = "WORLDBOSS_PRESET_INFO_GET";

	public const string WORLDBOSS_PRESET_INFO_APPLY = "WORLDBOSS_PRESET_INFO_APPLY";

	public const string WORLDBOSS_PRESET_NAME_SET = "WORLDBOSS_PRESET_NAME_SET";

	public const string REQ_ACHIEVE_EVENT_LIST = "REQ_ACHIEVE_EVENT_LIST";

	public const string REQ_ACHIEVE_EVENT_REWARD = "REQ_ACHIEVE_EVENT_REWARD";

	public const string REQ_ACHIEVE_EVENT_REWARD_FINAL = "REQ_ACHIEVE_EVENT_REWARD_FINAL";

	public const string REQ_ACHIEVE_EVENT_SET_CHOICE = "REQ_ACHIEVE_EVENT_SET_CHOICE";

	public const string REQ_ACHIEVE_EVENT_GET_CHOICE = "REQ_ACHIEVE_EVENT_GET_CHOICE";

	public const string GET_DAILY_ACTIVITIES_LIST = "GET_DAILY_ACTIVITIES_LIST";

	public const string REQ_ACTIVITY_EVENT_REWARD = "REQ_ACTIVITY_EVENT_REWARD";

	public const string REQ_ONLINE_EVENT_DATA = "REQ_ONLINE_EVENT_DATA";

	public const string REQ_ONLINE_EVENT_REWARD = "REQ_ONLINE_EVENT_REWARD";

	public const string GET_BINGO_VIEW = "GET_BINGO_VIEW";

	public const string CHECK_LOGIN_TIME = "CHECK_LOGIN_TIME";

	/// <summary>
	/// The riddle field names end in _GAME, but their texts do not. The texts are RIDDLE_START,
	/// RIDDLE_START_2ND and RIDDLE_RESULT.
	/// </summary>
	public const string RIDDLE_START_GAME = "RIDDLE_START";

	public const string RIDDLE_START_GAME_2ND = "RIDDLE_START_2ND";

	public const string RIDDLE_GAME_RESULT = "RIDDLE_RESULT";

	public const string TOG_CHECK_DUNGEON_KEY = "TOG_START_GAME";

	public const string TOG_START_GAME = "TOG_START_GAME";

	public const string TOG_START_GAME_2ND = "TOG_START_GAME_2ND";

	public const string TOG_RESULT_GAME = "TOG_RESULT_GAME";

	public const string TOG_SWEEP_GAME = "TOG_SWEEP_GAME";
}
