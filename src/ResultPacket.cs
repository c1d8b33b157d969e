/*
 * Declares the protobuf-net result messages, one class per command, with the command usually named
 * in the comment above each class. Each class derives from ResultPacket or from another result
 * class and holds only public fields. The ProtoMember tag on a field, not its name, is what
 * protobuf-net writes and reads, so both ends must agree on tag numbers and types. Result_SHOP_BUY
 * and Result_REGISTER_DUNGEON_BOARD serve as shared bases for several replies. Many
 * progress-changing replies add the same achievement group: daily list with reset flag, permanent
 * list, event and process activations, and rewards.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

//GET_MY_READ_SUB_STORY_INFO
[ProtoContract]
public class Result_GET_MY_READ_SUB_STORY_INFO : ResultPacket
{
    /// <summary>
    /// protobuf-net writes a list element by element and writes nothing for a null or empty list,
    /// so a receiver can see this field as null rather than as an empty list; the same holds for
    /// every list and array in this file.
    /// </summary>
    [ProtoMember(1)]
    public List<ReadSubStoryInfo> read_sub_stories;
};

//GET_EVENT_TABLE
[ProtoContract]
public class Result_GET_EVENT_TABLE : ResultPacket
{
    /// <summary>
    /// Tags are counted per class, so tag 1 here has no relation to tag 1 in any other result
    /// class.
    /// </summary>
    [ProtoMember(1)]
    public List<EventTable> event_tables;
};

// GET_FRIEND_LIST
[ProtoContract]
public class Result_GET_FRIEND_LIST : ResultPacket
{
    /// <summary>
    /// Besides the friend entries, this reply carries the permanent-achievement list and the three
    /// achievement-event lists under tags 2 to 5, the same group that many replies further down
    /// append after their own data.
    /// </summary>
    [ProtoMember(1)]
    public List<LordFriend> friend_lists;

     //확장성
    [ProtoMember(2)]
    public List<PermanentAchieve> permanent_achieve_arr;

    /// <summary>
    /// This field and the next share the type AchievementEventInfo and differ only by tag, 3 versus
    /// 4, so renumbering one of them would make a receiver fill the other list without any error.
    /// </summary>
    [ProtoMember(3)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(4)]
    public List<AchievementEventInfo> activate_process_achieve;

    /// <summary>
    /// Reward entries tied to the achievement-event activations above; where this group appears it
    /// is always the last tags of its class, except in Result_SHOP_BUY.
    /// </summary>
    [ProtoMember(5)]
    public List<AchievementEventRewardInfo> reward_info;
};

// GET_FRIEND_REQ_LIST
[ProtoContract]
public class Result_GET_FRIEND_REQ_LIST : ResultPacket
{
    /// <summary>
    /// Pending requests arrive as the same LordFriend type used for the friend list and for search
    /// results, so one handler shape can read all three.
    /// </summary>
    [ProtoMember(1)]
    public List<LordFriend> friend_req_lists;
};

// REQ_SEARCH_FRIEND
[ProtoContract]
public class Result_REQ_SEARCH_FRIEND : ResultPacket
{
    /// <summary>
    /// Search hits use the friend-list element type; no hits arrive as a null list, not an empty
    /// one.
    /// </summary>
    [ProtoMember(1)]
    public List<LordFriend> friend_lists;
};

// REQ_ADD_FRIEND
[ProtoContract]
public class Result_REQ_ADD_FRIEND : ResultPacket
{
};

// ACCEPT_FRIEND
[ProtoContract]
public class Result_ACCEPT_FRIEND : ResultPacket
{
    /// <summary>
    /// A single LordFriend rather than a list: the one friend just accepted.
    /// </summary>
    [ProtoMember(1)]
    public LordFriend friend_data;
};

// REQ_REMOVE_FRIEND
[ProtoContract]
public class Result_REQ_REMOVE_FRIEND : ResultPacket
{
};

// GET_MAIL
[ProtoContract]
public class Result_GET_MAIL_INFO : ResultPacket
{
    /// <summary>
    /// protobuf-net with default settings does not write an int that is 0, and an absent int reads
    /// back as 0, so "nothing expired" and "field not sent" look the same to the receiver.
    /// </summary>
    [ProtoMember(1)]
    public int mail_expire_count;   // 시간이 초과되어 삭제된 메일 갯수

    /// <summary>
    /// One entry per mail type.
    /// </summary>
    [ProtoMember(2)]
    public List<MailCount> mail_count_list; // 메일 타입별 갯수
};

// GET_MAIL_LIST
[ProtoContract]
public class Result_GET_MAIL_LIST : ResultPacket
{
    /// <summary>
    /// Repeated fields keep their element order on the wire, so whatever ordering the sender puts
    /// into this list is the order the receiver reads.
    /// </summary>
    [ProtoMember(1)]
    public List<Mail> mails;    // 메일들 용량의 압박 때문에 전부 보내지는 않고 최신순으로 20개씩 리턴
};

// SEND_MAIL
[ProtoContract]
public class Result_SEND_MAIL : ResultPacket
{
    /// <summary>
    /// daily_achieve_arr travels together with is_daily_reset at the next tag; every class here
    /// that has one of the pair has the other.
    /// </summary>
    [ProtoMember(1)]
    public List<DailyAchieve> daily_achieve_arr;

    [ProtoMember(2)]
    public bool is_daily_reset;

    /// <summary>
    /// Plain count; 0 is not written on the wire and reads back as 0.
    /// </summary>
    [ProtoMember(3)]
    public int send_count;

    [ProtoMember(4)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(5)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(6)]
    public List<AchievementEventRewardInfo> reward_info;
};

// READ_MAIL
[ProtoContract]
public class Result_READ_MAIL : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// By deriving from Result_SHOP_BUY this reply carries every purchase field as well as the mail
    /// that was read; protobuf-net numbers tags per type, so tag 1 here does not clash with
    /// shop_code's tag 1 in the base.
    /// </summary>
    [ProtoMember(1)]
    public Mail recv_mail;  // 읽은 메일
};

// READ_MAIL_ALL
[ProtoContract]
public class Result_READ_MAIL_ALL : Result_READ_MAIL //결과 양식이 동일하므로 상속으로 처리함. 
{
    /// <summary>
    /// Nested message type with its own tag space, used only as the element type of error_list.
    /// </summary>
    [ProtoContract]
    public class ErrorMail
    {
        [ProtoMember(1)] public long            mail_idx; // 에러 수령하지 못한 메일 고유번호
        /// <summary>
        /// protobuf-net writes an enum as its integer value, so the ErrorCodes values must match on
        /// both ends.
        /// </summary>
        [ProtoMember(2)] public ErrorCodes   error_code; // 수령하지 못한 에러코드
    }

    /// <summary>
    /// Because this class derives from Result_READ_MAIL, one reply holds recv_mail, all
    /// Result_SHOP_BUY fields, and this array of mails that could not be received; a null array
    /// reads back as null.
    /// </summary>
    [ProtoMember(1)]
    public ErrorMail[] error_list;
};

// VISIT_FRIEND
[ProtoContract]
public class Result_VISIT_FRIEND : ResultPacket
{
    /// <summary>
    /// Tags 1 to 11 here line up one for one with Result_GET_VISIT_ATTACK_TEAM_PVP; only the field
    /// at tag 6 has a different name there.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo f_lord_info;
    
    [ProtoMember(2)]
    public List<CreatureInfo> creatures;

    /// <summary>
    /// The element type is named CreatrureLevelMaxInfo as declared; a receiver must use that exact
    /// type.
    /// </summary>
    [ProtoMember(3)]
    public List<CreatrureLevelMaxInfo> creature_level_max_list;

    [ProtoMember(4)]
    public List<EquipmentInfo_forFriend> equipments;

    [ProtoMember(5)]
    public List<RuneInfo_forFriend> runes;

    /// <summary>
    /// A string array, while Result_GET_ATTACK_TEAM_PVP carries its teams as long[], so the two
    /// replies are not interchangeable at this field.
    /// </summary>
    [ProtoMember(6)]
    public string[] attack_teams;

    [ProtoMember(7)]
    public List<MasteryInfo> lord_mastery;
    
    /// <summary>
    /// costumes and all_costumes share CostumeInfo_forFriend and are told apart only by tags 8 and
    /// 9.
    /// </summary>
    [ProtoMember(8)]
    public List<CostumeInfo_forFriend> costumes;
    
    [ProtoMember(9)]
    public List<CostumeInfo_forFriend> all_costumes;

	/// <summary>
	/// soulgears and all_soulgears share SoulGearInfo and are told apart only by tags 10 and 11.
	/// </summary>
	[ProtoMember(10)]
    public List<SoulGearInfo> soulgears;

    [ProtoMember(11)]
    public List<SoulGearInfo> all_soulgears;
};

// UPDATE_FRIEND_MERCENARY
[ProtoContract]
public class Result_UPDATE_FRIEND_MERCENARY : ResultPacket
{
}

// SET_HIRED_SOLDIER
[ProtoContract]
public class Result_SET_HIRED_SOLDIER : ResultPacket
{
    /// <summary>
    /// Daily list plus reset flag come first here, ahead of the soldier data at tags 3 and 4.
    /// </summary>
    [ProtoMember(1)]
    public List<DailyAchieve> daily_achieve_arr;

    [ProtoMember(2)]
    public bool is_daily_reset;

    /// <summary>
    /// Together with hired_soldier_deck, this is the same pair Result_GET_HIRED_SOLDIER_DECK sends,
    /// but here at tags 3 and 4 instead of 1 and 2.
    /// </summary>
    [ProtoMember(3)]
    public long hired_soldier_idx;
    
    [ProtoMember(4)]
    public List<HiredSoldierEquip> hired_soldier_deck;
};

// GET_HIRED_SOLDIER_DECK
[ProtoContract]
public class Result_GET_HIRED_SOLDIER_DECK : ResultPacket
{
    [ProtoMember(1)]
    public long hired_soldier_idx;
    
    /// <summary>
    /// The deck list pairs with hired_soldier_idx at tag 1.
    /// </summary>
    [ProtoMember(2)]
    public List<HiredSoldierEquip> hired_soldier_deck;
};

// GET_MY_EXPEDITION_INFO
[ProtoContract]
public class Result_GET_MY_EXPEDITION_INFO : ResultPacket
{
    /// <summary>
    /// A null list here means no groups were sent.
    /// </summary>
    [ProtoMember(1)]
    public List<ExpeditionGroupInfo> expeditions;       // 파견그룹
};

// START_EXPEDITION
[ProtoContract]
public class Result_START_EXPEDITION : ResultPacket
{
    [ProtoMember(1)]
    public int left_fp;                                 // 사용 후 남은 원정 포인트 수
    /// <summary>
    /// A single changed group, not the full list sent by Result_GET_MY_EXPEDITION_INFO.
    /// </summary>
    [ProtoMember(2)]
    public ExpeditionGroupInfo expedition;              // 변경된 원정정보
};

// 원정결과 처리
[ProtoContract]
public class Result_EXPEDITION_RESULT : ResultPacket
{
    /// <summary>
    /// protobuf-net writes a byte as a varint, and the field only holds 0 to 255.
    /// </summary>
    [ProtoMember(1)]
    public byte ex_slot;                                // 슬롯번호
    [ProtoMember(2)]
    public int price_jewelry;                           // 보석 지급량(구버전)
    [ProtoMember(3)]
    public LordInfo lord_info;                          // 유저 정보
    /// <summary>
    /// creature_info and gene_creature share CreatureInfo and are told apart only by tags 4 and 7.
    /// </summary>
    [ProtoMember(4)]
    public CreatureInfo creature_info;                  // 크리처 정보
    [ProtoMember(5)]
    public EventCoin event_coin_info;                   // 국가별 코인
    [ProtoMember(6)]
    public GeneInfo gene;                               // 획득한 유전자
    [ProtoMember(7)]
    public CreatureInfo gene_creature;                  // 획득한 유전자 크리처
    [ProtoMember(8)]
    public ItemInfo item;                               // 상자
    [ProtoMember(9)]
    public List<DailyAchieve> daily_achieve_arr;

    [ProtoMember(10)]
    public bool is_daily_reset;

	/// <summary>
	/// From here to tag 14 is the shared achievement group; tags 9 and 10 carry the daily pair.
	/// </summary>
	[ProtoMember(11)]
    public List<PermanentAchieve> permanent_achieve_arr;

	//확장성
    [ProtoMember(12)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(13)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(14)]
    public List<AchievementEventRewardInfo> reward_info;
}

// SET_LINE
[ProtoContract]
public class Result_SET_LINE : ResultPacket
{
};

// CHECK_DUNGEON_KEY
[ProtoContract]
public class Result_CHECK_DUNGEON_KEY : ResultPacket
{
    /// <summary>
    /// A bool left false is not written and reads back as false.
    /// </summary>
    [ProtoMember(1)]
    public bool use_reborn;
}

// CLEAR_TUTORIAL
[ProtoContract]
public class Result_CLEAR_TUTORIAL : Result_GET_EQUIP_BOOK
{
    /// <summary>
    /// Derives from Result_GET_EQUIP_BOOK, so the fields declared there travel alongside tags 1 to
    /// 11 declared here.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo lord_info;
    [ProtoMember(2)]
    public CreatureInfo creature;
    [ProtoMember(3)]
    public List<EquipmentInfo> equipments;
    /// <summary>
    /// A single newly added equipment, separate from the full equipments list at tag 3.
    /// </summary>
    [ProtoMember(4)]
    public EquipmentInfo add_equip;
    [ProtoMember(5)] 
    public PotentialInfo potential;   
    [ProtoMember(6)]
    public List<MasteryInfo> mastery_info;

	[ProtoMember(7)]
    public List<PermanentAchieve> permanent_achieve_arr;

    [ProtoMember(8)]
    public SoulGearInfo soulgear;

    [ProtoMember(9)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(10)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(11)]
    public List<AchievementEventRewardInfo> reward_info;
};

// GET_CLEAR_TUTORIAL
[ProtoContract]
public class Result_GET_CLEAR_TUTORIAL : ResultPacket
{
    /// <summary>
    /// Codes are sent as plain strings; this reply does not check them.
    /// </summary>
    [ProtoMember(1)]
    public string[] clear_tutorials;    // 확인하기 위해 완료한 튜토리얼의 코드 목록을 리턴
};

// 로비용 퀘스트 클리어 정보 업데이트
[ProtoContract]
public class Result_CLEAR_LOBBY_QUST : ResultPacket
{
    /// <summary>
    /// A single quest entry; Result_GET_CLEAR_LOBBY_QUST below sends the full list.
    /// </summary>
    [ProtoMember(1)]
    public LobbyQuestInfo lobby_quest;    // 클리어한 로비 퀘스트 정보

    [ProtoMember(2)]
    public LordInfo lord_info;
};
/// <summary>
/// Counterpart of Result_CLEAR_LOBBY_QUST that returns every entry as a list and omits lord_info.
/// </summary>
[ProtoContract]
public class Result_GET_CLEAR_LOBBY_QUST : ResultPacket
{
    [ProtoMember(1)]
    public List<LobbyQuestInfo> lobby_quest_list;
}

// 카카오친구리스트
[ProtoContract]
public class Result_GetKakaoFriendList : ResultPacket
{
    /// <summary>
    /// Uses the same LordFriend element type as the other friend replies.
    /// </summary>
    [ProtoMember(1)] // 도토리성키우기에 이용하고있는 사용자 
    public List<LordFriend> friend_lists;
};

// 데일리 미션 최신정보
[ProtoContract]
public class Result_UPDATE_DAILY_DATA : ResultPacket
{
    [ProtoMember(1)]
    public List<DailyCountInfo> daily_counts;   // 데일리이용횟수 관련... ex> goldshop, dice, realtime_arena...
    
    /// <summary>
    /// Time in seconds as an int; 0 is not written and reads back as 0.
    /// </summary>
    [ProtoMember(2)]
    public int left_seconds;                    // 필드보스 퀘스트 리필에 필요한 정보
};

#region PvP

// GET_ATTACK_TEAM_PVP - 보호, pvp 공격팀 가져오기, 기존 공격팀을 에러코드가 아닌 정상동작으로 수정
[ProtoContract]
public class Result_GET_ATTACK_TEAM_PVP : ResultPacket
{
    /// <summary>
    /// A long array, unlike the string arrays used for teams in the visit replies.
    /// </summary>
    [ProtoMember(1)]
    public long[] pvp_attack_teams;
};

// REQ_REGISTER_PVP
[ProtoContract]
public class Result_REQ_REGISTER_PVP : ResultPacket
{
};

// SET_DEFENSE_TEAM_PVP
[ProtoContract]
public class Result_SET_DEFENSE_TEAM_PVP : ResultPacket
{
    /// <summary>
    /// Result_SET_DEFENSE_TEAM_PVP and Result_GET_DEFENSE_TEAM_PVP share the same two fields under
    /// the same tags, so one reader can handle both.
    /// </summary>
    [ProtoMember(1)]
    public long[] pvp_defense_teams;
    
    [ProtoMember(2)]
    public List<List<HiredSoldierEquip>> pvp_defense_team_decks;
};

// GET_DEFENSE_TEAM_PVP
[ProtoContract]
public class Result_GET_DEFENSE_TEAM_PVP : ResultPacket
{
    [ProtoMember(1)]
    public long[] pvp_defense_teams;
    
    [ProtoMember(2)]
    public List<List<HiredSoldierEquip>> pvp_defense_team_decks;
};

// REQ_MATCHING_PVP
[ProtoContract]
public class Result_REQ_MATCHING_PVP : ResultPacket
{
    [ProtoMember(1)]
    public List<MatchingLordInfo> pvp_matching_list;

    /// <summary>
    /// protobuf-net writes DateTime in its own encoding, so the receiver must also read it through
    /// protobuf-net.
    /// </summary>
    [ProtoMember(2)]
    public DateTime rematch_time;                                     // 재대전을 할 수 있는 시간

    /// <summary>
    /// An instance built with new starts at 1 rather than 0.
    /// </summary>
    [ProtoMember(3)]
    public int sort_type = 1; // PVP매칭 정렬 기준
};

// REQ_START_PVP
[ProtoContract]
public class Result_REQ_START_PVP : ResultPacket
{
    [ProtoMember(1)]
    public int left_stamina;								// 차감후 스테미너
    [ProtoMember(2)]
    public int dungeon_key;									// 던전키
    [ProtoMember(3)]
    public MatchingLordInfo revenge_lordinfo;               // 복수
    /// <summary>
    /// The initializer gives the same value a bool has by default, so it changes nothing.
    /// </summary>
    [ProtoMember(4)]
    public bool replay = false;	// 리플레이 유무
    /// <summary>
    /// A string left null is not written and reads back as null.
    /// </summary>
    [ProtoMember(5)]
    public string dg_code;	// 리플레이에 필요한 던전체크섬 문자열   

    //퀘스트 & 칭호
    [ProtoMember(6)]
    public List<DailyAchieve> daily_achieve_arr;

    /// <summary>
    /// Pairs with daily_achieve_arr at tag 6.
    /// </summary>
    [ProtoMember(7)]
    public bool is_daily_reset;

    //확장성
    [ProtoMember(8)]
    public List<PermanentAchieve> permanent_achieve_arr;

    [ProtoMember(9)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(10)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(11)]
    public List<AchievementEventRewardInfo> reward_info;
};

//REQ_START_FRIENDLYPVP - 친선전 시작
[ProtoContract]
public class Result_REQ_START_FRIENDLYPVP : ResultPacket
{
    /// <summary>
    /// The field name oppenent_lordinfo is used as declared.
    /// </summary>
    [ProtoMember(1)]
    public MatchingLordInfo oppenent_lordinfo; //요청할 던전에 대한 로드 정보
    [ProtoMember(2)]
    public bool replay = false;	// 리플레이 유무
    [ProtoMember(3)]
    public string dg_code;	// 리플레이에 필요한 던전체크섬 문자열
};

// REQ_RESULT_FRIENDLYPVP
[ProtoContract]
public class Result_REQ_RESULT_FRIENDLYPVP : ResultPacket
{
};

// GET_WHOLE_RANKING_PVP
[ProtoContract]
public class Result_GET_WHOLE_RANKING_PVP : ResultPacket
{
    [ProtoMember(1)]
    public List<RankingList> ranking_list;
}

// GET_PREVIOUS_RANKING_PVP
[ProtoContract]
public class Result_GET_PREVIOUS_RANKING_PVP : ResultPacket
{
    /// <summary>
    /// Assigning null matches the default for a reference field, so this initializer changes
    /// nothing.
    /// </summary>
    [ProtoMember(1)]
    public List<RankingList> ranking_list = null;
};

// GET_MY_RANKING_INFO_PVP
[ProtoContract]
public class Result_GET_MY_RANKING_INFO_PVP : ResultPacket
{
    /// <summary>
    /// Tags 1 to 13 are all scalars or strings, so a receiver gets 0, false or null for anything
    /// the sender left at its default.
    /// </summary>
    [ProtoMember(1)]
    public int my_score; // 계산요청된 자신의 점수값
    [ProtoMember(2)]
    public int my_rank; // 계산요청된 자신의 순위값
    [ProtoMember(3)]
    public int total_users; // 총참가자
    [ProtoMember(4)]
    public int total_count; // 자신의 전체 전사나 대전횟수
    [ProtoMember(5)]
    public int win_count; // 승리한 횟수 
    [ProtoMember(6)]
    public int my_attack_count; // 남은 도발횟수
    [ProtoMember(7)]
    public int week_count; // 남은 무료 도발횟수
    [ProtoMember(8)]
    public int left_stamina; // 남은시간
    [ProtoMember(9)]
    public int max_stamina; // 최대 스테미어
    [ProtoMember(10)]
    public int left_seconds; // 스테미너가 충전되는 남은 시간
    [ProtoMember(11)]
    public string grade_code; // 랭크 등급
    [ProtoMember(12)]
    public string past_season_top; //과거 시즌 랭크 기입
    [ProtoMember(13)]
    public bool has_season_reward; //해당 시즌 보상여부 체크
};

// GET_FRIEND_RANKING_INFO_PVP
[ProtoContract]
public class Result_GET_FRIEND_RANKING_INFO_PVP : ResultPacket 
{
    [ProtoMember(1)]
    public List<RankingList> friend_ranking_lists;
};

// REQ_MY_REWARD_PVP
[ProtoContract]
public class Result_REQ_MY_REWARD_PVP : ResultPacket 
{
    [ProtoMember(1)]
    public int my_rank; // 확인한 최종 순위
    /// <summary>
    /// A float; protobuf-net writes it as a fixed 32-bit value.
    /// </summary>
    [ProtoMember(2)]
    public float upper_rate; // 상위 퍼센트 비율
    [ProtoMember(3)]
    public int attend; // 참여 포인트
    [ProtoMember(4)]
    public LordInfo lord_info; // 보상 지급된 로드 정보
    [ProtoMember(5)]
    public List<ItemInfo> items; // 보상 목록
    /// <summary>
    /// grade_code also appears in Result_GET_MY_RANKING_INFO_PVP, where it sits at tag 11.
    /// </summary>
    [ProtoMember(6)]
    public string grade_code; // 등급
    //확장성
    [ProtoMember(7)]
    public List<PermanentAchieve> permanent_achieve_arr;

    [ProtoMember(8)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(9)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(10)]
    public List<AchievementEventRewardInfo> reward_info;
};

// REQ_RESULT_PVP
[ProtoContract]
public class Result_REQ_RESULT_PVP : ResultPacket
{
    /// <summary>
    /// This reply has no activation group until tags 14 to 16, after the result data.
    /// </summary>
    [ProtoMember(1)]
    public int my_rank;                                             // 유저의 현재 순위(가장 중요)
    [ProtoMember(2)]
    public List<DailyAchieve> daily_achieve_arr;
    [ProtoMember(3)]
    public bool is_daily_reset;
    [ProtoMember(4)]
    public List<PermanentAchieve> permanent_achieve_arr;
    [ProtoMember(5)]
    public LordInfo lord_info;
    /// <summary>
    /// reward_stamina and reward_stamina_pvp are separate ints at tags 6 and 7.
    /// </summary>
    [ProtoMember(6)]
    public int reward_stamina;
    [ProtoMember(7)]
    public int reward_stamina_pvp;

    /// <summary>
    /// This field has no ProtoMember attribute, so protobuf-net never writes or reads it; on a
    /// received instance it stays at its default, null.
    /// </summary>
    public ItemInfo items;
    [ProtoMember(8)]
    public List<ItemInfo> item_list;                                //미등록자 보상 목록

    /// <summary>
    /// No member of this class carries tag 9; the numbering goes from 8 straight to 10.
    /// </summary>
    [ProtoMember(10)]
    public PvPResultRewardInfo view_reward;                         //1000위 보상 단계

    /// <summary>
    /// view_reward and view_join_reward share PvPResultRewardInfo and differ only by tags 10 and
    /// 11.
    /// </summary>
    [ProtoMember(11)]
    public PvPResultRewardInfo view_join_reward;                    //보상을 한 단계더 보여주도록 변경, 참가보상까지 

    [ProtoMember(12)]
    public int my_attack_count;

    [ProtoMember(13)]
    public int my_score;                                            //자신의 점수값(0~1000) 

    [ProtoMember(14)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(15)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(16)]
    public List<AchievementEventRewardInfo> reward_info;
}

// UPDATE_STAMINA_TIME_PVP
[ProtoContract]
public class Result_UPDATE_STAMINA_TIME_PVP : ResultPacket
{
    /// <summary>
    /// These four values also appear in Result_GET_MY_RANKING_INFO_PVP, but there at tags 7 to 10
    /// rather than 1 to 4, so the two replies cannot be read with each other's layout.
    /// </summary>
    [ProtoMember(1)]
    public int week_count; // 남은 도발 무료 횟수
    [ProtoMember(2)]
    public int left_stamina; // 객체의 현재 남은 스태미너
    [ProtoMember(3)]
    public int max_stamina; // 최대 스테미너
    [ProtoMember(4)]
    public int left_seconds; // 남은 시간값들
};

// GET_MATCHING_HISTORY_PVP
[ProtoContract]
public class Result_GET_MATCHING_HISTORY_PVP : ResultPacket
{
    /// <summary>
    /// A null list here means no history entries were sent.
    /// </summary>
    [ProtoMember(1)]
    public List<HistoryInfo> history_list;  // 히스토리 정보들
}

// GET_VISIT_ATTACK_TEAM_PVP
[ProtoContract]
public class Result_GET_VISIT_ATTACK_TEAM_PVP : ResultPacket
{
    /// <summary>
    /// Same field types and tags as Result_VISIT_FRIEND; only tag 6 is named pvp_attack_teams
    /// instead of attack_teams.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo f_lord_info;

    [ProtoMember(2)]
    public List<CreatureInfo> creatures;

    [ProtoMember(3)]
    public List<CreatrureLevelMaxInfo> creature_level_max_list;

    [ProtoMember(4)]
    public List<EquipmentInfo_forFriend> equipments;

    [ProtoMember(5)]
    public List<RuneInfo_forFriend> runes;

    /// <summary>
    /// A string array even though Result_GET_ATTACK_TEAM_PVP uses long[] under the same field name.
    /// </summary>
    [ProtoMember(6)]
    public string[] pvp_attack_teams;

    [ProtoMember(7)]
    public List<MasteryInfo> lord_mastery;
    
    [ProtoMember(8)]
    public List<CostumeInfo_forFriend> costumes;
    
    [ProtoMember(9)]
    public List<CostumeInfo_forFriend> all_costumes;

    [ProtoMember(10)]
    public List<SoulGearInfo> soulgears;

    [ProtoMember(11)]
    public List<SoulGearInfo> all_soulgears;
};

#endregion

#region GET_SERVER_INFO
/// <summary>
/// Carries server state and version data.
/// </summary>
[ProtoContract]
public class Result_GET_SERVER_INFO : ResultPacket
{
    [ProtoMember(1)]
    public string seed;

    [ProtoMember(2)]
    public ServerState s_state;

    [ProtoMember(3)]
    public List<ServerInfo> server_info;

    /// <summary>
    /// server_info and version_info are separate lists at tags 3 and 4.
    /// </summary>
    [ProtoMember(4)]
    public List<VersionInfo> version_info;

    [ProtoMember(5)]
    public int GoddugiManse;

    [ProtoMember(6)]
    public int PremiumAccount;

    [ProtoMember(7)]
    public int time_z;
};
#endregion GET_SERVER_INFO

#region SHOP
/// <summary>
/// Declares no members of its own; it holds only what ResultPacket declares.
/// </summary>
[ProtoContract]
public class Result_SHOP_ENABLE_BUY : ResultPacket
{
};

// SHOP_BUY
[ProtoContract]
public class Result_SHOP_BUY : Result_GET_EQUIP_BOOK
{
    /// <summary>
    /// Base for the mail-reading, contents, cash and event purchase replies; it derives from
    /// Result_GET_EQUIP_BOOK, so those fields travel with tags 1 to 27 here.
    /// </summary>
    [ProtoMember(1)]
    public string shop_code;
    [ProtoMember(2)]
    public LordInfo lord_info;
    [ProtoMember(3)]
    public List<CreatureInfo> creatures;
    [ProtoMember(4)]
    public List<EquipmentInfo> equipments;
    [ProtoMember(5)] 
    public List<MonsterInfo> monsters;
    [ProtoMember(6)]
    public List<CostumeInfo> costumes;
    [ProtoMember(7)]
    public List<GeneInfo> genes;
    [ProtoMember(8)]
    public List<ItemInfo> items;
    [ProtoMember(9)]
    public List<EventCoin> event_coins;
    [ProtoMember(10)]
    public List<SoulGearInfo> soulgears;
    /// <summary>
    /// The type is nested inside WorldBossPacketStructure and is referenced through that enclosing
    /// type.
    /// </summary>
    [ProtoMember(11)]
    public WorldBossPacketStructure.ShipInfo ship_info;
    [ProtoMember(12)]
    public List<RuneInfo> runes;
    [ProtoMember(13)]
    public List<TicketGachaInfo> tickets;
	[ProtoMember(14)]
    public List<PermanentAchieve> permanent_achieve_arr;
    /// <summary>
    /// A single DailyCountInfo; Result_SHOP_BUY_EVENT_ALL adds a list of them at its own tag 1.
    /// </summary>
    [ProtoMember(15)]
    public DailyCountInfo daily_limit_count;
    [ProtoMember(16)]
    public List<RewardObject> redcoocoo;
    /// <summary>
    /// event_coin is a single entry at tag 17, separate from the event_coins list at tag 9.
    /// </summary>
    [ProtoMember(17)]
    public EventCoin event_coin;
    [ProtoMember(18)]
    public bool first_event;
    [ProtoMember(19)]
    public LordShopEvent lord_shop_event;
    /// <summary>
    /// use_items at tag 20 is separate from items at tag 8; both share ItemInfo, so only the tag
    /// tells them apart.
    /// </summary>
    [ProtoMember(20)]
    public List<ItemInfo> use_items;
    [ProtoMember(21)]
    public CreatrureLevelMaxInfo creature_level_max;
    /// <summary>
    /// Unlike most classes here, the activation group comes before the daily pair, which sits at
    /// tags 26 and 27.
    /// </summary>
    [ProtoMember(22)]
	public List<AchievementEventInfo> activate_event_achieve;
    [ProtoMember(23)]
	public List<AchievementEventInfo> activate_process_achieve;
    [ProtoMember(24)]
	public List<AchievementEventRewardInfo> reward_info;
    [ProtoMember(25)]
    public BingoInfo bingo_info;
    [ProtoMember(26)]
    public List<DailyAchieve> daily_achieve_arr;
    [ProtoMember(27)]
    public bool is_daily_reset;
};

// SHOP_BUY_CONTENTS
[ProtoContract]
public class Result_SHOP_BUY_CONTENTS : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
};

// SHOP_BUY_CASH_GOOGLE
[ProtoContract]
public class Result_SHOP_BUY_CASH_GOOGLE : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// Tag 1 is scoped to this class, separate from shop_code's tag 1 in the base. The same applies
    /// to the Apple and MelreVan replies below.
    /// </summary>
    [ProtoMember(1)]
    public int remain_count;

    //-----------일일 제한횟수 시스템
};

// SHOP_BUY_CASH_APPLE
[ProtoContract]
public class Result_SHOP_BUY_CASH_APPLE : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// Same layout as the Google reply: all Result_SHOP_BUY fields plus remain_count at this
    /// class's tag 1.
    /// </summary>
    [ProtoMember(1)]
    public int remain_count;

    //-----------일일 제한횟수 시스템
};

// SHOP_BUY_CASH_MELREVAN
[ProtoContract]
public class Result_SHOP_BUY_CASH_MELREVAN : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// Tags 1 to 7 of this class sit on top of every field inherited from Result_SHOP_BUY.
    /// </summary>
    [ProtoMember(1)]
    public int remain_count;

    /// <summary>
    /// Every string field in this class starts as an empty string rather than null in an instance
    /// built with new.
    /// </summary>
    [ProtoMember(2)]
    public string tsicburl = string.Empty;

    [ProtoMember(3)]
    public string price_cash = string.Empty;

    [ProtoMember(4)]
    public string orderNumber = string.Empty;

    //-----------일일 제한횟수 시스템
	
	[ProtoMember(5)]
    public string pitemid = string.Empty;

    /// <summary>
    /// poid and cusinfo follow the same empty-string start as the other string fields here.
    /// </summary>
    [ProtoMember(6)]
    public string poid = string.Empty;

    [ProtoMember(7)]
    public string cusinfo = string.Empty;
};

// GET_SHOP_LIST
[ProtoContract]
public class Result_GET_SHOP_LIST : ResultPacket
{
	/// <summary>
	/// is_update and shop_time_idx at tags 1 and 2 follow the same pattern as is_update and
	/// achieve_time_idx in Result_ACHIEVENT_SCHEDULE.
	/// </summary>
	[ProtoMember(1)]
	public bool is_update;

	[ProtoMember(2)]
	public int shop_time_idx;

	/// <summary>
	/// A DateTime, written in protobuf-net's own encoding like the other DateTime fields in this
	/// file.
	/// </summary>
	[ProtoMember(3)]
    public DateTime local_time;

    [ProtoMember(4)]
    public List<ShopInfo> shop_list;

    [ProtoMember(5)]
    public List<ShopContentsInfo> shop_contents_list;

	[ProtoMember(6)]
    public List<ShopPackageInfo> shop_package_list;

    [ProtoMember(7)]
    public List<ShopPackageControl> shop_package_control;

	[ProtoMember(8)]
    public List<ShopPackagePopup> shop_package_popup;

    [ProtoMember(9)]
    public List<ShopSellTime> shop_sell_time;

	/// <summary>
	/// No member of this class carries tags 10 to 16; the numbering jumps from 9 to 17.
	/// </summary>
	[ProtoMember(17)]
    public List<ShopSetEquipEvent> shop_setequip_event;

    [ProtoMember(18)]
    public List<ShopSuggestion> shop_suggestion;

    [ProtoMember(19)]
    public List<ShopList> shop_sl_list;

    [ProtoMember(20)]
    public List<ShopMileage> shop_mileage;

    [ProtoMember(21)]
    public List<ShopRewardMileage> shop_reward_mileage;
};
#endregion SHOP

#region ACHIEVENT
[ProtoContract]
public class Result_ACHIEVENT_SCHEDULE : ResultPacket
{
	/// <summary>
	/// Same leading pair as Result_GET_SHOP_LIST, followed by the schedule list at tag 3.
	/// </summary>
	[ProtoMember(1)]
	public bool is_update;

	[ProtoMember(2)]
	public int achieve_time_idx;

	[ProtoMember(3)]
    public List<AchieveEventScheduleInfo> achieve_event;
}
#endregion ACHIEVENT

#region shopsell
// SHOP_SELL
[ProtoContract]
public class Result_SHOP_SELL : ResultPacket
{
	/// <summary>
	/// Consists of lord_info plus the permanent-achievement and activation group, with no daily
	/// pair.
	/// </summary>
	[ProtoMember(1)]
    public LordInfo lord_info;
	[ProtoMember(2)]
    public List<PermanentAchieve> permanent_achieve_arr;
	[ProtoMember(3)]
    public List<AchievementEventInfo> activate_event_achieve;
	[ProtoMember(4)]
    public List<AchievementEventInfo> activate_process_achieve;
	[ProtoMember(5)]
    public List<AchievementEventRewardInfo> reward_info;
};
#endregion shopsell

#region SHOP_BUY_EVENT_ALL
// SHOP_BUY_EVENT_ALL
// 상점 아이템 및 스킬 획득
[ProtoContract]
public class Result_SHOP_BUY_EVENT_ALL : Result_SHOP_BUY //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// A list at this class's tag 1 that exists alongside the inherited single daily_limit_count.
    /// </summary>
    [ProtoMember(1)]
    public List<DailyCountInfo> daily_limit_count_list;	// 이벤트 중복 구매 제한상품 리스트
};
#endregion SHOP_BUY_EVENT_ALL

#region DUNGEON_BOARD
// REGISTER_DUNGEON_BOARD
[ProtoContract]
public class Result_REGISTER_DUNGEON_BOARD : ResultPacket
{
    /// <summary>
    /// Base for the read, like and delete board replies; the like and delete replies add nothing,
    /// so they carry only this list and what ResultPacket declares.
    /// </summary>
    [ProtoMember(1)]
    public List<BoardContents> board_list;
}

// READ_DUNGEON_BOARD
[ProtoContract]
public class Result_READ_DUNGEON_BOARD : Result_REGISTER_DUNGEON_BOARD //결과 양식이 동일하므로 상속으로 처리함.
{
    /// <summary>
    /// top_list and the inherited board_list are both List&lt;BoardContents&gt;; they are told
    /// apart by the class level each belongs to, not by tag number.
    /// </summary>
    [ProtoMember(1)]
    public List<BoardContents> top_list;
};

// LIKEIT_DUNGEON_BOARD, DISLIKEIT_DUNGEON_BOARD
[ProtoContract]
public class Result_LIKEIT_DUNGEON_BOARD : Result_REGISTER_DUNGEON_BOARD //결과 양식이 동일하므로 상속으로 처리함.
{
}

// DelDungeonBoard 나의 게시물 삭제
[ProtoContract]
public class Result_DelDungeonBoard : Result_REGISTER_DUNGEON_BOARD
{
	
}
#endregion DUNGEON_BOARD

#region DAILY_MISSION
// GET_ACHIEVE_DAILY_LIST
[ProtoContract]
public class Result_GET_ACHIEVE_DAILY_LIST : ResultPacket
{
    [ProtoMember(1)]
    public int achieve_point;
    /// <summary>
    /// Elements are AchieveList, while Result_UPDATE_ACHIEVE_DAILY_LIST uses AchieveLoginList at
    /// the same tag.
    /// </summary>
    [ProtoMember(2)]
    public List<AchieveList> achieve_list;
}

// UPDATE_ACHIEVE_DAILY_LIST
[ProtoContract]
public class Result_UPDATE_ACHIEVE_DAILY_LIST : ResultPacket
{
    [ProtoMember(1)]
    public int achieve_point;
    [ProtoMember(2)]
    public List<AchieveLoginList> achieve_list;
}

// REQ_REWARD_ACHIEVE
[ProtoContract]
public class Result_REQ_REWARD_ACHIEVE : Result_GET_EQUIP_BOOK
{
    /// <summary>
    /// Despite the name, this field holds a whole LordInfo.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo reward_lordexp;					// 유저정보

    [ProtoMember(2)]
    public int reward_gold;							// 보상 골드량

    [ProtoMember(3)]
    public int reward_jewelry;						// 보상 보석량

    [ProtoMember(4)]
    public int reward_manastone;					// 보상 마나석량

    [ProtoMember(5)]
    public int reward_friendship_point;				// 보상 친밀도랑

    [ProtoMember(6)]
    public int reward_stamina;						// 보상 스테미너

    [ProtoMember(7)]
    public GeneInfo reward_genes;					// 보상 유전자

    [ProtoMember(8)]
    public CreatureInfo reward_creature;			// 보상 크리처

    [ProtoMember(9)]
    public MonsterInfo reward_monster;				// 보상 몬스터

    [ProtoMember(10)]
    public EquipmentInfo reward_equipment;			// 보상 장비

    [ProtoMember(11)]
    public ItemInfo reward_item;					// 보상 아이템

    /// <summary>
    /// A double; protobuf-net writes it as a fixed 64-bit value.
    /// </summary>
    [ProtoMember(12)]
    public double reward_permanent_count;			// 보상 영구미션 달성도

    [ProtoMember(13)]
    public string reward_permanent_after_code;		// 보상 영구미션 다음단계 코드

    /// <summary>
    /// Tags 15 to 20 after this field are the daily pair and the shared achievement group.
    /// </summary>
    [ProtoMember(14)]
    public int reward_point;						// 보상 업적포인트량

    //퀘스트 & 칭호
    [ProtoMember(15)]
    public List<DailyAchieve> daily_achieve_arr;
	[ProtoMember(16)]
    public bool is_daily_reset;
    [ProtoMember(17)]
    public List<PermanentAchieve> permanent_achieve_arr;

	//확장성
    [ProtoMember(18)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(19)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(20)]
    public List<AchievementEventRewardInfo> reward_info;
}

// REQ_REWARD_ACHIEVE_ALL
[ProtoContract]
public class Result_REQ_REWARD_ACHIEVE_ALL : Result_GET_EQUIP_BOOK
{
    /// <summary>
    /// The collect-all variant: list fields replace the single reward fields of
    /// Result_REQ_REWARD_ACHIEVE, and the individual gold and jewel amounts are absent.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo lord_info;						// 유저정보

    [ProtoMember(2)]
    public int reward_point;						// 보상 업적포인트량

    [ProtoMember(3)]
    public List<GeneInfo> reward_genes;				// 보상 유전자

    [ProtoMember(4)]
    public List<CreatureInfo> reward_creatures;		// 보상 크리처

    [ProtoMember(5)]
    public List<MonsterInfo> reward_monsters;		// 보상 몬스터

    [ProtoMember(6)] 
    public List<EquipmentInfo> reward_equipments;	// 보상 장비

    [ProtoMember(7)]
    public List<ItemInfo> reward_items;				// 보상 아이템

    /// <summary>
    /// permanent_ing_list and permanent_completion_list match Result_GET_ACHIEVE_PERMANENT_LIST,
    /// but sit here at tags 8 and 9 instead of 2 and 3.
    /// </summary>
    [ProtoMember(8)]
    public List<AchievePermanentList> permanent_ing_list;

    [ProtoMember(9)]
    public List<string> permanent_completion_list;

    //퀘스트 & 칭호
    [ProtoMember(10)]
    public List<DailyAchieve> daily_achieve_arr;

    [ProtoMember(11)]
    public bool is_daily_reset;

    [ProtoMember(12)]
    public List<PermanentAchieve> permanent_achieve_arr;

    //확장성
    [ProtoMember(13)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(14)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(15)]
    public List<AchievementEventRewardInfo> reward_info;

    /// <summary>
    /// game_reward and view_list at tags 16 and 17 come after the shared group, unlike most classes
    /// where that group is last.
    /// </summary>
    [ProtoMember(16)]
    public List<RewardObject> game_reward;

    [ProtoMember(17)]
    public List<AchievementAllView> view_list;
}
#endregion DAILY_MISSION

#region PERMANENT_MISSION
// GET_ACHIEVE_PERMANENT_LIST
[ProtoContract]
public class Result_GET_ACHIEVE_PERMANENT_LIST : ResultPacket
{
    [ProtoMember(1)]
    public int achieve_point;
    [ProtoMember(2)]
    public List<AchievePermanentList> permanent_ing_list;
    /// <summary>
    /// A list of plain strings; a null list means none were sent.
    /// </summary>
    [ProtoMember(3)]
    public List<string> permanent_completion_list;
}

[ProtoContract]
public class Result_REQ_ACHIEVE_PERMANENT_ACCOUNT : ResultPacket
{
    /// <summary>
    /// Carries only the permanent-achievement list and activation group, with no data of its own.
    /// </summary>
    [ProtoMember(1)]
    public List<PermanentAchieve> permanent_achieve_arr;

    //확장성
    [ProtoMember(2)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(3)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(4)]
    public List<AchievementEventRewardInfo> reward_info;
}
#endregion PERMANENT_MISSION

#region EVENT
// UPDATE_EVENT_REWARD
[ProtoContract]
public class Result_GET_EVENT_REWARD : ResultPacket
{
    [ProtoMember(1)]
    public bool received_reward;                    // 보상을 받았는지에 대한 여부

    /// <summary>
    /// An int count; 0 is not written and reads back as 0.
    /// </summary>
    [ProtoMember(2)]
    public int left_time;                           // 보상을 받을 수 있을 때까지의 남은 시간
}

// GET_EVENT_PROMOTION
[ProtoContract]
public class Result_GET_PROMOTION : ResultPacket
{
    [ProtoMember(1)]
    public int idx;

    [ProtoMember(2)]
    public int event_code;

    [ProtoMember(3)]
    public int event_type;

    /// <summary>
    /// Both dates are plain strings; nothing here parses or checks their format.
    /// </summary>
    [ProtoMember(4)]
    public string start_date;

    [ProtoMember(5)]
    public string end_date;

    [ProtoMember(6)]
    public string event_title;
};
#endregion EVENT

#region PVPHELL
// USE_STAMINA_POTION_PVP
[ProtoContract]
public class Result_USE_STAMINA_POTION_PVP : ResultPacket
{
    [ProtoMember(1)]
    public LordInfo lord_info;

    /// <summary>
    /// Single int; 0 and "not sent" read the same.
    /// </summary>
    [ProtoMember(2)]
    public int pvp_potion_count; // 남은 한정수찬 약초가루횟수
};
#endregion PVPHELL

#region LABORATORY
// GET_LABORATORY_INFO
[ProtoContract]
public class Result_GET_LABORATORY_INFO : ResultPacket
{
    /// <summary>
    /// A null list means no tool entries were sent.
    /// </summary>
    [ProtoMember(1)]
    public List<Laboratory_tool_info> info;
}

// USE_LABORATORY
[ProtoContract]
public class Result_USE_LABORATORY : ResultPacket
{
    [ProtoMember(1)]
    public LordInfo lord_info;

    [ProtoMember(2)]
    public Laboratory_tool_info info;

    // 요구한 개수가 2개 이상일 경우 처리됨.
    [ProtoMember(3)]
    public float multiple;      // 설명서 최종 처리 퍼센트비율

    //퀘스트 & 칭호
    [ProtoMember(4)]
    public List<DailyAchieve> daily_achieve_arr;
    [ProtoMember(5)]
    public bool is_daily_reset;

    [ProtoMember(6)]
    public List<PermanentAchieve> permanent_achieve_arr;

    /// <summary>
    /// Tags 7 to 9 hold the activation group after the daily pair and permanent list.
    /// </summary>
    [ProtoMember(7)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(8)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(9)]
    public List<AchievementEventRewardInfo> reward_info;
};

// REQ_TRANSFORM_GENE
[ProtoContract]
public class Result_REQ_TRANSFORM_GENE : ResultPacket
{
    [ProtoMember(1)]
    public LordInfo lord_info;				// 유저정보
    /// <summary>
    /// A single Laboratory_tool_info, the same type Result_GET_LABORATORY_INFO returns as a list.
    /// </summary>
    [ProtoMember(2)]
    public Laboratory_tool_info lab_info;	// 연구 정보
    [ProtoMember(3)]
    public ItemInfo item;					// 아이템 정보
    [ProtoMember(4)]
    public GeneInfo reward_genes;			// 획득한 유전자
    [ProtoMember(5)]
    public CreatureInfo reward_creature;	//획득한 유전자의 크리처 정보

    //퀘스트 & 칭호
    [ProtoMember(6)]
    public List<PermanentAchieve> permanent_achieve_arr;

    //확장성
    [ProtoMember(7)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(8)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(9)]
    public List<AchievementEventRewardInfo> reward_info;
}
#endregion LABORATORY

#region COSTUME
// SET_COSTUME
[ProtoContract]
public class Result_SET_COSTUME : ResultPacket
{
    /// <summary>
    /// set_costume and unset_costume share CostumeInfo and differ only by tags 1 and 2; either can
    /// be null if the sender leaves it unset.
    /// </summary>
    [ProtoMember(1)]
    public CostumeInfo set_costume;

    [ProtoMember(2)]
    public CostumeInfo unset_costume;
};
#endregion COSTUME

#region FATE (SOULGEAR)
// EQUIP_SOULGEAR
[ProtoContract]
public class Result_SET_SOULGEAR : ResultPacket
{
    [ProtoMember(1)]
    public List<SoulGearInfo> soulgears;
};

// ENCHANT_SOULGEAR
[ProtoContract]
public class Result_SOULGEAR_ENCHANT : ResultPacket
{
    [ProtoMember(1)]
    public LordInfo lord_info;	//보유한 재료 갱신에 사용합니다.

    [ProtoMember(2)]
    public List<ItemInfo> item_list;    // 재료 전체 수량 목록(갯수를 줄일 필요 없이 이 정보로 업데이트합니다.)

    /// <summary>
    /// A bool; false is not written and reads back as false.
    /// </summary>
    [ProtoMember(3)]
    public bool is_win;

    [ProtoMember(4)]
    public SoulGearInfo soulgear;
};

// MAKE_SOULGEAR
[ProtoContract]
public class Result_SOULGEAR_MAKE : ResultPacket
{
    /// <summary>
    /// A single SoulGearInfo, unlike the list returned by Result_SET_SOULGEAR.
    /// </summary>
    [ProtoMember(1)]
    public SoulGearInfo soulgear;

    [ProtoMember(2)]
    public List<ItemInfo> item_list;	//재료 전체 수량 목록(갯수를 줄일 필요 없이 이 정보로 업데이트합니다.)
};
#endregion FATE

#region USE_ITEM
// USE_ITEM
[ProtoContract]
public class Result_USE_ITEM : ResultPacket
{
    /// <summary>
    /// item and lord_info are both single objects.
    /// </summary>
    [ProtoMember(1)]
    public ItemInfo item;

    [ProtoMember(2)]
    public LordInfo lord_info;
};
#endregion USE_ITEM

#region USE_ITEM_MILEAGE
/// <summary>
/// Carries only the item, with no lord_info, unlike Result_USE_ITEM.
/// </summary>
[ProtoContract]
public class Result_USE_ITEM_MILEAGE : ResultPacket
{
    [ProtoMember(1)]
    public ItemInfo item;
}
#endregion USE_ITEM_MILEAGE

#region STAGE_MATCHING
// SET_SAVE_FORCE
[ProtoContract]
public class Result_SET_SAVE_FORCE : ResultPacket
{
    [ProtoMember(1)]
    public bool isFlag;
};

// REQ_STAGE_MATCHING
[ProtoContract]
public class Result_REQ_STAGE_MATCHING : ResultPacket
{
    [ProtoMember(1)]
    public bool is_continue = false;    //이어하기 유무 새로하기를 했지만 이어하기정보가 있어서 강제이어하기를 해야하는경우 true로 체크

    /// <summary>
    /// A long; 0 is not written and reads back as 0.
    /// </summary>
    [ProtoMember(2)]
    public long matched_lord_idx;

    [ProtoMember(3)]
    public int stage;

    /// <summary>
    /// An int rather than a bool.
    /// </summary>
    [ProtoMember(4)]
    public int is_clear;

    [ProtoMember(5)]
    public int rematching_count;	//재매칭 가능 횟수, 클라에서는 참조하지 않음.

    [ProtoMember(6)]
    public string dg_code;	// 리플레이에 필요한 던전체크섬 문자열

    //전광판 추가 항목
    [ProtoMember(7)]
    public int combo_win;

    /// <summary>
    /// update_date is a plain string, not a DateTime like the dates in the shop and matching
    /// replies.
    /// </summary>
    [ProtoMember(8)]
    public string update_date;

	[ProtoMember(9)]
	public string nick_name;

	[ProtoMember(10)]
	public int level;

    /// <summary>
    /// Tags 11 to 18 hold the same visit-style lists as Result_REQ_STAGE_REMATCHING, but there
    /// lord_info takes tag 10 and the lists sit at 11 to 18 after a shifted layout.
    /// </summary>
    [ProtoMember(11)]
    public List<CreatureInfo> creatures;

    [ProtoMember(12)]
    public List<EquipmentInfo_forFriend> equipments;

    [ProtoMember(13)]
    public List<CostumeInfo_forFriend> costumes;

    [ProtoMember(14)]
    public List<RuneInfo_forFriend> runes;

    [ProtoMember(15)]
    public List<MasteryInfo> lord_mastery;

    [ProtoMember(16)]
    public List<CostumeInfo_forFriend> all_costumes;

    [ProtoMember(17)]
    public List<SoulGearInfo> soulgears;

    [ProtoMember(18)]
    public List<SoulGearInfo> all_soulgears;
};

// REQ_STAGE_START
[ProtoContract]
public class Result_REQ_STAGE_START : ResultPacket
{
    [ProtoMember(1)]
    public int dungeon_key;									// 던전키

    /// <summary>
    /// A bool; false is not written on the wire.
    /// </summary>
    [ProtoMember(2)]
    public bool replay;		// 리플레이 유무
};

// REQ_STAGE_RESULT
[ProtoContract]
public class Result_REQ_STAGE_RESULT : ResultPacket
{
    [ProtoMember(1)]
    public LordInfo lord_info;

    [ProtoMember(2)]
    public int reward_gold;

    [ProtoMember(3)]
    public int reward_jewelry;

    [ProtoMember(4)]
    public int reward_manastone;

    [ProtoMember(5)]
    public int reward_coin;

    [ProtoMember(6)]
    public int reward_stamina;

    //---이전 기획안 코드 유지---
    [ProtoMember(7)]
    public MonsterInfo reward_monster;		    // 보상 몬스터

    [ProtoMember(8)]
    public GeneInfo reward_genes;				// 획득한 유전자

    [ProtoMember(9)]
    public CreatureInfo reward_creature;		//획득한 유전자의 크리처 정보

    /// <summary>
    /// Tags 10 to 15 are the daily pair and the shared achievement group.
    /// </summary>
    [ProtoMember(10)]
    public List<DailyAchieve> daily_achieve_arr;
    [ProtoMember(11)]
    public bool is_daily_reset;

    [ProtoMember(12)]
    public List<PermanentAchieve> permanent_achieve_arr;

    [ProtoMember(13)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(14)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(15)]
    public List<AchievementEventRewardInfo> reward_info;
}

#endregion STAGE_MATCHING

#region HEROES
// GET_MY_HEROES
[ProtoContract]
public class Result_GET_MY_HEROES : ResultPacket
{
    [ProtoMember(1)]
    public List<HeroesInfo> my_heroes;  // 마을에 있는 각 특정 용병을 뽑은 유저들의 랜덤 리스트
};

// UPDATE_RESET_COUNT
[ProtoContract]
public class Result_UPDATE_RESET_COUNT : ResultPacket
{
    /// <summary>
    /// Seconds as an int; 0 is not written and reads back as 0.
    /// </summary>
    [ProtoMember(1)]
    public int left_seconds;	// 다음 카운트를 차감받을 수 있는 흐른 시간(초단위)

    [ProtoMember(2)]
    public int potion_count;	//가진 카드팩가루 갯수
};

// REQ_RESET_PENETRATION
[ProtoContract]
public class Result_REQ_RESET_PENETRATION : ResultPacket
{
    /// <summary>
    /// Carries only this count, matching potion_count at tag 2 of Result_UPDATE_RESET_COUNT.
    /// </summary>
    [ProtoMember(1)]
    public int potion_count;
};

// REQ_STAGE_REMATCHING
[ProtoContract]
public class Result_REQ_STAGE_REMATCHING : ResultPacket
{
    /// <summary>
    /// This class has no is_continue, so every field matching Result_REQ_STAGE_MATCHING sits one
    /// tag lower: matched_lord_idx is tag 2 there and tag 1 here, and the two cannot share a
    /// reader.
    /// </summary>
    [ProtoMember(1)]
    public long matched_lord_idx;

    [ProtoMember(2)]
    public int stage;

    [ProtoMember(3)]
    public int is_clear;

    [ProtoMember(4)]
    public int rematching_count;

    [ProtoMember(5)]
    public string dg_code;	// 리플레이에 필요한 던전체크섬 문자열

    //전광판 추가 항목
    [ProtoMember(6)]
    public int combo_win;

    [ProtoMember(7)]
    public string update_date;

	[ProtoMember(8)]
	public string nick_name;

	[ProtoMember(9)]
	public int level;

    /// <summary>
    /// lord_info appears here at tag 10 but has no counterpart in Result_REQ_STAGE_MATCHING.
    /// </summary>
    [ProtoMember(10)]
    public LordInfo lord_info;

    [ProtoMember(11)]
    public List<CreatureInfo> creatures;

    [ProtoMember(12)]
    public List<EquipmentInfo_forFriend> equipments;

    [ProtoMember(13)]
    public List<CostumeInfo_forFriend> costumes;

    [ProtoMember(14)]
    public List<RuneInfo_forFriend> runes;

    [ProtoMember(15)]
    public List<MasteryInfo> lord_mastery;
    
    [ProtoMember(16)]
    public List<CostumeInfo_forFriend> all_costumes;

    [ProtoMember(17)]
    public List<SoulGearInfo> soulgears;

    [ProtoMember(18)]
    public List<SoulGearInfo> all_soulgears;
};
#endregion STAGE_REMATCHING

#region STAGE_FRIEND_MATCHING
// REQ_UNREGISTER
[ProtoContract]
public class Result_UNREGISTER : ResultPacket
{
};

// REQ_UNREGISTER_CANCEL
[ProtoContract]
public class Result_UNREGISTER_CANCEL : ResultPacket
{
};
#endregion STAGE_FRIEND_MATCHING

#region LOGIN
// CHANGE_COUNTRY
[ProtoContract]
public class Result_CHANGE_COUNTRY : ResultPacket
{
    int left_day = 0;
};
#endregion LOGIN

#region COMMON
// LOG_LATENCY
[ProtoContract]
public class Result_LOG_LATENCY : ResultPacket
{
};
#endregion COMMON

#region COUPON
/// <summary>
/// 쿠폰
/// </summary>
[ProtoContract]
public class Result_COUPON : ResultPacket
{
    /// <summary>
    /// shop_code and coupon_id are plain strings; null means not sent.
    /// </summary>
    [ProtoMember(1)]
	public string shop_code;

	[ProtoMember(2)]
	public string coupon_id;
}
#endregion COUPON

#region METALGAME			금속게임
[ProtoContract]
public class Result_METAL_PROCCESS : ResultPacket
{
    /// <summary>
    /// lord_info and metal_info come first, then the permanent-achievement list and activation
    /// group at tags 3 to 6.
    /// </summary>
    [ProtoMember(1)]
    public LordInfo lord_info;

    [ProtoMember(2)]
    public List<ItemInfo> metal_info;
	[ProtoMember(3)]
    public List<PermanentAchieve> permanent_achieve_arr;

    [ProtoMember(4)]
    public List<AchievementEventInfo> activate_event_achieve;

    [ProtoMember(5)]
    public List<AchievementEventInfo> activate_process_achieve;

    [ProtoMember(6)]
    public List<AchievementEventRewardInfo> reward_info;
}
#endregion METALGAME
