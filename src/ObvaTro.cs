/// <summary>
/// These are the raw integers received from the game server. They are grouped by feature, not
/// sorted: shop (-4xx) comes after achievements (-6xx), and flask (-70x) and CBT (-5000) come after
/// the -4000 block. Renumbering a member changes which name a received code maps to, so give new
/// codes unused values only.
/// </summary>
public enum ErrorCodes : int
{
	/// <summary>
	/// Zero is success and is also default(ErrorCodes), so an unset field reads as success. Client
	/// and transport codes are positive (20002-20004, 5000-5002), while game results are negative.
	/// The sign matters: 5000 is ERROR_OUT_OF_SERVICE but -5000 is ERROR_UNDER_CONSTRUCTION.
	/// </summary>
	SUCCESS = 0,
	// The other names the handlers give success.
	NONE = SUCCESS,
	None = SUCCESS,
	OK = SUCCESS,
	E_OK = SUCCESS,
	Error_OK = SUCCESS,
	ERROR_SUCCESS = SUCCESS,
	// Client Error
	ERROR_NOT_CONNECTED_NETWORK = 20002,		// 네트워크 연결 끊어짐
	ERROR_LOST_NETWORK_CONNECT = 20003,			// 네트워크 연결 실패
	ERROR_JSON_PARSING_ERROR	=	20004,	//clientParser
	// Server Error
	ERROR_OUT_OF_SERVICE = 5000,			// 서비스 중지
	ERROR_INVALID_PACKET = 5001,			// 잘못된 패킷
	ERROR_MISSING_ERROR_CODE =	5002, //서버의 에러코드가 넘어오지 않았을 경우 클라이언트가 발생
	// Auth Error
	ERROR_ALREADY_ACCOUNT = -1,				// 이미 계정이 존재한다
	ERROR_ALREADY_HAS_NICK = -2,			// 이미 닉네임이 존재한다
	ERROR_EMAIL_CHECK = -3,					// 이메일 계정이 아니다
	ERROR_NOT_FOUND_ACCOUNT = -4,			// 계정을 찾을 수 없다
	ERROR_WRONG_PASSWORD = -5,				// 비밀번호가 다르다
	ERROR_WRONG_ACCOUNT_TYPE = -6,			// 계정 타입이 다르다
	// Creature Error
	ERROR_NOT_FOUND_CREATURE_CODE =	-7,		// Not Found Creature Code
	ERROR_NOT_FOUND_MONSTER_CODE = -8,		// Not Found Monster Code
	ERROR_CREATURE_SAME_IDX	=	-9,			// 그로잉할 캐릭터와 그로잉될 캐릭터가 같음
	ERROR_MAX_GRADE_UP = -10,				// 그로잉의 한계를 초과함
	ERROR_NOT_FOUND_CREATURE_IDX	=	-11,// 존재하지 않는 생명체 고유번호
	/// <summary>
	/// The numbering skips values: -12 here, and also -25, -82, -119, -210, -214 and -217, among
	/// others. Casting such an int to ErrorCodes still succeeds, but it gives an unnamed value
	/// whose ToString() is just the number, and Enum.IsDefined returns false for it.
	/// </summary>
	ERROR_NOT_MONSTER = -13,				// 몬스터가 아님
	ERROR_CREATURE_LEVEL_LOW = -14,			// 레벨이 낮음
	ERROR_NOT_FOUND_MONSTER_IDX	= -15,		// Not found Monster Idx
	ERROR_NOT_FOUND_MASTERY = -16,			// mastery not found
	ERROR_LORD_LEVEL_LOW = -17,				// player level low
	ERROR_NOT_OPEN_COLUMN = -18,			// 열리지 않은 열
	ERROR_MASTERY_COUNT_OVER = -19,			// 장착 카운트 초과
	ERROR_CRS_UPDATE_EXP = -20,				// Crs 업데이트 실패
	ERROR_CRS_SKILL_LEVEL_OVER = -21,		// Crs 스킬 업데이트 실패
	ERROR_FAIL_AUTH = -22,					// Crs 인증 실패
	ERROR_NOT_FOUND_MAIL_SENDER = -23,		// 메일을 보낸 사람 ID(idx)가 없을 때
	ERROR_NOT_FOUND_MAIL_RECEIVER = -24,	// 메일 받을 사람 ID(idx)가 없을 때	
	ERROR_NOT_FOUND_NICK_NAME = -26,		// 닉네임 찾기 실패
	ERROR_SAME_LORD = -27,					// 자신에게 게임 요청
	// EquipMent Error
	ERROR_NOT_FOUND_GASHA_TABLE = -28,		// 테이블 값 참조 실패
	ERROR_NOT_ATTACK_MAIL = -29,			// 처리할 수 없는 우편
	ERROR_HAS_NOT_POTENTIAL = -30,				// 같은 재질의 장비를 소비해서 잠재력해제 할 수 없을 때,
	ERROR_ENOUGH_GRADE = -31,						// 젬 한계돌파가 초과되었을 때
	ERROR_NOT_FOUND_EQUIP = -32,					// Not found Equip
	ERROR_NOT_FOUND_BASE_EQUIP = -33,					// Not found Base Equip
	ERROR_NOT_FOUND_STUFF_EQUIP = -34,				// Not found Stuff Equip
	ERROR_GRADE_UP_OVER = -35,						// 재료 장비에 세팅된 보석의 등급이 높을 경우
	// Dungeon Error
	ERROR_NOT_FOUND_DUNGEON = -36,			// Not found Dungeon
	ERROR_DUNGEON_KEY_FAIL = -37,			// Dungeon Key Fail
	ERROR_CRS_NOT_SAME_TYPE = -38,			// Crs Type Not At All 
	// Mix Data Error
	ERROR_NOT_CREATURE = -39,				// 생명체가 아님
	ERROR_NOT_FOUND_ITEM = -40,				// 아이템이 존재하지 않음
	ERROR_NEED_MORE_TOTAL_POINT	=	-41, // 총 점수가 부족할 때
	ERROR_PREV_STAGE_CLEAR_FIRST = -42,		// 이전 스테이지를 먼저 클리어해야 합니다.
	// Gojira Error
	ERROR_NO_MAX_USE_GRADE_EQUIP_BASE = -43,
	ERROR_NO_MAX_USE_GRADE_EQUIP_STUFF = -44,
	ERROR_ALREADY_MAX_GRADE = -45,
	ERROR_NOT_SAME_GRADE = -46,
	ERROR_GRADEUP_ATTACK_CREATURE = -47,
	// Attack Team Error
	ERROR_ATTACK_TEAM_SAME_CODE = -48,		// 팀원 코드가 모두 같다
	// Equip Error
	ERROR_SAME_EQUIPMENT	=	-49,		// 카테고리가 같은 장비를 중복으로 장착하려 하였다.
	ERROR_NOT_FOUND_CRS_PERMISSION = -50,			// Not Found Creature Permission Code
	ERROR_ALREADY_HAS_CREATURE = -51,				// Creature Already Has.
	ERROR_JOB_LEVEL_LOW = -52,						// Job Level Low.
	ERROR_NOT_FOUND_STUFF_MONSTER = -53,			// 그로잉할 몬스터를 찾을 수 없음
	ERROR_ALREADY_CLEAR_SUB_MISSION = -54,			// 이미 클리어한 서브미션
	ERROR_NOT_FOUND_POTENTIAL = -55, //포텐셜 데이터 찾을 수 없음
	ERROR_MONSTER_INVEN_FULL = -56,					// 몬스터 인벤토리가 꽉 찼음
	ERROR_EQUIPMENT_INVEN_FULL = -57,					// 장비 인벤토리가 꽉 찼음
	ERROR_ITEM_INVEN_FULL = -58,					// 아이템 인벤토리 꽉 찼음
	ERROR_ALREADY_MAX_ENCHANT = -59,				// 이미 최대 강화 수치임
	ERROR_NOT_FOUND_STUFF_CREATURE = -60,			// 스텁 재료 체크
	ERROR_ALREADY_RECV_SUB_STORY_REWARD = -61,		// 이미 서브스토리 보상을 받음
	ERROR_DID_NOT_READ_SUB_STORY = -62,				// 보상 받기 전에 서브스토리 읽기 필요
	ERROR_MAX_REBIRTH_COUNT	=	-63,			// 최대 환생 카운트 초과
	ERROR_ALREADY_RECV_REWARD	=	-64,		// 이미 서브 스토리 보상 받음
	ERROR_ALREADY_CLEAR_TUTORIAL = -65,				// 이미 클리어한 튜토리얼
	ERROR_EQUIPMENT_NOT_MATCH_CRS_CODE	= -66,	// 장비랑 캐릭터 코드랑 매치가 안됨
	ERROR_EQUIPMENT_DISABLE_EQUIP = -67,			// 이 장비는 장착 가능한 슬롯이 아님.
	ERROR_CANNOT_ONLY_USE_DEVIL_SOUL = -68,				// 소울젬은 악마 전용의 장비이니 착용 불가.
	ERROR_ALREADY_UNLOCK_POTENTIAL	=	-69,		// 잠재력 해금이 이미 또 하려 했음
	ERROR_CANT_USE_BASE_EQUIP = -70,				// 베이스 장비의 사용 범위를 초과함
	ERROR_ALREADY_USE_FRIEND = -71,					// 이미 친구로 사용중인 용병이므로 중복 사용 불가
	ERROR_EQUIPMENT_ALREADY_EQUIP	=	-72,		// 누군가 바쁜 용병임
	ERROR_NOT_FOUND_COSTUME = -73,					// 코스튬을 찾을수 없음
	ERROR_ALREADY_USE_REBORN_TICKET	=	-74,		// 환생권 사용 했음
	ERROR_NOT_SAME_QUALITY = -75,					// 필요 퀄리티가 아님
	ERROR_NOT_MAX_ENCHANT = -76,					// 최대 강화수치가 아님
	ERROR_ALREADY_MAX_QUALITY = -77,				// 최대 진화
	ERROR_HAS_NOT_OPTION = -78,						// 옵션이 없는데 해제하려 함
	ERROR_EQUIPMENT_HAS_LOCK = -79,					// 장비에 보너스 성장이 적용된 상태임.
	ERROR_EQUIPMENT_TRANSCEND_OVER_MAX = -80,		// 이미 장비 초월 수치가 최대치 일때.
	ERROR_CREATURE_STAT_ABNORMAL = -81,				// 크리쳐 스텟에 이상이 있음
	ERROR_CREATURE_BUFF_EVENT_NOT_MATCHED = -83,	// 크리쳐 버프 이벤트 일지 불일치, 개발기에서 이벤트 일지야만 퍼블기에서 작동X
	ERROR_REGION_NOT_MATCHED = -84,					// 지역 일치 하지 않음
	// Shortage Error
	ERROR_NOT_ENOUGH_GOLD = -100,			// 골드가 부족하다
	ERROR_NOT_ENOUGH_JEWELRY = -101,		// 보석이 부족하다
	ERROR_NOT_ENOUGH_LORD_POINT	=	-102,	// 파력이 부족할 시
	ERROR_NOT_ENOUGH_STAMINA	=	-103,	// 스테미너 부족할 시
	ERROR_NOT_ENOUGH_MANASTONE = -104,		// 마석이 부족할 시
	ERROR_NOT_ENOUGH_GIFT_FRIENDSHIP_POINT = -105, // 우정선물 포인트 부족할 시
	ERROR_NOT_ENOUGH_ITEM_COUNT = -106,		// 요구 아이템 개수 부족
	ERROR_NOT_ENOUGH_TIME = -107,			// 요구시간 부족
	// Friend Error
	ERROR_FRIEND_CANT_ADD_ME = -110,
	ERROR_FRIEND_ALREADY_ADD_REQ = -111,
	ERROR_FRIEND_ALREADY_HAS = -112,
	ERROR_FRIEND_OVER_REQ_COUNT = -113,
	ERROR_FRIEND_OVER_COUNT = -114,
	ERROR_FRIEND_NOT_FOUND = -115,
	ERROR_FRIEND_DELETE_MAX = -116,
	// Mail Error
	ERROR_MAIL_MAX_COUNT_OVER = -117,
	ERROR_MAIL_CANT_SEND_TO_ME = -118,
	ERROR_MAIL_ALREADY_SEND = -120,
	ERROR_MAIL_NOT_FOUND_MAIL = -121,
	ERROR_MAIL_EXPIRED = -122,
	// Rune Error
	ERROR_RUNE_INVEN_FULL = -123,
	ERROR_NOT_FOUND_BASE_RUNE = -124,
	ERROR_ALREADY_MOUNT_RUNE = -125,
	ERROR_RUNE_HAS_LOCK = -126,
	// Expedition Error
	ERROR_EXPEDITION_NOT_FOUND_MY_MERCENARY = -130,
	ERROR_EXPEDITION_SAME_FRIEND = -131,
	ERROR_EXPEDITION_ALREADY_START = -132,
	ERROR_EXPEDITION_ALREADY_USE = -133,
	ERROR_EXPEDITION_ALREADY_MY = -134,
	ERROR_EX_RESULT_NOT_FOUND = -150,
	ERROR_EX_RESULT_NOT_TIME = -151,
	// Over Flow Error		
	ERROR_FRIEND_ALREADY_REMOVED = -152,	// 이미 상대방이 날 친구목록에서 삭제한 상황
	ERROR_FRIEND_OVER_COUNT_FRIEND = -153,	// 상대방 친구목록이 초과
	ERROR_REGION_COUNT_OVER = -154,			// 던전 클리어 개수 초과
	ERROR_DUNGEON_COUNT_OVER = -155,		// 일일 입장 카운트 초과
	ERROR_REGION_PERMISSION_ERROR = -156,			// region 권한 없음
	ERROR_MAX_ENERGY_OVER = -157,				// 에너지 최대치 초과
	ERROR_MAX_FP_OVER = -158,					// fp 최대치 초과
	ERROR_NOT_FOUND_SOULGEAR = -159,			// 소울 기어를 찾을 수 없음
	ERROR_SAME_SOULGEAR	=	-160,				// 같은 소울기어가 있음
	ERROR_ALREADY_HAS_SOULGEAR = -161,			// 이미 소울기어를 가지고 있음
	// Sanke Error					
	ERROR_PVP_HAS_UNDER_FIVE = -200,		// 커리어포인트가 5이하일 때
	ERROR_PVP_NO_REWARDS = -201,			// 보상 없음
	ERROR_PVP_CHECK_TIME = -202,			// PVP 시간 체크(12시 체크)
	ERROR_PVP_CANNOT_START = -203,			// PVP 시작 불가
	ERROR_PVP_DIFF_KEY = -204,				// PVP 로그키가 맞지 않을 경우
	ERROR_PVP_ALREADY_REV_RESULT = -205,	// 이미 경기결과를 받음
	ERROR_PVP_EMPTY_MY_POINT = -206,		// 상대 방어덱과 겹침
	ERROR_PVP_NO_MORE_STAMINA = -207,		// PVP 스테미너가 부족
	ERROR_PVP_INVALID_CREATURES = -208,		// 잘못된 생명체
	ERROR_PVP_NO_HISTORY = -209,			// 경기 기록 없음
	ERROR_PVP_NO_DATA_STAMINA = -211,		// PVP 스테미너가 부족
	ERROR_PVP_MATCHING_CREATURES = -212,	// all must be matching with each creature code
	ERROR_PVP_NO_ONE_MATCHING = -213,		// not found suitable user		
	ERROR_PVP_NOT_FOUND_USERS = -215,		// no hire user to pvp
	ERROR_PVP_NOT_FOUND_MY_TEAM = -216,			// my pvp team defence not found
	ERROR_PVP_ALREADY_REV_REWARD = -218, //이미 보상 받음
	ERROR_PVP_ABUSE = -219,					// 악용 중지
	// Penetration Error
	ERROR_PENETRATION_CANOT_START = -250,	// 시작할 수 없는 상태
	ERROR_PENETRATION_ALREADY_RECV = -251,	// 이미 보상을 받음
	ERROR_PENETRATION_DIFF_KEY = -252,		// 시작 결과 키가 서로 다름
	ERROR_PENETRATION_RESULT = -253,		// 경기결과 이미 받음
	ERROR_PENETRATION_WIN = -254,			// 경기결과 승리
	ERROR_PENETRATION_LOSE = -255,			// 경기결과 패배
	ERROR_PENETRATION_RESET_COUNT = -256,	// 리셋 최대 횟수 초과 (10회)
	ERROR_PENETRATION_CANOT_RESET = -257,	// 게임 도중에는 리셋이 불가
	ERROR_PENETRATION_RESET_ERROR = -258,	// 게임 중 발생한 에러 (이쪽 에러가 뜰 시 문의 필요)
	ERROR_PENETRATION_NO_ONE_MATCH = -259,	// 매칭 상대가 없음
	ERROR_PENETRATION_REMATCHING_STAGE = -260,	// 재매칭 가능 스테이지 아님
	ERROR_PENETRATION_REMATCHING_CLEAR  =  -261, // 재매칭하려는 스테이지가 이미 클리어한 단계	
	ERROR_ALREADY_CLEAR_QUEST = -262,	// 이미 퀘스트를 클리어 한 상태
	ERROR_CLEAR_CONDITION = -263,	// 클리어 수행 조건 불충분
	ERROR_CANT_JOIN_EVENT_DUNGEON = -300,	// 이벤트 던전에 입장 할 수 없음. 
	// Board Error
	ERROR_BOARD_REPETITION = -500,	// 같은 글을 반복해서 등록하려고 함
	ERROR_BOARD_SLANG = -501,		// 비속어가 포함된 글.
	ERROR_BOARD_EMPTY_CONTENTS = -502,	// 빈 글(글자가 없음)
	ERROR_BOARD_ALREADY_LIKEIT = -503,	// 이미 좋아요를 누른 상태
	ERROR_BOARD_CANNOT_LIKEIT = -504,	// 내 글에 좋아요를 누르려 함
	ERROR_BOARD_CANNOT_UNLIKEIT = -505,	// 내 글에 싫어요를 누르려 함
	ERROR_BOARD_ALREADY_UNLIKEIT = -506,	// 이미 싫어요를 누른 상태
	// Achieve Error
	ERROR_ACHIEVE_NOT_ENOUGH = -600,	// 달성 조건 불충분
	ERROR_ACHIEVE_ALREADY_RECEIVE = -601,	// 이미 보상받은 업적
	ERROR_ACHIEVE_NOT_EFFECTIVE = -602,		// 유효기간이 아님
	ERROR_ACHIEVE_NOT_ACTIVE = -603,		// 현재 활성화 된 업적이 아님
	ERROR_ACHIEVE_UN_VALIDATED_CHOICE = -604,	// 미리 정의된 테이블에 유효하지 않은 값
	ERROR_ACHIEVE_NOT_TIME_PROCESS = -605, // 정해진 시간에만 가능한 업적
	//4xx. Shop Error
	ERROR_SHOP_NOT_FOUND_CODE = -400,	// 아이템 코드가 서버에 없을 때
	ERROR_SHOP_NOT_ENOUGH_JEWELRY = -401,	// 보석이 부족할 때
	ERROR_SHOP_NOT_ENOUGH_FP = -402,		// FP가 부족할 때
	ERROR_SHOP_ALREADY_MAX_STAMINA = -403,	// Stamina가 최대치일 때
	ERROR_SHOP_NOT_SALE = -404,				// 판시품이 아닐 때
	ERROR_SHOP_EX_LEVEL = -405,				// 아이템룰에 적합한 플레이어 레벨이 아닐 때
	ERROR_SHOP_NOT_ENOUGH_COIN = -406,		// 돈이 부족할 때
	ERROR_SHOP_ALREADY_MAX = -407,			// 구매 한계치 제한
	ERROR_SHOP_DAILY_LIMIT = -408,			// 하루 제한
	ERROR_SHOP_NOT_ENOUGH_LP = -409,		// 파워가 부족할 때
	ERROR_SHOP_ALREADY_HAS_COSTUME = -410,	// 이미 코스튬을 가지고 있음
	ERROR_SHOP_NOT_ENOUGH_GENE = -412,		// 유전자가 부족
	ERROR_SHOP_ALREADY_MAX_SKILL_LEVEL = -413,	// 스킬 레벨 max
	ERROR_SHOP_NOT_EFFECTIVE_DAY = -414,	// 다중 구매 불가능일 일 때 (ex : 1회 4000원, 3회 9900원의 경우 3회만 구매가능)
	ERROR_SHOP_MONTH_LIMIT = -415,			// 달 제한
	ERROR_SHOP_LIMIT = -416,				// 팝업 구매 제한
	ERROR_SHOP_NO_POPUP = -417,				// 상점 없는 팝업 요청시 Error
	ERROR_SHOP_HONOR_LIMIT = -418,				// 명예 제한
	ERROR_SHOP_ALREADY_HAS_SOULGEAR = -419,			// 이미 소울기어 가지고 있음
	ERROR_SHOP_BUY_LEVELUP_BONUS_FIRST = -420,		// 레벨업 보너스 먼저 구매 해야 함.
	// E Point Error
	ERROR_ECOIN_NOT_FOUND_EVENT = -430,
	ERROR_NOT_ENOUGH_ECOIN_COUNT = -431,
	/// <summary>
	/// -411 lies inside the shop range (-400 to -420) even though it is listed with the event coin
	/// codes. New shop codes must not reuse it.
	/// </summary>
	ERROR_NOT_YET_CHANGE_ZONE_OFFSET = -411,
	// Coupon Error
	ERROR_COUPON_NOT_FOUND = -450,	// 없는 coupon
	ERROR_COUPON_ALREAD_USED = -451,	// 이미 사용한 coupon
	ERROR_COUPON_EXPIRED = -452,	// 기간이 지나서 만료된 coupon
	ERROR_COUPON_COUNT_OVER = -453,	// 쿠폰 만료 횟수 초과
	ERROR_COUPON_SERVER_UNABLE = -454,	// 쿠폰 서버 사용 불가능
	ERROR_COUPON_SHOP_CODE_NOT_FOUND = -455,
	ERROR_COUPON_ALREADY_USED_SOMEONE = -456, //자신 이외에 누군가가 사용한 쿠폰입니다
	ERROR_COUPON_NOT_REGISTER = -457,		// 본인 할당이 아닌 쿠폰 사용
	ERROR_COUPON_BEFORE_EFFECTIVE = -458,	// 유효기간이 안됨
	ERROR_COUPON_ONLY_ME = -459,			// 본인만 사용 가능
	ERROR_COUPON_LIMITED_USE = -460,			// 번외... 다중 사용 불가능
	ERROR_COUPON_PARAM_ERROR = -461,
	ERROR_COUPON_DB_ERROR = -462,
	ERROR_SHOP_ALREADY_HAS_COSTUME_IN_MAIL = -463,		// 이미 코스튬을 가지고 있음 + 우편 보내면 받을 수 있음.
	ERROR_SHOP_ALREADY_MAX_NIGHTMARE_STAMINA = -464,	//	악몽스테미너 max
	// Riddle Error
	ERROR_READ_MAIL_NOT_ACCEPT = -750,		// 읽지 못하는 메일 요청
	ERROR_NOT_RIDDLE_MAI = -751,			// 수수께끼 퀴즈 우편이 아닐 때
	ERROR_NOT_FOUND_RIDDLE_FROM_MAI = -752,	// 우편에서 경기 정보를 찾지 못했을 때
	ERROR_NOT_MATCHED_RIDDLE_DUNGEON = -753,// 던전에 입장할 레벨이 되지 못했을 때
	ERROR_NOT_REFUND_WINNING_RIDDLE = -754,// 상품을 다 수령하지 못함 (반복 요청시)
	ERROR_NOT_FOUND_RECOVERABLE_RIDDLE = -755,// 이전경기 결과 참조 참조
	ERROR_ALREADY_RECOVERY_RIDDLE = -756,	// 회복해야할 수수께끼가 존재함
	//8xx worldboss
	ERROR_INFINITY_NOT_MATCH_MONTH = -801, //무한도전 년월 불일치
	ERROR_WORLDBOSS_CHECK_TIME = -850,		//월드보스 시간 체크
	ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO = -851,	//월드보스 팀정의 Cycle 불일치
	ERROR_WORLDBOSS_NOT_FOUND_MY_TEAM = -852,		//월드보스 팀 정보 없음
	ERROR_WORLDBOSS_SHIP_NOT_ENOUGH_HP = -853,	//클리어 불가능
	ERROR_WORLDBOSS_SHIP_LEVEL_OVER = -854,	//레벨 초과
	ERROR_WORLDBOSS_DIFF_DUNGEON_CODE = -855,	//던전코드 불일치
	ERROR_WORLDBOSS_TODAY_WORK_OVER = -856,	//오늘 자원 더 이상 옮길 수 없음
	ERROR_WORLDBOSS_ALREADY_RESCUE_REQUEST = -857,	// 이미 구출 요청 보냄
	ERROR_WORLDBOSS_ALREADY_RESCUED = -858,	//이미 구출 받음
	ERROR_WORLDBOSS_REPAIR_DATE_WRONG = -859, // 배 수리 날짜 (금,토,일)
	ERROR_WORLDBOSS_REPAIR_UNABLE = -860,		//이미 배를 수리했으므로 수리 불가
	ERROR_WORLDBOSS_REPAIR_START = -861, //이미 수리가 진행중이므로 불가
	ERROR_WORLDBOSS_NO_REWARDS = -862,		// 보상 없음
	ERROR_WORLDBOSS_ROWING_UNABLE = -863,	// 클리어 이전이므로 노젓기 불가능
	ERROR_WORLDBOSS_DUNGEON_UNABLE = -864, //던전 클리어 불가능
	ERROR_WORLDBOSS_ALREADY_EVENT = -865,	//이미 존재함
	ERROR_WORLDBOSS_CHANGED_DAY = -866,	//날짜 바뀜
	ERROR_WORLDBOSS_WRECK_SAVIOR = -867,  //파괴된 배의 생존자 구출
	ERROR_WORLDBOSS_DEFAULT_MESSAGE = -868, //월드보스 디폴트 메시지
	//9xx guild
	ERROR_GUILD_ALREADY_JOINED = -900,	//이미 길드에 존재함
	ERROR_GUILD_CHEKED_SLANG = -901,	//욕검출
	ERROR_GUILD_EXIST_NAME = -902, //이미 존재하는 길드명
	ERROR_GUILD_NEED_GOLD = -903, //길드 생성 금액 부족
	ERROR_GUILD_NOT_AUTH = -904, //길드 명령 권한 없음
	ERROR_GUILD_NOT_ALLOWED	= -905,	//가입신청 불가능
	ERROR_GUILD_CANNOT_JOIN	= -906,	//가입상태 불가
	ERROR_GUILD_OVER_MAX = -907, //한계 인원 초과
	ERROR_GUILD_FUNCTION_ERROR = -908,	//사용 불가능 명령 (DB 에러)
	ERROR_GUILD_CANNOT_EXIT = -909,	//탈퇴 불가 길드(정상 상태 아님)
	ERROR_GUILD_NEED_TIME = -910,	//탈퇴 소요시간 남음
	ERROR_GUILD_CANNOT_FIND_GUILD	= -911,// 길드원이 존재하지 않음
	ERROR_GUILD_NOT_MEMBER = -912,	//길드원이 아님
	ERROR_GUILD_NOT_EXPEL_ME = -913, //추방불가
	ERROR_GUILD_NOT_CLEAR_STAGE	= -914,	//클리어할 수 없는 스테이지
	ERROR_GUILD_NOT_OUR_GUILD = -915,	//우리 길드가 아님
	ERROR_GUILD_NOT_NORMAL = -916,	//정상 길드가 아님
	ERROR_GUILD_NOT_EXIST	= -917,	//존재하지 않는 길드
	ERROR_GUILD_CANNOT_DESTROY	= -918, //해체 불가능 (길드 명령 오류)
	ERROR_GUILD_CLOSE_GUILD = -919, //폐지 중인 길드임
	ERROR_GUILD_CLOSE_GUILD_BY_NK = -920,	//폐지된 길드이므로 가입 불가
	ERROR_GUILD_CANNOT_RECEIVE	= -921, // 수령 불가능
	ERROR_GUILD_OVERTIME_RECEIVE	= -923,	// 수령 가능 시간이 지나버림
	ERROR_GUILD_CANNOT_UNREGISTER	= -924,	// 등록해지 불가능
	ERROR_GUILD_UNREGISTER_USER	= -925,	// 이미 등록해지함
	ERROR_GUILD_MAX_OVER		= -926,//가입인원 정한계 초과
	ERROR_GUILD_NO_KEY = -927,	//길드원이 보유한 용병 키 오류
	ERROR_GUILD_NO_MY_GUILD	= -928,
	ERROR_GUILD_ALREAY_USE_MEMBER = -929,	//이미 사용중인 용병
	ERROR_GUILD_DIFF_DUNGEON_CODE	= -930,//길드스테이지 던전코드 불일치
	ERROR_GUILD_CANNOT_HIRE_ME	= -931,//자기 자신을 고용할 수 없습니다
	ERROR_GUILD_NOT_ALL_CLEAR	= -932,//모든 던전 클리어를 해야 레이드 참여가 가능합니다
	ERROR_GUILD_CANNOT_ENTER_RAID	= -933,//레이드 참여가 불가능합니다
	ERROR_GUILD_ALREADY_RECEIVED = -934,//일일 + 주간 보상 상자 지급 상태다
	ERROR_GUILD_CHECK_TIME = -935,	//길드 보상 처리 불가능한 시간
	ERROR_GUILD_REWARD_MORE_TIME = -936,//열리지 않은 시간
	ERROR_GUILD_NO_ONE_RECEIVE = -937,	//보상할 인원 없음
	ERROR_GUILD_NO_DAILY_RANK = -938,	//일일 랭킹 정보가 없음
	ERROR_GUILD_NO_WEEKLY_RANK = -939,	//주간 랭킹 정보가 없음
	ERROR_GUILD_HIRED_NOT_MATCHED	= -940,//용병 정보가 다릅니다(과거 길드원 용병)
	// GLOBAL OTHER ERROR CODE
	ERROR_DEFENCE_WAVE_CLEAR	= -650, //진입 불가 전투행위
	ERROR_ARENA_CHECK_TIME		= -660, //개방시간 아님
	ERROR_ARENA_HAS_NOT_ATTACK_TEAM	= -661, //공격덱 없음
	ERROR_ARENA_DIFFERENT_WEEK	= -662, //날짜 바뀜(주간)
	ERROR_ARENA_NO_ONE_MATCH = -663, //대전 매칭 상대 없음
	// System Error
	ERROR_SYSTEM = -1000,			// 알 수 없는 에러
	ERROR_EMPTY_PARAM = -1001,		// 파라미터가 비어있을 경우
	ERROR_EMPTY_ACCOUNT = -1002,	// 계정 없음
	ERROR_CREATURE_CODE = -1003,	// 잘못된 입력 값
	ERROR_REQUEST_COUNT = -1004,	// 잘못된 전송 횟수
	ERROR_CRS_SKILL_EXP = -1005,	// Crs 스킬 경험치 업데이트 에러
	ERROR_NOT_FOUND_CMD = -1006,	// 해당하는 cmd를 찾지 못했을경우
	ERROR_NOT_FOUND_LORD = -1007,	// 해당 아이디를 가진 유저를 찾지 못했을 경우
	ERROR_SHORT_TIME = -1008,		// 10초 이내 클리어
	ERROR_NOT_FOUND_SYSTEM_TABLE = -1009,	// 제네릭에 맞지 않는 데이터타입 입력
	ERROR_RESERVE_ERROR = -1010,	// 베이스 장비를 보석으로 파괴한 이레적인 행위
	ERROR_PACKET_NO_WRONG = -1011,		// 잘못된 패킷 번호
	ERROR_SYSTEM_WAIT = -1012,		// 이미 동시처리 되는 값이 있을때 그 처리가 끝날때까지 에러리턴
	ERROR_NOT_GAME_MASTER = -1100,
	ERROR_NPA_TOKEN_FAIL = -1102, //NPA 로그인 토큰 인증 실패
	ERROR_VERSION_CHECK_FAIL = -1500,	// 버젼 맞지 않음
	ERROR_XIGN_CODE_FAIL = -1501,		// 사이넘 폰 메모리 감지
	// DB CODE
	ERROR_DB = -2000,	// DB 에러
	ERROR_COMMIT = -2001,		// DB Commit Error
	ERROR_TOO_MANY_ACCOUNT = -2002,	// 너무 많은 계정 생성
	ERROR_FILED_ERROR = -2003,		// 필드를 찾을 수 없음
	ERROR_NOT_PLAYER_CREATURE	= -2004, //플레이어가 소유한 몬스터가 아님
	ERROR_NOT_FOUND_SYSTEM	= -2005, //DB상에 시스템 플래그 존재하지 않음
	ERROR_MAX_MONSTER_OVER = -2006,		//최대 몬스터 보유수 초과
	ERROR_DG_MONSTER_OVER = -2007,
	// NPLATFORM CODE
	ERROR_NPA_LOGIN_FAIL = -3000,	// Npa Login Fail
	ERROR_NPA_NICKNAME_EXIST_ALREADY = -3001,	// Npa Nick Name Exist Already
	ERROR_NPA_SPACE_IN_NICKNAME = -3002,	// Space in Nick
	// IAP CODE
	ERROR_BILLING_IAP_SERVER_ERROR = -3100,		// IAP 서버 공용 에러
	ERROR_BILLING_VERIFY_FAIL = -3101,			// 영수증 검증 실패 이때부터 신용정지까지
	ERROR_BILLING_USED = -3102,					// 영수증 도용 : 이미 다른사용자가 사용했던 영수증
	ERROR_BILLING_CANCELED = -3103,				// Google 결제 취소 영수증
	ERROR_BILLING_REFUNDED = -3104,				// 환불받은 영수증
	ERROR_BILLING_ALTERED = -3105,				// 영수증 내용 수정됨.
	// Manager Custom Error
	ERROR_RESTRICTION = -4000,		// 제제된 유저
	ERROR_UNREGISTER = -4001,		// 탈퇴한 유저
	ERROR_BAN_BOARD = -4002,		// 게시판 제한 유저
	ERROR_BAN_CHAT = -4003,			// 채팅 제한 유저
	ERROR_RESTRICTION_USER = -4004,	// 게임 사용 제한된 유저
	ERROR_MANAGER_USER = -4005,		// 매지저 유저
	ERROR_ANTI_ADDICTION_LOGIN_TIME_OUT = -4006,	//셧다운제에 걸림
	ERROR_ANTI_ADDICITON_ERROR_TIME_LOGIN = -4007,			// 잘못된 시간대 로그매
	ERROR_GUEST_LOGIN_TIME_OUT	= -4008,		// 게스트 사용자 시간 초과관련
	// FLASK ERROR
	ERROR_FLASK_TOO_LOW	= -700,	// 플라스크 최대 등급
	ERROR_FLASK_ALL_USED = -701,	// 플라스크 모든 버섯 사용가능
	ERROR_FLASK_NOT_ABLE = -702,	// 플라스크를 강화할 수 없는 상태
	ERROR_NOT_ENOUGH_ITEMS = -703,	// 아이템이 부족한 상태
	// SERVER ERROR
	ERROR_REDIS_DISCONNECT = -10000,	//REDIS Disconnect

	// CBT
	ERROR_UNDER_CONSTRUCTION	= -5000, //진행 중 안내
	ERROR_CLOSE_CBT	=	-5001, //1단계 CBT 종료
	// Bingo Error
	ERROR_BINGO_NOT_ACTIVE = -1600,		// 빙고판 시작 불가
	ERROR_BINGO_SPECIAL_AFTER_NORMAL = -1601,	// 스페셜 보드 후 노말 보드 시작시도함.
	ERROR_BINGO_FULL_PRINT = -1602,				// 완성된 빙고판
	// Event Online Time Error
	ERROR_EVENT_ONLINE_ALEADY_RESET = -1700,	// 이미 초기화 pass
	ERROR_EVENT_ONLINE_ALEADY_REWARD = -1701,	// 이벤트 수령 불가
	ERROR_EVENT_ONLINE_REWARD_EMPTY = -1702,	// 이벤트 수령 Row 비어 있음
	ERROR_EVENT_ONLINE_TIME_UNVALIDATE	= -1703, // 접속시간이 5분미만(실패 날림)

	//1800 Level up event error
	ERROR_EVENT_LEVELUP_LOW_LEVEL = -1800,		//이벤트 진행 최소 레벨
	ERROR_EVENT_LEVELUP_ALEADY_REWARD = -1801,
	/// <summary>
	/// This is the lowest value in the enum (-20000). Its magnitude is close to the positive client
	/// code 20002, so always compare these codes with their sign.
	/// </summary>
	ERROR_CREATURE_LEVEL_MAX = -20000,
}
/// 이벤트 컨트롤 타입
/// 
/// TimeAndReward , DungeonOff, Aill Self 종료 버튼
/// Reward 만 있는 경우
public enum EventControlType
{
    /// <summary>
    /// DungeonOff is -1, so default(EventControlType) is TimeAndReward (0), not DungeonOff.
    /// </summary>
    DungeonOff		=	-1,
    TimeAndReward	=	0,	
    Reward			=	1,
}

/// <summary>
/// The delegate takes no arguments and returns nothing, so any data a handler needs must be
/// captured when it is created.
/// </summary>
public delegate void EventHandlerFunction();

#region Sound

public enum EventSoundType
{
    /// <summary>
    /// None is -1, so a zero-initialized field means PlayFiveStars, not silence. Assign None
    /// explicitly when no sound is wanted.
    /// </summary>
    None			=	-1,
    PlayFiveStars	=	0,
    ScenarioManaRelease	=	1,
}
#endregion

/// <summary>
/// Values rise from Past (0) to Future (4) in declaration order. Any numeric comparison of these
/// depends on that order, so add new members at the end.
/// </summary>
public enum EventTimeLineType
{
    Past	=	0,
    Operating = 1,
    Today = 2,
    Tommorow = 3,
    Future = 4,
}
public enum ExpeditionArtifactType
{
    /// <summary>
    /// None is -1 and the first artifact is 1, so 0, which is default(ExpeditionArtifactType),
    /// names no member. The members count on from 1: OldCoin is 4, SealedMagicBoock 5 and Max 6, so
    /// running from 1 up to but not including Max visits all five artifacts.
    /// </summary>
    None = -1,
    GiantGemstone = 1,
    GoldenPeerie,
    OldSword,
    OldCoin,
    SealedMagicBoock,
    Max
}
public enum ExpeditionEvent
{
    SetMercenary,
    Start,
    Reward,
    Finish,
    LevelUp,
    DiscoverArtifact,
    UpdateRegionInfo,
    GetMercenary,
}
public enum ExpeditionMenuTransferType
{
    /// <summary>
    /// None is last (3), so a default value means FromExpeditionToMainLobby rather than no
    /// transfer.
    /// </summary>
    FromExpeditionToMainLobby,
    FromExpeditionToWorldBossLobby,
	FromExpeditionToAchievement,
	None,
}
public enum ExpeditionStatus
{
    None,
    Lock,
    Working,
    ArtifactWorking,
    Finish,
}
public enum ExpeditionTabType
{
    ExpeditionLevel,
    ExpeditionList,
    RegionReward,
    Mercenary,
}
/// <summary>
/// None (0) marks a failed search. Up to Right are 1-4 (orthogonal) and LeftUp to RightDown are 5-8
/// (diagonal), so dir &gt;= LeftUp selects exactly the diagonals while the order is kept.
/// </summary>
public enum FindDirType
{
	None	= 0,	//실패.
	Up			,	//위쪽은 1번
	Down		,   //아래	  2번
	Left		,	//왼쪽
	Right		,	//오른쪽
	LeftUp		,	//왼쪽위   5번부터... wide3에서
	RightUp		,	//오른위
	LeftDown	,	//왼아래
	RightDown	,	//오아래 8번
}
/// <summary>
/// There is no access modifier, so this enum is internal and cannot appear in the signature of a
/// public member of a public type. It is byte-based: Ascend is 0 and Descend 1.
/// </summary>
enum FindPatternSkill : byte
{
	Ascend	=0,
	Descend
}
/// <summary>
/// This is a value type. default gives type 0 and grade 0, and each assignment copies both fields,
/// so changing a copy leaves the original unchanged.
/// </summary>
public struct FindSetItemData
{
	public byte type;
	public int grade;

}
public enum FindShapeType
{
	/// <summary>
	/// None (0) is also the default. The shapes run from All (1) to WideCross5 (13), and the four
	/// OneSide variants take 7-10.
	/// </summary>
	None			= 0,	//아무 도형도 선택된 것이 없습니다.
	All				,		//전관 : 판 전체를 진행하는 것이죠
	Diamond			,		//마름 : 가까운 마름 모
	Cross			,		//십자가 : 가까운 십자
	XCross			,		//Ｘ자 형
	Square			,		//사각형 : 가로 세로 8개 사각형
	Bearing			,		//베어링 : 빈 칸으로 건너 뛰어서...
	OneSideLeft		,		//일자 왼쪽
	OneSideRight	,		//일자 오른쪽
	OneSideUp		,		//일자 위쪽
	OneSideDown		,		//일자 아래쪽
	Fan				,		//부채꼴입니다. 보통은 중급이상에
	WideCross3		,		//wide 3
	WideCross5		,		//wide 5
}




public enum FirstRewardKind
{
    /// <summary>
    /// Max (4) equals the number of reward kinds above it, so it can size a per-kind array. Add new
    /// kinds before it to keep that true.
    /// </summary>
    Gold			=	0,
    MansStone		=	1,
    Cash			=	2,
    Creature		=	3,
    Max				=	4,
}


public enum FontType
{
    NGUI = 0,
    Unity,
}


public enum ForsterMenuType
{
	/// <summary>
	/// None is last (6), so default(ForsterMenuType) is DungeonBoard. A "no menu" state has to be
	/// set explicitly.
	/// </summary>
	DungeonBoard	= 0,
	Potentail		,
	EXPCompose		,
	Rebirth			,
	EquipSet		,
	EquipGradeUP	,
	None			,
}

public enum FriendEventType
{
    VisitFriend = 0,
    LeaveFriend,
    RemoveFriend,
    UpdateGameList,
    UpdateSearchList,
    UpdateMakeFriendList,
    AcceptFriend,
    RefuseFriend,
    ConfirmAskRecommendUser,
    UpdateMaxGameFriendCount,
    RequestBeFriend,
    SearchOtherLord,
    SendFriendshipPoint,
	SendFriendshipPointAll,
}

public enum FriendMenuTransferType
{
    None,
    FriendMenuToLobby,
    FriendMenuToPVPMenu,
	ExpeditionOrganizer,
}

public enum FriendMenuType
{
    GameFriend = 0,
    FindFriend = 1,
    MakeFriend = 2,
}
public enum FriendSortType
{
	/// <summary>
	/// None is last (12), so default(FriendSortType) is Add, not an unsorted state.
	/// </summary>
	Add,
	DecreaseGrade,
	IncreaseGrade,
	LastLoginTime,
	Name,
	Rock,       //이하 가위바위보
	Scissor,
	Paper,
	Power,
	GuildRaidRecommend,
	PowerDesc,
	PowerAsc,
	None,
};
public enum FriendType
{
    /// <summary>
    /// Count (5) equals the number of friend kinds above it. New kinds go before it so that it
    /// stays a valid count.
    /// </summary>
    Game,
    Search,
    MakeFriend,
	DungeonRecommendMercenary,
	GuildMemberMercenary,
    Count,
};

public enum GADBannerSize
{
    /// <summary>
    /// Sizes start at 1, so 0, the default, is not a valid banner size.
    /// </summary>
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5,
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS = 0,
    RESOLUTION_FAILURE = 1,
    RESOLUTION_INVALID_PRODUCT = 2,
    RESOLUTION_CANCELLED = 3,
}


public enum GAFResourcesFormat
{
    SD = 0,
    HD = 1,
}
public enum GAFWrapMode
{
    Once = 0,
    Loop = 1,
}

public enum GCBoardTimeSpan
{
    /// <summary>
    /// These share their numbers with GPBoardTimeSpan (TODAY 0, WEEK 1, ALL_TIME 2), so a cast
    /// between the two through int keeps the meaning.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0,
}

public enum GCCollectionType
{
    /// <summary>
    /// Mind the mismatch with GPCollectionType: here GLOBAL is 1 and FRIENDS 0, there GLOBAL is 0
    /// and FRIENDS 1. Converting one to the other by an int cast swaps the two, so map them by
    /// name.
    /// </summary>
    GLOBAL = 1,
    FRIENDS = 0,
}

public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2,
}

public enum GPAchievementType
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1,
}

public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0,
}

public enum GPCollectionType
{
    /// <summary>
    /// These values are the reverse of GCCollectionType's (GLOBAL 1, FRIENDS 0), so do not cast
    /// between the two.
    /// </summary>
    GLOBAL = 0,
    FRIENDS = 1,
}

public enum GPConnectionState
{
    /// <summary>
    /// The values rise as the connection advances, and the default is STATE_UNCONFIGURED.
    /// </summary>
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED = 1,
    STATE_CONNECTING = 2,
    STATE_CONNECTED = 3,
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2,
}

public enum GPLogLevel
{
    /// <summary>
    /// The levels rise with severity, so a threshold test such as level &gt;= WARNING keeps
    /// warnings and errors.
    /// </summary>
    VERBOSE = 0,
    INFO = 1,
	WARNING = 2,
    ERROR = 3,
}

public enum GP_AppStateStatusCodes
{
    /// <summary>
    /// The numbers are not contiguous: 8-13 and 16-1999 are unused. An unlisted status cast from
    /// int gives an unnamed value.
    /// </summary>
    STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}

public enum GP_GamesActivityResultCodes
{
    /// <summary>
    /// RESULT_OK is -1 and RESULT_CANCELED is 0, so a default-initialized result reads as
    /// cancelled. Test success by equality with RESULT_OK, not by sign or by being non-zero.
    /// </summary>
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    RESULT_LEFT_ROOM = 10005,
    RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
    RESULT_INVALID_ROOM = 10008,
}
