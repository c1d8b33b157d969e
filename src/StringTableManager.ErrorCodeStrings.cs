/*
 * Turns an ErrorCodes value, typically a failure reported by the game server or the network layer,
 * into display text for the player. One static method does all of it with a single switch: each
 * case returns one localized entry, looked up by a fixed numeric id through GetStringAtValue, or a
 * named ClientMessageDefine entry through StringTableDefineManager. A few cases return fixed
 * literal text, or join two entries. No state is read or kept, so callers can use it at any time
 * without an instance, provided the string tables those lookups rely on can answer.
 */
using UnityEngine;

using StringTableData;
using Ionic.Zlib;

public partial class StringTableManager : ScriptableObject
{
	// 스트링 테이블에서 문자열 가져오기
	// 에러 코드에 대한 문자열을 출력합니다.
	public static string GetString(ErrorCodes errorCode)
	{
		// Every case ends in its own return, so no case falls through and their order has no
		// effect on the result. The C# compiler rejects two labels with the same constant value,
		// so each ErrorCodes value has at most one case. A new enum member that shares its
		// underlying value with one already listed will not compile here. Codes with no case fall
		// through to the default branch at the end.
		switch(errorCode)
		{
		// Both network failure codes and the default branch use the same
		// ClientMessageDefine.InternetIsNotConnected entry. A connection drop, a lost connection
		// and any unmapped server code therefore show the same text, and a caller cannot tell them
		// apart from the string alone.
		case ErrorCodes.ERROR_NOT_CONNECTED_NETWORK:	// 911 : 서버 연결에 실패했습니다. 인터넷 연결을 확인해주세요.
			// Unlike most cases, this one goes through StringTableDefineManager with a symbolic
			// define rather than a raw id. The text then depends on how that manager resolves the
			// define, not on an id kept in this file.
			return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
		case ErrorCodes.ERROR_LOST_NETWORK_CONNECT:	// 912 : 서버와 연결이 끊어졌습니다. 인터넷 연결을 확인해주세요.
			return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
		case ErrorCodes.ERROR_OUT_OF_SERVICE:	// 913 : 서비스 시간이 아닙니다.
			// From here on, most cases pass a literal integer id to GetStringAtValue. That call is
			// unqualified inside a static method, so it must resolve to a static member of this
			// class or a base class. Each id must exist in the loaded table for the text to
			// appear; the ids are only keys and carry no meaning in this code.
			return GetStringAtValue( 29252 );			
		case ErrorCodes.ERROR_INVALID_PACKET:	// 916 : 패킷 오류가 발생하였습니다.
			return GetStringAtValue( 29273 );			
		case ErrorCodes.ERROR_MISSING_ERROR_CODE:	// 917 : 서버 처리 오류가 발생하였습니다.
			return GetStringAtValue( 29457 );			
		// Account and nickname failures start a long run of cases. Each maps one code to one id,
		// and no other logic is involved. To change a message, edit the id here or the table entry
		// it points to.
		case ErrorCodes.ERROR_ALREADY_ACCOUNT:	//2050://이미 계정이 존재합니다.
			return GetStringAtValue( 28674 );
		case ErrorCodes.ERROR_ALREADY_HAS_NICK : //2051://이미 닉네임이 존재합니다.
			return GetStringAtValue( 28675 );			
		case ErrorCodes.ERROR_EMAIL_CHECK:	//2052://이미 가입된 메일 계정 있습니다.
			return GetStringAtValue( 28676 );
		case ErrorCodes.ERROR_NOT_FOUND_ACCOUNT:	//2053://가입된 계정이 없습니다.
			return GetStringAtValue( 28677 );
		case ErrorCodes.ERROR_WRONG_PASSWORD:	//2054://잘못된 패스워드 입니다.
			return GetStringAtValue( 28678 );			
		case ErrorCodes.ERROR_WRONG_ACCOUNT_TYPE:	//2055
			return GetStringAtValue( 28679 );			
		case ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE:	//2056://존재하지 않는 크리쳐 정보 입니다.
			return GetStringAtValue( 28680 );
		case ErrorCodes.ERROR_NOT_FOUND_MONSTER_CODE:	//2057://존재하지 않는 괴물 정보 입니다.
			return GetStringAtValue( 28681 );			
		// Creature and monster progression errors continue the one-code-to-one-id pattern. Reading
		// the code names together with their ids helps when moving a message, because the ids are
		// not assigned in any order that this method checks.
		case ErrorCodes.ERROR_CREATURE_SAME_IDX : //2064://서로 같은 애들임 온라인은 재료에 자기랑 같은 종류의 크리쳐를 요구함
			return GetStringAtValue( 28688 );			
		case ErrorCodes.ERROR_MAX_GRADE_UP : //2065://이미 최대 등급이 됨 
			return GetStringAtValue( 28689 );
		case ErrorCodes.ERROR_NOT_FOUND_CREATURE_IDX : //2066://서버에 크리쳐 정보 없음 새로고침 해보자!
			return GetStringAtValue( 28690 );			
		case ErrorCodes.ERROR_NOT_MONSTER : //2068://등급 강화 재료는 몬스터 타입이여야 함.
			return GetStringAtValue( 28692 );
		case ErrorCodes.ERROR_CREATURE_LEVEL_LOW : //2069://레벨 부족
			return GetStringAtValue( 28693 );			
		case ErrorCodes.ERROR_NOT_FOUND_MONSTER_IDX : //2070://서버에 몬스터 정보 없음 새로고침 해보자!
			return GetStringAtValue( 28694 );
		case ErrorCodes.ERROR_NOT_FOUND_MASTERY : //2071://마스터리에 정보가 없음
			return GetStringAtValue( 28695 );
		case ErrorCodes.ERROR_LORD_LEVEL_LOW : //2072://로드 레벨 낮음
			return GetStringAtValue( 28696 );
		case ErrorCodes.ERROR_NOT_OPEN_COLUMN : //2073://마스터리 슬롯 개방 안됨
			return GetStringAtValue( 28697 );
		case ErrorCodes.ERROR_MASTERY_COUNT_OVER: //2080://마스터리 슬롯 체크
			return GetStringAtValue( 28704 );			
		case ErrorCodes.ERROR_CRS_UPDATE_EXP : //2081://경험치 체크
			return GetStringAtValue( 28705 );
		case ErrorCodes.ERROR_CRS_SKILL_LEVEL_OVER : //2082://스킬 레벨업 체크
			return GetStringAtValue( 28706 );
		case ErrorCodes.ERROR_FAIL_AUTH : //2025://인증 실패
			return GetStringAtValue( 28707 );
		case ErrorCodes.ERROR_NOT_FOUND_MAIL_SENDER : //2087://메일 Send 에러
			return GetStringAtValue( 28708 );
		case ErrorCodes.ERROR_NOT_FOUND_MAIL_RECEIVER : //2088://메일 Recv 에러
			return GetStringAtValue( 28709 );			
		case ErrorCodes.ERROR_FRIEND_ALREADY_ADD_REQ : //2089://이미 요청중인 유저 입니다.
			return GetStringAtValue( 28710 );
		case ErrorCodes.ERROR_NOT_FOUND_NICK_NAME : //2090://Nick 정보에 없음
			return GetStringAtValue( 28711 );
		case ErrorCodes.ERROR_SAME_LORD : //2091://로드 정보가 같음.
			return GetStringAtValue( 28712 );
		case ErrorCodes.ERROR_NOT_FOUND_GASHA_TABLE:	//2092
			return GetStringAtValue( 28713 );			
		case ErrorCodes.ERROR_NOT_ATTACK_MAIL : //2096://공격 메일이 아님
			return GetStringAtValue( 28720 );
		case ErrorCodes.ERROR_HAS_NOT_POTENTIAL : //2097://소유 하고 있지 않은 잠재능력을 착용했다
			return GetStringAtValue( 28721 );
		case ErrorCodes.ERROR_ENOUGH_GRADE : //2098://등급업이 필요없음
			return GetStringAtValue( 28722 );
		case ErrorCodes.ERROR_NOT_FOUND_EQUIP : //2099://착용장비 정보가 없음
			return GetStringAtValue( 28723 );
		case ErrorCodes.ERROR_NOT_FOUND_BASE_EQUIP : //2100://등급업에 필요한 베이스 장비가 없음
			return GetStringAtValue( 28724 );
		case ErrorCodes.ERROR_NOT_FOUND_STUFF_EQUIP : //2101://등급업에 필요한 스터프 장비가 없음
			return GetStringAtValue( 28725 );
		case ErrorCodes.ERROR_GRADE_UP_OVER : //2102://이미 최대등급임
			return GetStringAtValue( 28726 );
		// This case has no trailing code comment, and its id sits apart from the surrounding run.
		// It is still an ordinary single lookup like its neighbours.
		case ErrorCodes.ERROR_NOT_FOUND_DUNGEON:
			return GetStringAtValue( 29333 );					
		case ErrorCodes.ERROR_NOT_ENOUGH_GOLD: //2103:	골드가 모자람
			return GetStringAtValue( 28727 );
		case ErrorCodes.ERROR_NOT_ENOUGH_JEWELRY: //2104:	보석이 모자람
			return GetStringAtValue( 28728 );
		case ErrorCodes.ERROR_NOT_ENOUGH_LORD_POINT: //2105:	로드 포인트가 모자람
			return GetStringAtValue( 28729 );
		// The stamina shortage uses its own id. Other shortages later in the switch, such as the
		// shop and PvP stamina cases, point to different ids, so changing one message leaves the
		// others as they are.
		case ErrorCodes.ERROR_NOT_ENOUGH_STAMINA:	//2153://스테미너 모자람
			return GetStringAtValue( 29190 );			
		case ErrorCodes.ERROR_CRS_NOT_SAME_TYPE : //2112: 같은 CreatureType이 아님
			return GetStringAtValue( 28736 );			
		case ErrorCodes.ERROR_NOT_CREATURE : //2113: 크리쳐오브젝트가 아님
			return GetStringAtValue( 28737 );			
		case ErrorCodes.ERROR_NOT_FOUND_ITEM : //2114://존재하지 않는 아이템 입니다.
			return GetStringAtValue( 29191 );
		case ErrorCodes.ERROR_NEED_MORE_TOTAL_POINT : //2115:// 능력치가 부족합니다.
			return GetStringAtValue( 28738 );
		case ErrorCodes.ERROR_PREV_STAGE_CLEAR_FIRST:	//2167
			return GetStringAtValue( 28791 );			
		case ErrorCodes.ERROR_NO_MAX_USE_GRADE_EQUIP_BASE : //2568: 베이스 장비는 Max숫자만 표기
			return GetStringAtValue( 28792 );			
		case ErrorCodes.ERROR_NO_MAX_USE_GRADE_EQUIP_STUFF : //2569: Stuff 장비는 Max숫자만 표기
			return GetStringAtValue( 28793 );
		// The trailing notes on this case and the next give hexadecimal codes, while most others
		// give decimal ones. The switch itself matches on the enum member, so neither notation
		// affects which case runs.
		case ErrorCodes.ERROR_ALREADY_MAX_GRADE: //	 0x0802 체크
			return GetStringAtValue( 28800 );
		case ErrorCodes.ERROR_NOT_SAME_GRADE: //  0x0803 체크
			return GetStringAtValue( 28801 );			
		case ErrorCodes.ERROR_GRADEUP_ATTACK_CREATURE:	//2564://공격부대로 편성되어 있는 크리쳐로등급업 할수 없습니다
			return GetStringAtValue( 28802 );			
		case ErrorCodes.ERROR_ATTACK_TEAM_SAME_CODE: //2572: 공격부대내에 같은코드가 있음
			return GetStringAtValue( 28803 );
		case ErrorCodes.ERROR_SHORT_TIME: //2576: 예약시간이 너무 짧음
			return GetStringAtValue( 28804 );
		case ErrorCodes.ERROR_NOT_FOUND_SYSTEM_TABLE:
			return GetStringAtValue( 29334 );					
		case ErrorCodes.ERROR_NOT_FOUND_CRS_PERMISSION : //2577: 크리쳐 특수기가 없음
			return GetStringAtValue( 28806 );
		case ErrorCodes.ERROR_ALREADY_HAS_CREATURE : //2578: 이미 가지고 있는 크리쳐임
			return GetStringAtValue( 28807 );			
		case ErrorCodes.ERROR_JOB_LEVEL_LOW : //2579: 직업 레벨이 낮음
			return GetStringAtValue( 28808 );
		case ErrorCodes.ERROR_NOT_FOUND_STUFF_MONSTER : //2580: 재료몬스터가 없음
			return GetStringAtValue( 28809 );
		case ErrorCodes.ERROR_ALREADY_CLEAR_SUB_MISSION : //2816: 이미 완료한 서브 미션임
			return GetStringAtValue( 28816 );
		case ErrorCodes.ERROR_NOT_FOUND_POTENTIAL : //2817: 잠재 능력이 없음
			return GetStringAtValue( 28817 );			
		case ErrorCodes.ERROR_MONSTER_INVEN_FULL : //2818 : 몬스터 인벤이 꽉참
			return GetStringAtValue( 28818 );			
		case ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL : //2819 : 장비 인벤이 꽉참
			return GetStringAtValue( 28819 );
		// 룬 인벤토리
		case ErrorCodes.ERROR_RUNE_INVEN_FULL : //	 0x0A63 체크
			// The rune inventory case sits among the other full-inventory cases but uses an id far
			// from theirs. Changing the item, equipment or monster inventory messages will not
			// change this one.
			return GetStringAtValue( 9571 );            
		case ErrorCodes.ERROR_ITEM_INVEN_FULL : //2820 : 아이템 인벤이 꽉참
			return GetStringAtValue( 28820 );
		case ErrorCodes.ERROR_ALREADY_MAX_ENCHANT : //2821: 이미 만강
			return GetStringAtValue( 28821 );			
		case ErrorCodes.ERROR_NOT_FOUND_STUFF_CREATURE : //2822 : 재료 크리쳐가 없음
			return GetStringAtValue( 28822 );
		case ErrorCodes.ERROR_ALREADY_RECV_SUB_STORY_REWARD : //2823 : 이미 보상을 받음
			return GetStringAtValue( 28823 );
		case ErrorCodes.ERROR_DID_NOT_READ_SUB_STORY : //2824 : 읽지 않았음
			return GetStringAtValue( 28824 );			
		case ErrorCodes.ERROR_NOT_ENOUGH_MANASTONE : //2825 : 마나스톤 없음
			return GetStringAtValue( 28825 );			
		case ErrorCodes.ERROR_NOT_ENOUGH_GIFT_FRIENDSHIP_POINT : //2921: 선물 포인트 부족
			return GetStringAtValue( 28928 );			
		case ErrorCodes.ERROR_NOT_ENOUGH_ITEM_COUNT : //2924: 아이템 갯수 부족
			return GetStringAtValue( 29280 );
		// The rebirth and friend-request limit cases below each map to their own id. Where
		// trailing notes on neighbouring cases repeat a number, the note has no effect; matching
		// is done only on the enum member named in the label.
		case ErrorCodes.ERROR_MAX_REBIRTH_COUNT : //2922: 최대 이상 네이션을 변경할 수 없음 
			return GetStringAtValue( 28930 );
		case ErrorCodes.ERROR_FRIEND_CANT_ADD_ME : //2923: 나는 친구 추가 목록에 추가 할 수 없음
			return GetStringAtValue( 28931 );
		case ErrorCodes.ERROR_FRIEND_ALREADY_HAS : //2924: 나한테 이미 있슴 
			return GetStringAtValue( 28932 );
		case ErrorCodes.ERROR_FRIEND_OVER_REQ_COUNT: //2925
			return GetStringAtValue( 28933 );
			
		case ErrorCodes.ERROR_FRIEND_OVER_COUNT : //2927: 최대 숫자 이상 가질 수 업슴
			return GetStringAtValue( 28934 );
		case ErrorCodes.ERROR_FRIEND_OVER_COUNT_FRIEND : //2936 상대방도 더 이상 친구를 추가 할 수 없다.
			return GetStringAtValue( 29335 );
		case ErrorCodes.ERROR_REGION_COUNT_OVER: //2928:  리전에 입장 가능한 던전이 가득찼습니다.
			return GetStringAtValue( 20758 );
		case ErrorCodes.ERROR_DUNGEON_COUNT_OVER : //2929:  던전 입장 가능 횟수가 남지 않았습니다
			return GetStringAtValue( 20759 );
			
		// The region permission and the energy and FP limit cases use a separate block of ids. The
		// soulgear cases that follow use yet another block.
		case ErrorCodes.ERROR_REGION_PERMISSION_ERROR: //2041
			return GetStringAtValue( 8536 );
		case ErrorCodes.ERROR_MAX_ENERGY_OVER : //2952:  에너지가 가득찼습니다.
			return GetStringAtValue( 8537 );					
		case ErrorCodes.ERROR_MAX_FP_OVER : //2960:  FP가 가득찼습니다.
			return GetStringAtValue( 8544 );								
		case ErrorCodes.ERROR_NOT_FOUND_SOULGEAR : //2961: 소울기어를 보유하고 있지 않습니다.
			return GetStringAtValue( 90913 );			
		case ErrorCodes.ERROR_SAME_SOULGEAR : //2962: 같은 소울 기어는 재료로 사용할 수 업습니다.
			return GetStringAtValue( 90914 );			
		case ErrorCodes.ERROR_ALREADY_HAS_SOULGEAR : //2963: 이미 소울기어를 장착하고 있습니다.
			return GetStringAtValue( 90915 );	
		case ErrorCodes.ERROR_FRIEND_NOT_FOUND : //2945: 친구가 아님
			return GetStringAtValue( 28935 );
		case ErrorCodes.ERROR_FRIEND_DELETE_MAX :
			return GetStringAtValue( 28936 );			
		case ErrorCodes.ERROR_MAIL_MAX_COUNT_OVER : //2937: 최대 숫자 이상 저장 할 수 없습니다
			return GetStringAtValue( 28937 );
			
		case ErrorCodes.ERROR_MAIL_CANT_SEND_TO_ME : //2944: 나에게 보낼 수 없슴
			return GetStringAtValue( 28944 );			
		// The mail and expedition cases interleave in this stretch. Each still returns exactly one
		// lookup, so reordering them changes nothing in behaviour.
		case ErrorCodes.ERROR_EXPEDITION_NOT_FOUND_MY_MERCENARY : //2945: 내 고용 캐릭터가 있는지 확인 해야함
			return GetStringAtValue( 28945 );
		case ErrorCodes.ERROR_MAIL_ALREADY_SEND :
			return GetStringAtValue( 28946 );			
		case ErrorCodes.ERROR_MAIL_NOT_FOUND_MAIL :
		// This return sits at a different indentation from its neighbours, but it belongs to the
		// case above, which it ends like any other.
		return GetStringAtValue( 29192 );
		case ErrorCodes.ERROR_MAIL_EXPIRED : //2946: 메일 기간 만료 
			return GetStringAtValue( 24937 );
		case ErrorCodes.ERROR_EXPEDITION_SAME_FRIEND : //2947: 원정대 나한테 보낼 수 없슴
			return GetStringAtValue( 28947 );
		case ErrorCodes.ERROR_EXPEDITION_ALREADY_START : //2948: 이미 원정대 시작함
			return GetStringAtValue( 28948 );
		case ErrorCodes.ERROR_EXPEDITION_ALREADY_USE : //2949: 이미 다른 원정대에서 고용중임
			return GetStringAtValue( 28949 );
		case ErrorCodes.ERROR_EXPEDITION_ALREADY_MY :
		return GetStringAtValue( 28950 );	
		case ErrorCodes.ERROR_EX_RESULT_NOT_FOUND : //2950: 받을 결과가 없음
			return GetStringAtValue( 28951 );
		case ErrorCodes.ERROR_EX_RESULT_NOT_TIME : //2951: 돌아오려면 제한 시간이 남음
			return GetStringAtValue( 28952 );
		case ErrorCodes.ERROR_FRIEND_ALREADY_REMOVED :
			return GetStringAtValue( 29281 );
			
		case ErrorCodes.ERROR_CANT_JOIN_EVENT_DUNGEON : //2953: 해당 계절 던전에 입장할수 없습니다
		return GetStringAtValue( 28953 );
			
		// The id used here, for a failed dungeon key, is also returned by three PvP cases further
		// down: the key mismatch, the already-received result and the creature matching failure.
		// Editing that one table entry changes the text for all four codes.
		case ErrorCodes.ERROR_DUNGEON_KEY_FAIL : //2960: 던전 입장 암호화 실패
			return GetStringAtValue( 28960 );
		case ErrorCodes.ERROR_ALREADY_RECV_REWARD : //2961: 이미 보상을 받음
			return GetStringAtValue( 28961 );			
		case ErrorCodes.ERROR_ALREADY_CLEAR_TUTORIAL : //2193: 이미 튜토리얼 완료
			return GetStringAtValue( 29193 );
		case ErrorCodes.ERROR_EQUIPMENT_NOT_MATCH_CRS_CODE : //2200: 소유 하지 않은 장비를 착용함
			return GetStringAtValue( 29200 );
		case ErrorCodes.ERROR_EQUIPMENT_DISABLE_EQUIP : //2201: 어떤 직업도 착용할 수없슴
			return GetStringAtValue( 29201 );			
		case ErrorCodes.ERROR_CANNOT_ONLY_USE_DEVIL_SOUL : //2202: 착용 불가능 악마의 영혼은 레벨이 0인 악마의 영혼만 착용 가능 합니다.
			return GetStringAtValue( 29202 );			
		case ErrorCodes.ERROR_ALREADY_UNLOCK_POTENTIAL : //2253: 이미 잠금을 함
			return GetStringAtValue( 29253 );
		case ErrorCodes.ERROR_CANT_USE_BASE_EQUIP : //2254 : 재료로 사용할 수 없는 혈통1유니크 장비 입니다.
			return GetStringAtValue( 29254 );
		case ErrorCodes.ERROR_ALREADY_USE_FRIEND : //2282: 내친구로 이미 사용하는 정보임면서 또 사용함
			return GetStringAtValue( 29282 );
		// This case is placed among ids in the 292xx range but returns an id in the 288xx range.
		// Where an entry sits in the switch says nothing about which id it uses.
		case ErrorCodes.ERROR_EQUIPMENT_ALREADY_EQUIP : //2578: 이미 장착된 Equipment 는 누군가 장착하려 하거나 장착 해제하려 할 수 없다
			return GetStringAtValue( 28805 );
		case ErrorCodes.ERROR_NOT_FOUND_COSTUME : //2284: 캐릭터의 옷이 존재하지 않음
			return GetStringAtValue( 29284 );			
		case ErrorCodes.ERROR_ALREADY_USE_REBORN_TICKET : //2285: 이미 다시 뽑기 티켓 사용함
			return GetStringAtValue( 29285 );
		case ErrorCodes.ERROR_NOT_SAME_QUALITY : //2286
			return GetStringAtValue( 29286 );
		case ErrorCodes.ERROR_NOT_MAX_ENCHANT : //2287: 강화수치가 부족합니다.
			return GetStringAtValue( 29287 );
		case ErrorCodes.ERROR_ALREADY_MAX_QUALITY : //2288: 더이상 혈통 강화가 불가능합니다.
			return GetStringAtValue( 29288 );
		case ErrorCodes.ERROR_SAME_EQUIPMENT : //2289: 강화대상과 강화재료로 같은 장비를 사용할 수 없습니다.
			// The same-equipment case returns an id outside the nearby numeric run, and the option
			// and lock cases that follow do the same. Check each id on its own when changing these
			// messages.
			return GetStringAtValue( 26960 );
		case ErrorCodes.ERROR_HAS_NOT_OPTION :
			return GetStringAtValue( 29336 );
		case ErrorCodes.ERROR_EQUIPMENT_HAS_LOCK : // 잠김 상태입니다
			return GetStringAtValue( 16438 );		
		case ErrorCodes.ERROR_EQUIPMENT_TRANSCEND_OVER_MAX : //2974: 초월은 5단계 까지만 됩니다.
			return GetStringAtValue( 98361 );			
		case ErrorCodes.ERROR_CREATURE_STAT_ABNORMAL :
			// This case and the next two return fixed literal strings instead of table lookups.
			// Their text does not change with the table's language, and editing the string table
			// will not affect them.
			return "Error Creature Stat - Plase Turn off and Turn on App";
        case ErrorCodes.ERROR_ALREADY_CLEAR_QUEST:
            return "이미 클리어한 퀘스트 입니다.";
        case ErrorCodes.ERROR_CLEAR_CONDITION:
            return "클리어 조건이 맞지 않습니다.";
			
			
		//2970
		case ErrorCodes.ERROR_PVP_HAS_UNDER_FIVE : //2970
			// The result is built from two lookups joined by a newline. For
			// ERROR_PVP_HAS_UNDER_FIVE the player sees the entry for 29203 on the first line and
			// the entry for 29460 on the second. The no-rewards case below appends the same second
			// line.
			return GetStringAtValue( 29203 ) + "\n"+ GetStringAtValue(29460);			
		case ErrorCodes.ERROR_PVP_NO_REWARDS : //2971
			return GetStringAtValue( 29204 ) + "\n" + GetStringAtValue(29460);			
		case ErrorCodes.ERROR_PVP_CHECK_TIME : //2972
			return GetStringAtValue( 29205 );			
		case ErrorCodes.ERROR_PVP_CANNOT_START : //2973
			return GetStringAtValue( 29206 );
		case ErrorCodes.ERROR_PVP_DIFF_KEY : //2974
			// This case and the already-received result case both return the same id as the
			// dungeon key failure. Giving either its own message needs a new id here, not an edit
			// of the shared entry.
			return GetStringAtValue( 28960 );
		case ErrorCodes.ERROR_PVP_ALREADY_REV_RESULT : //2975
			return GetStringAtValue( 28960 );			
		case ErrorCodes.ERROR_PVP_EMPTY_MY_POINT : //2976
			return GetStringAtValue( 29208 );
		case ErrorCodes.ERROR_PVP_NO_MORE_STAMINA : //2977
			return GetStringAtValue( 29209 );			
		case ErrorCodes.ERROR_PVP_INVALID_CREATURES : //2978
			return GetStringAtValue( 29216 );
		case ErrorCodes.ERROR_PVP_NO_HISTORY : //2979
			return GetStringAtValue( 29217 );
		case ErrorCodes.ERROR_PVP_NO_DATA_STAMINA : //2789
			return GetStringAtValue( 29219 );
		case ErrorCodes.ERROR_PVP_MATCHING_CREATURES : //2980
			return GetStringAtValue( 28960 );
		case ErrorCodes.ERROR_PVP_NO_ONE_MATCHING :
			// The no-one-matching case uses an id far outside the surrounding PvP range. It is
			// otherwise a plain single lookup.
			return GetStringAtValue( 65552 );	
		case ErrorCodes.ERROR_PVP_NOT_FOUND_USERS : //2666
			return GetStringAtValue( 29266 );
		case ErrorCodes.ERROR_PVP_NOT_FOUND_MY_TEAM : //2667
			return GetStringAtValue( 29267 );
		case ErrorCodes.ERROR_PVP_ALREADY_REV_REWARD : //2989 
			return GetStringAtValue( 29337 );
		case ErrorCodes.ERROR_PVP_ABUSE:
			// This case alone calls GetStringAtValue on StringTableDefineManager instead of the
			// unqualified method the other cases use. The id 4119 is resolved by that manager, not
			// by the lookup used elsewhere in this switch.
			return StringTableDefineManager.GetStringAtValue(4119) ;
		
		// 아레나 2989
		case ErrorCodes.ERROR_ARENA_CHECK_TIME : //2989
			// The arena cases use ids in their own range. The trailing code notes repeat the same
			// number on several of them, but only the enum member in each label decides which case
			// runs.
			return GetStringAtValue( 91012 );			
		case ErrorCodes.ERROR_ARENA_HAS_NOT_ATTACK_TEAM :
			return GetStringAtValue( 90969 );			
		case ErrorCodes.ERROR_ARENA_DIFFERENT_WEEK : //2989
			return GetStringAtValue( 91013 );			
		case ErrorCodes.ERROR_ARENA_NO_ONE_MATCH : //2990
			return GetStringAtValue( 91014 );
			
		//2222:
		case ErrorCodes.ERROR_BOARD_REPETITION: //2222
			// The board cases cover repeated posts, filtered words, empty posts and like or unlike
			// limits. Each returns one id.
			return GetStringAtValue( 29222 );
		case ErrorCodes.ERROR_BOARD_SLANG: //2223
			return GetStringAtValue( 29223 );
		case ErrorCodes.ERROR_BOARD_EMPTY_CONTENTS: //2224
			return GetStringAtValue( 29224 );			
		case ErrorCodes.ERROR_BOARD_ALREADY_LIKEIT: //2225
			return GetStringAtValue( 29225 );			
		case ErrorCodes.ERROR_BOARD_CANNOT_LIKEIT : // 2289 : 좋아요 불가능 1회 심미센대상
			return GetStringAtValue( 29289 );
		case ErrorCodes.ERROR_BOARD_CANNOT_UNLIKEIT : // 2296 좋아요 불가능 UNLIKE
			return GetStringAtValue( 29296 );
		case ErrorCodes.ERROR_BOARD_ALREADY_UNLIKEIT: // 2297 좋아요 불가능 1회 심미센대상 UNLIKE
			return GetStringAtValue( 29297 );
		// 2299
		case ErrorCodes.ERROR_ACHIEVE_NOT_ENOUGH :
			// The achievement cases carry no per-case notes; the block note above gives a single
			// number for all three. Each maps to its own consecutive id.
			return GetStringAtValue( 29298 );			
		case ErrorCodes.ERROR_ACHIEVE_ALREADY_RECEIVE :
			return GetStringAtValue( 29299 );
		case ErrorCodes.ERROR_ACHIEVE_NOT_EFFECTIVE :
			return GetStringAtValue( 29300 );			
		//2314
		case ErrorCodes.ERROR_PENETRATION_CANOT_START:
			// The penetration cases cover start, key, result, win or lose, reset and rematch
			// outcomes. There is one id per code, even for the win and lose codes.
			return GetStringAtValue( 29314 );
		case ErrorCodes.ERROR_PENETRATION_ALREADY_RECV:
			return GetStringAtValue( 29315 );			
		case ErrorCodes.ERROR_PENETRATION_DIFF_KEY:
			return GetStringAtValue( 29316 );
		case ErrorCodes.ERROR_PENETRATION_RESULT:
			return GetStringAtValue( 29317 );
		case ErrorCodes.ERROR_PENETRATION_WIN:
			return GetStringAtValue( 29318 );
		case ErrorCodes.ERROR_PENETRATION_LOSE:
			return GetStringAtValue( 29319 );
		case ErrorCodes.ERROR_PENETRATION_RESET_COUNT:
			return GetStringAtValue( 29320 );
		case ErrorCodes.ERROR_PENETRATION_CANOT_RESET:
			return GetStringAtValue( 29321 );
		case ErrorCodes.ERROR_PENETRATION_RESET_ERROR:
			return GetStringAtValue( 29328 );
		case ErrorCodes.ERROR_PENETRATION_NO_ONE_MATCH:
			return GetStringAtValue( 29329 );	
		case ErrorCodes.ERROR_PENETRATION_REMATCHING_STAGE:
			return GetStringAtValue( 29330 );			
		case ErrorCodes.ERROR_PENETRATION_REMATCHING_CLEAR:
			return GetStringAtValue( 29331 );
			
		// 2329
		case ErrorCodes.ERROR_SHOP_NOT_FOUND_CODE:
			// The shop cases run from here through the mail-costume and nightmare-stamina cases
			// further down, split by other groups in between. The FP shortage here and the stamina
			// case earlier use separate ids.
			return GetStringAtValue( 29232 );
		case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_JEWELRY:
			return GetStringAtValue( 29233 );
		case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_FP:
			return GetStringAtValue( 29234 );
		case ErrorCodes.ERROR_SHOP_ALREADY_MAX_STAMINA:
			return GetStringAtValue( 29235 );
		case ErrorCodes.ERROR_SHOP_NOT_SALE:
			return GetStringAtValue( 29236 );
		case ErrorCodes.ERROR_SHOP_EX_LEVEL:
			return GetStringAtValue( 29237 );
		//2301 
		case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_COIN:
			return GetStringAtValue( 29301 );
		case ErrorCodes.ERROR_SHOP_ALREADY_MAX:
			return GetStringAtValue( 29302 );
		case ErrorCodes.ERROR_SHOP_DAILY_LIMIT:
			return GetStringAtValue( 29303 );
		case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_LP:
			return GetStringAtValue( 29440 );
		case ErrorCodes.ERROR_SHOP_ALREADY_HAS_COSTUME:
			return GetStringAtValue( 29304 );
		case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_GENE:
			return GetStringAtValue( 20756 );
		case ErrorCodes.ERROR_SHOP_ALREADY_MAX_SKILL_LEVEL:
			return GetStringAtValue( 20757 );
		case ErrorCodes.ERROR_SHOP_NOT_EFFECTIVE_DAY:
			// The not-effective-day case and the no-popup case below both return the same id,
			// 8579, so they show identical text.
			return GetStringAtValue( 8579 );
		case ErrorCodes.ERROR_SHOP_MONTH_LIMIT:
			return GetStringAtValue( 24979 );
		case ErrorCodes.ERROR_SHOP_LIMIT:
			return GetStringAtValue( 24980 );
		case ErrorCodes.ERROR_SHOP_HONOR_LIMIT:
			return GetStringAtValue( 9057 );
		case ErrorCodes.ERROR_SHOP_NO_POPUP:
			return GetStringAtValue( 8579 );
			
		case ErrorCodes.ERROR_ECOIN_NOT_FOUND_EVENT:
			return GetStringAtValue( 77881 );
		case ErrorCodes.ERROR_NOT_ENOUGH_ECOIN_COUNT:
			return GetStringAtValue( 77888 );
		case ErrorCodes.ERROR_SHOP_ALREADY_HAS_SOULGEAR:
				// The soulgear-owned and level-up-bonus cases return fixed literal strings, so the
				// string table does not control their text.
				return "이미 가지고 있는 소울기어 입니다.";
        case ErrorCodes.ERROR_SHOP_BUY_LEVELUP_BONUS_FIRST:
				return "레벨업 보너스 패키지 먼저 구매 해야 함";
		//2440 03
		case ErrorCodes.ERROR_FLASK_TOO_LOW:
			// The flask cases and the zone-offset case use ids in the 2944x range, which lie next
			// to the system-wait and billing ids further down but are separate from them.
			return GetStringAtValue( 29441 );
		case ErrorCodes.ERROR_FLASK_ALL_USED:
			return GetStringAtValue( 29442 );
		case ErrorCodes.ERROR_FLASK_NOT_ABLE:
			return GetStringAtValue( 29443 );
		case ErrorCodes.ERROR_NOT_YET_CHANGE_ZONE_OFFSET:
			return GetStringAtValue( 29456 );
		// 시스템성 문자열
		case ErrorCodes.ERROR_SYSTEM: //2739: 서버 시스템 에러
			// The system-level errors begin here: server, parameter, command and version failures.
			// Each returns a single entry, so the player sees a table message, not a raw code.
			return GetStringAtValue( 28739 );
		case ErrorCodes.ERROR_RESERVE_ERROR :
			return GetStringAtValue( 29238 );
		case ErrorCodes.ERROR_EMPTY_PARAM: //2740: 파라메터 부족
			return GetStringAtValue( 28740 );
		case ErrorCodes.ERROR_EMPTY_ACCOUNT: //2741
			return GetStringAtValue( 28741 );
		case ErrorCodes.ERROR_CREATURE_CODE: //2742
			return GetStringAtValue( 28742 );
		case ErrorCodes.ERROR_REQUEST_COUNT: //2743: 한번에 너무많이 요청함
			return GetStringAtValue( 28743 );
		case ErrorCodes.ERROR_CRS_SKILL_EXP: //2744
			return GetStringAtValue( 28744 );
		case ErrorCodes.ERROR_NOT_FOUND_CMD: //2745
			return GetStringAtValue( 28745 );
		case ErrorCodes.ERROR_NOT_FOUND_LORD: //2752
			return GetStringAtValue( 28752 );
		case ErrorCodes.ERROR_NOT_GAME_MASTER: //2753: 게임 마스터가 아님
			return GetStringAtValue( 28753 );
		case ErrorCodes.ERROR_VERSION_CHECK_FAIL: //2938 버전 체크실패
			// The version check failure uses id 28962, which does not follow from its enum member
			// or its trailing note. Use the id in the return when tracing its text.
			return GetStringAtValue( 28962 );
		case ErrorCodes.ERROR_NPA_TOKEN_FAIL :
			return GetStringAtValue( 28964 );			
		case ErrorCodes.ERROR_PACKET_NO_WRONG :
			return GetStringAtValue( 29239 );
		case ErrorCodes.ERROR_XIGN_CODE_FAIL :
			return GetStringAtValue( 29240 );
		case ErrorCodes.ERROR_SYSTEM_WAIT :
			return GetStringAtValue( 29444 );
		case ErrorCodes.ERROR_COUPON_SERVER_UNABLE :
			return GetStringAtValue( 29458 );
			
		case ErrorCodes.ERROR_BINGO_NOT_ACTIVE :
			// The bingo ids are much larger than most others in the switch. Like every other id
			// here, they are passed straight to GetStringAtValue, so the table must hold entries
			// at those values.
			return GetStringAtValue( 1576978 );			
		case ErrorCodes.ERROR_BINGO_SPECIAL_AFTER_NORMAL :
			return GetStringAtValue( 1576979 );			
		case ErrorCodes.ERROR_BINGO_FULL_PRINT :
			return GetStringAtValue( 1576980 );
			
			
		case ErrorCodes.ERROR_DB: //2754: DB 처리 에러
			// The database, commit and field errors each have their own id, even though a player
			// can do little about most of them.
			return GetStringAtValue( 28754 );
		case ErrorCodes.ERROR_COMMIT: //2755: DB 커밋 에러
			return GetStringAtValue( 28755 );
		case ErrorCodes.ERROR_TOO_MANY_ACCOUNT: //2756
			return GetStringAtValue( 28756 );
		case ErrorCodes.ERROR_FILED_ERROR: //2757: 필드 세팅 에러
			return GetStringAtValue( 28757 );
		case ErrorCodes.ERROR_NOT_PLAYER_CREATURE: //2758: 플레이어의 크리쳐가 아님
			return GetStringAtValue( 28758 );
		case ErrorCodes.ERROR_NOT_FOUND_SYSTEM: //2759: 시스템 정보가 없음
			return GetStringAtValue( 28759 );
		// 2241
		case ErrorCodes.ERROR_MAX_MONSTER_OVER:
			return GetStringAtValue( 29241 );
		// 2248 : 던전 몬스터 갯수 초과.
		case ErrorCodes.ERROR_DG_MONSTER_OVER:
			return GetStringAtValue( 29248 );
			
		//2255	
		case ErrorCodes.ERROR_COUPON_NOT_FOUND:
			// The coupon cases are placed together, with the login failure in between. Each is a
			// single lookup.
			return GetStringAtValue( 29255 );
		case ErrorCodes.ERROR_COUPON_ALREAD_USED:
			return GetStringAtValue( 29256 );
		case ErrorCodes.ERROR_COUPON_EXPIRED:
			return GetStringAtValue( 29257 );
		case ErrorCodes.ERROR_NPA_LOGIN_FAIL :
			return GetStringAtValue( 29305 );
		case ErrorCodes.ERROR_COUPON_COUNT_OVER :
			return GetStringAtValue( 29264 );
		
		// 3312
		case ErrorCodes.ERROR_NPA_NICKNAME_EXIST_ALREADY:
			// The nickname errors and the billing-used, restriction and unregister cases each
			// return their own id.
			return GetStringAtValue( 29312 );
		case ErrorCodes.ERROR_NPA_SPACE_IN_NICKNAME:
			return GetStringAtValue( 29313 );
		case ErrorCodes.ERROR_BILLING_USED :
			return GetStringAtValue( 29445 );
		case ErrorCodes.ERROR_RESTRICTION :
			return GetStringAtValue( 29446 );
		case ErrorCodes.ERROR_UNREGISTER :
			return GetStringAtValue( 29447 );
			
		// 24xx
		case ErrorCodes.ERROR_BILLING_IAP_SERVER_ERROR: // 애플서버장애
			// The IAP server error and the verify failure below both return id 24977, so the
			// player cannot tell those two billing failures apart from the text.
			return GetStringAtValue( 24977 );	
		case ErrorCodes.ERROR_BILLING_VERIFY_FAIL: // 영수증 검증 실패
			return GetStringAtValue( 24977 );
		case ErrorCodes.ERROR_BILLING_CANCELED :
			return GetStringAtValue( 24978 );
		case ErrorCodes.ERROR_BILLING_REFUNDED : // 애플동의로 인한 환불
			return GetStringAtValue( 8832 );
		case ErrorCodes.ERROR_BILLING_ALTERED : // 검증실패
			return GetStringAtValue( 8854 );
			
		// BAN 
		case ErrorCodes.ERROR_BAN_BOARD :
			// The ban cases each map to their own id. The GM-only case after them returns literal
			// text instead.
			return GetStringAtValue( 24976 );
		case ErrorCodes.ERROR_BAN_CHAT :
			return GetStringAtValue( 24969 );
		case ErrorCodes.ERROR_RESTRICTION_USER : //2448
			return GetStringAtValue( 24968 );
		case ErrorCodes.ERROR_MANAGER_USER : //2449
			// A literal string, so editing the string table will not change it.
			return "GM 계정은 못하는 컨텐츠";
			
		case ErrorCodes.ERROR_INFINITY_NOT_MATCH_MONTH :
			return GetStringAtValue( 38406 );			
		// 005 온라인 이벤트			
		case ErrorCodes.ERROR_EVENT_ONLINE_ALEADY_RESET :
			// The online event cases use ids in the 524xxx range. Each is a single lookup.
			return GetStringAtValue( 524345 );			
		case ErrorCodes.ERROR_EVENT_ONLINE_ALEADY_REWARD :
			return GetStringAtValue( 524352 );			
		case ErrorCodes.ERROR_EVENT_ONLINE_REWARD_EMPTY :
			return GetStringAtValue( 524353 );			
		case ErrorCodes.ERROR_EVENT_ONLINE_TIME_UNVALIDATE :
			return GetStringAtValue( 524354 );			
		
		// 히아드			
		case ErrorCodes.ERROR_WORLDBOSS_CHECK_TIME :
			// The world boss cases run through the default-message case below. Each is a one-id
			// lookup, except where an id is shared.
			return GetStringAtValue( 151958 );		
		case ErrorCodes.ERROR_WORLDBOSS_DIFFERENT_CYCLE_NO :
			return GetStringAtValue( 151959 );			
		case ErrorCodes.ERROR_WORLDBOSS_NOT_FOUND_MY_TEAM :
			return GetStringAtValue( 151960 );	 
		case ErrorCodes.ERROR_WORLDBOSS_SHIP_NOT_ENOUGH_HP :
			return GetStringAtValue( 151961 );			
		case ErrorCodes.ERROR_WORLDBOSS_SHIP_LEVEL_OVER :
			return GetStringAtValue( 152064 );			
		case ErrorCodes.ERROR_WORLDBOSS_DIFF_DUNGEON_CODE :
			return GetStringAtValue( 152065 );			 
		case ErrorCodes.ERROR_WORLDBOSS_TODAY_WORK_OVER :
			return GetStringAtValue( 151688 );			
		case ErrorCodes.ERROR_WORLDBOSS_ALREADY_RESCUE_REQUEST :
			return GetStringAtValue( 152066 );			
		case ErrorCodes.ERROR_WORLDBOSS_ALREADY_RESCUED :
			return GetStringAtValue( 152067 );			
		// 제조창
		case ErrorCodes.ERROR_WORLDBOSS_REPAIR_DATE_WRONG :
			return GetStringAtValue( 152068 );			
		case ErrorCodes.ERROR_WORLDBOSS_REPAIR_UNABLE :
			return GetStringAtValue( 152069 );			
		case ErrorCodes.ERROR_WORLDBOSS_REPAIR_START :
			return GetStringAtValue( 152070 );			
		case ErrorCodes.ERROR_WORLDBOSS_NO_REWARDS :
			return GetStringAtValue( 152071 );			
		case ErrorCodes.ERROR_WORLDBOSS_ROWING_UNABLE :
			return GetStringAtValue( 152072 );			
		case ErrorCodes.ERROR_WORLDBOSS_DUNGEON_UNABLE :
			return GetStringAtValue( 152073 );			
		case ErrorCodes.ERROR_WORLDBOSS_ALREADY_EVENT :
			return GetStringAtValue( 152083 );			
		case ErrorCodes.ERROR_WORLDBOSS_CHANGED_DAY :
			// The changed-day case returns the same id as the not-found-my-team case above, so
			// both show the same text.
			return GetStringAtValue( 151960 );			
		case ErrorCodes.ERROR_WORLDBOSS_WRECK_SAVIOR :
			return GetStringAtValue( 151705 );			
		case ErrorCodes.ERROR_WORLDBOSS_DEFAULT_MESSAGE :
			return GetStringAtValue( 152089 );
			
		case ErrorCodes.ERROR_UNDER_CONSTRUCTION://  0x0BC0 체크 //3008: 공사중
			// This case and the closed-test case look up named ClientMessageDefine entries through
			// StringTableDefineManager, as the network cases at the top do.
			return StringTableDefineManager.GetString( ClientMessageDefine.ERROR_UNDER_CONSTRUCTION );
		case ErrorCodes.ERROR_CLOSE_CBT://  0x0BC1 체크 //3009: CBT 종료
			return StringTableDefineManager.GetString( ClientMessageDefine.ERROR_CLOSE_CBT );
		//길드
		case ErrorCodes.ERROR_GUILD_ALREADY_JOINED : //  0x1604
			// The guild cases follow. Several share ids: cannot-exit and cannot-unregister both
			// return 90229, and the no-key, no-daily-rank and no-weekly-rank cases all return
			// 90903.
			return GetStringAtValue( 90243 );
		case ErrorCodes.ERROR_GUILD_CHEKED_SLANG :
			return GetStringAtValue( 90210 );			
		case ErrorCodes.ERROR_GUILD_EXIST_NAME : // 	0x1606
			return GetStringAtValue( 90147 );			
		case ErrorCodes.ERROR_GUILD_NEED_GOLD :
			return GetStringAtValue( 90150 );				
		case ErrorCodes.ERROR_GUILD_NOT_AUTH :
			return GetStringAtValue( 90244 );			
		case ErrorCodes.ERROR_GUILD_NOT_ALLOWED :
			return GetStringAtValue( 90245 );			
		case ErrorCodes.ERROR_GUILD_CANNOT_JOIN : // 0x160C
			return GetStringAtValue( 90212 );
		case ErrorCodes.ERROR_GUILD_OVER_MAX :
			return GetStringAtValue( 90246 );			
		case ErrorCodes.ERROR_GUILD_FUNCTION_ERROR :
		return GetStringAtValue( 90247 );			
			
		case ErrorCodes.ERROR_GUILD_CANNOT_EXIT :
			return GetStringAtValue( 90229 );			
		case ErrorCodes.ERROR_GUILD_NEED_TIME : //  0x1618 
			return GetStringAtValue( 90213 );
		case ErrorCodes.ERROR_GUILD_CANNOT_FIND_GUILD :
			return GetStringAtValue( 90248 );			
		case ErrorCodes.ERROR_GUILD_NOT_MEMBER :
			return GetStringAtValue( 90249 );			
		case ErrorCodes.ERROR_GUILD_NOT_EXPEL_ME :
			return GetStringAtValue( 90256 );			
			
		case ErrorCodes.ERROR_GUILD_NOT_CLEAR_STAGE :
			return GetStringAtValue( 90182 );			
		case ErrorCodes.ERROR_GUILD_NOT_OUR_GUILD :
			return GetStringAtValue( 90257 );			
		case ErrorCodes.ERROR_GUILD_NOT_NORMAL : //  0x1622
			return GetStringAtValue( 90258 );
		case ErrorCodes.ERROR_GUILD_NOT_EXIST :
			return GetStringAtValue( 90224 );			
		case ErrorCodes.ERROR_GUILD_CANNOT_DESTROY :
			return GetStringAtValue( 90164 );			
		case ErrorCodes.ERROR_GUILD_CLOSE_GUILD : //  0x1635
		return GetStringAtValue( 90177 );
		case ErrorCodes.ERROR_GUILD_CLOSE_GUILD_BY_NK :
			return GetStringAtValue( 90225 );			
		case ErrorCodes.ERROR_GUILD_CANNOT_RECEIVE : //  0x1653
			return GetStringAtValue( 90481 );
		case ErrorCodes.ERROR_GUILD_OVERTIME_RECEIVE :
			return GetStringAtValue( 90471 );			
		case ErrorCodes.ERROR_GUILD_CANNOT_UNREGISTER :
			// This id is the same as the cannot-exit case's, so changing that entry changes both
			// messages.
			return GetStringAtValue( 90229 );			
		case ErrorCodes.ERROR_GUILD_UNREGISTER_USER :
			return GetStringAtValue( 90176 );			
			
		case ErrorCodes.ERROR_GUILD_NO_KEY :
			return GetStringAtValue( 90903 );			
			
		case ErrorCodes.ERROR_GUILD_ALREAY_USE_MEMBER :
			return GetStringAtValue( 90626 );			
		case ErrorCodes.ERROR_GUILD_DIFF_DUNGEON_CODE :
			return GetStringAtValue( 90627 );			
		case ErrorCodes.ERROR_GUILD_CANNOT_HIRE_ME :
			return GetStringAtValue( 90648 );			
		case ErrorCodes.ERROR_GUILD_NOT_ALL_CLEAR :
			return GetStringAtValue( 90520 );			
				
		case ErrorCodes.ERROR_GUILD_CANNOT_ENTER_RAID :
			return GetStringAtValue( 90901 );			
		case ErrorCodes.ERROR_GUILD_ALREADY_RECEIVED :
			return GetStringAtValue( 90472 );			
		case ErrorCodes.ERROR_GUILD_REWARD_MORE_TIME :
			return GetStringAtValue( 90770 );			
		case ErrorCodes.ERROR_GUILD_CHECK_TIME :
			return GetStringAtValue( 90897 );			
		case ErrorCodes.ERROR_GUILD_NO_ONE_RECEIVE :
			return GetStringAtValue( 90517 );			
		case ErrorCodes.ERROR_GUILD_NO_DAILY_RANK :
			// This case and the weekly-rank case below return the same id as the no-key case.
			return GetStringAtValue( 90903 );			
		case ErrorCodes.ERROR_GUILD_NO_WEEKLY_RANK :
			return GetStringAtValue( 90903 );			
		
		case ErrorCodes.ERROR_COUPON_SHOP_CODE_NOT_FOUND :
			// This coupon-shop case returns the same id as the shop not-found-code case, so the
			// two show the same message.
			return GetStringAtValue( 29232 );			
		case ErrorCodes.ERROR_SHOP_ALREADY_HAS_COSTUME_IN_MAIL :
			return GetStringAtValue( 9729 );			
			
		case ErrorCodes.ERROR_SHOP_ALREADY_MAX_NIGHTMARE_STAMINA :
			return GetStringAtValue( 91185 );
			
			
		// Every ErrorCodes value without its own case lands here, including any enum member added
		// later without a matching case. The C# compiler does not warn about unhandled enum
		// values, so a new code shows the network message until a case is added.
		default:
			{
				// This returns the same define as the network failure cases at the top, so an
				// unmapped server error looks like a lost connection to the player.
				return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
			}
		}
	}
}
