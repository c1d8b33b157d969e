using System;

/// <summary>
/// uiText표와 바인드됨.
/// 따라서 중간에 값이 추가됨 끼어들면 로직이 변경됨.
/// 뒤쪽에 추가하는 것이 좋음.
/// </summary>
public enum UIText
{
    /// <summary>
    /// Members have no explicit values, so C# numbers them from zero in declaration order: OK is 0,
    /// Cancel is 1, Close is 2, and each later member is one more than the one before it. The value
    /// is the row index into the text table, so inserting or deleting a member anywhere shifts
    /// every member after it onto the wrong row.
    /// </summary>
    OK,
    Cancel,
    Close,
    GoNow,
    Init,
    Decision,
    /// <summary>
    /// Members are numbered only by declaration order, so moving a member to another group changes
    /// its row just as an insert would.
    /// </summary>
    JobChangeDegree,
    CharacterSelectTitle,
    MyWordTitle, // 나의 한마디
    MyWord, // 힘을 모아 제국을 부활시킨 고향사람! 천재 대장장이 네네입니다\n고향사람님의 도움이 한없이 절실합니다.
    DefaultMyWord,
    MainMissionWin,
    MainMissionLose,
    ChallengeMissionWin,
    ChallengeMissionLose,
    MonsterAverangeLevel,
    CommonTurn,//턴
    CommonYourTurn, // 당신의 턴
    CommonEnemyTurn,
    CommandMissionLevel,
    CommandMissionStrategy, // 매우 쉬움
    DungeonStart,
    MainMissionShortDesc, // 우라노스 일당만 물리치면 돼
    ScenarioFirstClearRewardTitle,
    ScenarioFirstClearRewardDesc, // 처음 클리어시 보상
    ScenarioFirstClearReward, // (ㅁㅁㅁ)
    DungeonBestGrade, // 최고 등급
    DungeonBestExplain,
    DungeonLevelTitle,
    DungeonInfoScoreLimitTitle,
    DungeonInfoScoreTip,
    DungeonInfoMonsterTip,
    DungeonInfoScoreAsTurn,
    DungeonClearCount,
    DungeonFirstRewardTitleNormal, // 첫 클리어시 보상
    DungeonFirstRewardTitleSpecial, // 특별 보상
    DungeonNormalBasicRewardTitle, // 기본 보상
    DungeonNormalPossibleRewardTitle, // 보상 안내
    DungeonNoramlTipTitle, // 최고기록
    DungeonResultGradeDesc, // [던전 클리어] ㅁㅁ턴 이하 클리어시 S등급 보상
    DungeonSkip, // 건너뛰기 
    GradeUpSuccess,
    GradeUpFail,
    AutoBattle,
    Boost,
    LvPlusValue, // Lv. ㅁㅁㅁ + ㅁ
    ComposeCreatureExp,
    ComposeCreatureGrade,
    ComposeCreatureGradeUpCount,
    ComposeResultCreatureExp,
    ItemCount,
    BattleSkillTarget,
    LordMenuBattleMastery,
    LordMenuSupportMastery,
    LordMenuLackMasteryTotalPoint,
    LordMenuNeedMasterRequireMastery,
    LordMenuDoYouUpgradeMastery,
    LordMenuMasteryEffect,
    LordMenuUpgradePlus,
    LordMenuUpgradeMinus,
    LordMasteryPurchaseTitle,
    LordMasteryPurchaseExplain,
    LordMasteryPurchasePoint,
    CommonHp,
    CommonMp,
    CommonAp,
    CommonDr,
    CommonCr,
    CommonDgr,
    CommonMastery,
    CommonMoveRange,
    CommonNothing,
    CommonEmmune,
    CommonPowerPoint,
    CommonHr,
    CommonCar,
    CommonCadr,
    CommonManaRegen,
    CommonCoolTime, //재사용 대기시간
    GrowthSlow,
    GrowthNormal,
    GrowthFast,
    //몬스터 정보 : 보통	
    StatInteger,
    StatPercent,
    StatIntegerWithBasePlusBonus, //ㅁㅁㅁ+ㅁㅁ
    StatIntegerBasePlusBonus,
    ComposePotential,	//초월	
    ComposeExp,		//동화		
    SelectItem,
    Base,
    Hero,
    ChangeEquip,
    BookNo,
    BookNoneContent,
    GameStartDungeonName,
    GameStartDungeonEpisode, // 제 __화 : __
    ClearTurnNotice, // 클리어 기준턴
    CommonGameMaster,
    CommonTimeEvent,
    CommonCheat, // 치트
    CommonIngredient,
    CommonEXP,
    CommonEXPValue,
    CommonGrade,
    CommonLevel,
    CommonRebirth,
    CommonEnergy, // 스테미나	
    CommonGold, // 골드
    CommonManaStone, // 마나석	
    CommonSpecial, // 특수	
    CommonPotential, // 초월	
    CommonCash, // 코인	
    CommonCoin, // 코인	
    CommonLord, // 영웅	
    CommonCoop, // 동화	
    CommonCoopPower, // 동화	
    CommonGrowth, // 성장	
    CommonMove, // 이동
    CommonSkill, // 스킬	
    CommonStatDetail, // 상세 능력치
    CommonAttackTeam,
    
    CommonNeedCondition,
    /// <summary>
    /// CommonIndex1 to CommonIndex5 hold consecutive values, so CommonIndex1 + 2 equals
    /// CommonIndex3. Keep this run unbroken.
    /// </summary>
    CommonIndex1,
    CommonIndex2,
    CommonIndex3,
    CommonIndex4,
    CommonIndex5,
    CommonRemodel,
    CommonRemodel10,
    CommonResult, // 결과
    CommonDetailInfo,
    CommonInfo,
    CommonStat, // 능력치
    CommonAdvantageTile, // 상성 지형
    CommonFriendly,
    CommonWear,
    CommonAttackRange,
    CommonCastRange,
    CommonTarget,
    CommonTileInfo,
    CommonGradeUP,
    CommonUnset,
    CommonSmelt,
    CommonOptionChange,
    CommonSell, //판매
    CommonMenu, //메뉴
    CommonStrong,
    CommonPrice,
    CommonDungeon, // 던전	
    CommonStory, // 스토리	
    CommonShop, // 상점
    CommonPVP, // 대전
    CommonDimension,
    CommonEnterDungeon, // 던전 입장	
    CommonManCount,
    CommonFind,
    CommonRefresh,
    CommonTurnEnd,
    CommonBuff,
    CommonDebuff,
    CommonChallenge, // 도전
    CommonBattle, //전투	
    CommonEnd, // 종료	
    CommonContinue, // 계속
    CommonJobType,
    CommonCombatType, // 전투 타입
    CommonTile, // 타일	
    CommonDirection, // 방향	
    CommonPhase, // 단계	
    CommonClear, // 클리어	
    CommonExit, // 나가기	
    CommonDayHourLeft,
    CommonHourMinuteLeft,
    CommonMinuteLeft,
    CommonSecondLeft,
    CommonDayEarlier,
    CommonHourEarlier,
    CommonMinuteEarlier,
    CommonLongTimeAgo,

    CommonHourMinute,
    CommonDay,
    CommonHour,
    CommonHourElapsed,
    CommonMinute,
    CommonSecond,
    // 입장	
    // 내일	 오전 3시 입장 가능
    CommonCountUnit,
    CommonLeftTime,
    CommonEntry,
    CommonEntryTommorow,
    CommonNoEntry,
    CommonSelectButton,
    CommonSelectedButton,
    CommonDisableButton,
    CommonLordGauge,
    CommonConquerState,
    CommonLordSkill, // 로드 스킬
    CommonApply, // 적용
    CommonBonus,
    // 캐쉬 ㅁㅁㅁ
    // 골드 ㅁㅁㅁ
    // 마나석 ㅁㅁㅁ메세지가도착했어요.
    CommonMailFriendshipBox,	// 마일함(우정함)		
    CommonMailBox, // 우편함		
    CommonMailEventBox,//호외함
    CommonMailReward,	// 보상 받기	
    CommonMission,	//임무		
    CommonSelectSell,	// 선택 판매 		
    CommonConditionSell,	// 조건 판매 		
    CommonLevelUp,	//  렙업했다		
    CommonRecommendedHero,
    CommonFreeCost,		// 무료 
    CommonReturnGame,		// 돌아가기
    CommonAchievePercentTitle,	// 달성도 (%s/%s)
    CommonMonsterInfo,		// 몬스터 정보
    CommonLanguageSet,		// 사용언어 설정
    CommonStoryReward,		// 스토리보상
    CommonHideToday,		// 오늘 하루 보지않기
    CommonPortal,	//포탈	
    CommonOpenCondition,		//오픈조건	
    CommonScore, //득점이 math int
    CommonDontPurchas,		// 오늘 그만 사기
    CommonHeroGene,			// 영웅 유전자
    CommonMaxLevel,			// 최대 레벨		
    ReDoInDungeonResult,
    NextDungeonInDungeonResult,
    SubScenaioStoryView,
    SubScenaioReView, // 해당 스토리를 재시청하시겠습니까?	
    SubScenarioProgress,
    SubScenarioPossible,
    GetRewardRecieve,	// 획득 : 
    GetRewardLordSkill,	// 영웅 스킬
    GetRewardGold, //골드
    GetRewardManastone,	// 마나석
    GetRewardMonster, //창조물
    GetRewardCash,	// 캐쉬
    GetRewardEquipment,	// 장비
    GetRewardItem,	// 아이템
    GetRewardGene,
    ClearReward,	// 클리어시보상
    RewardFirstText, // 처음 클리어시 보상
    ActivityButtonText,
    BingoButtonText,
    LimitedHeroButtonText,
    RewardMissionText,
    Weapon,
    Shield,
    Accessory,
    EquipSpecialGradeUP,
    RemainGradeCount, // ㅁ회 ㅁㅁㅁㅁㅁㅁㅁㅁㅁㅁㅁㅁㅁㅁ

    CommonEquip, // 장비
    EquipBonus, // 스테이터스 정보
    EquipmentEquipBonus, // 장착 효과
    EquipComparison,	// 비교
    EquipWeared, // 착용 중
    EquipSelected, // 비교 대상으로 선택됨
    EquipTakeOn, // 장착하기
    EquipTakeOff, // 벗기
    EquipWearedHero, // 장착 중인 영웅
    EquipDetailInfo, // 상세정보
    EquipUpgrade, // 진화
    EquipSmelt, // 제련
    EquipChange, // 확률 변경
    
    EquipBelongWear, // 화면표시
    EquipBelongNotWear, // 화면 숨김			
    EquipBelongDestory, // 파괴하기

    EquipFree, // 무소속
    EquipDoChangeNBtoNB, // 무소속 장비를 무소속 장착
    EquipDoChangeNBtoB, // 무소속 장비를 영웅 장착
    EquipDoChangeBtoNB, // 영웅 장비를 무소속 장착
    EquipDoChangeBtoB, // 영웅 장비를 영웅 장착

		
    EquipOptionChangeTitle, // 등급 변경 추천			
    EquipOptionChangeDesc, // 추천 등급 변경	
    EquipOptionChangeButtonTitle, // 등급 변경	
    /// <summary>
    /// EquipOpenSlotAt2Grade to EquipOpenSlotAt6Grade are consecutive, so EquipOpenSlotAt2Grade + 3
    /// is EquipOpenSlotAt5Grade.
    /// </summary>
    EquipOpenSlotAt2Grade,
    EquipOpenSlotAt3Grade,
    EquipOpenSlotAt4Grade,
    EquipOpenSlotAt5Grade,
    EquipOpenSlotAt6Grade,
    RuneExchangeTitle,
    RuneExchangeDesc,
    RuneUndressTitle, // 장착해제
    RuneUndressDesc, // 장착해제	

    RuneDisassembleButtonTitle, // 분해
    RuneDisassembleDesc, // 장착해제	
    RuneTakeOff, //장착해제
    RuneDisassembleResultGold, // 획득: 골드
    EquipWearingTitle, // 착용 중
    EquipImpossibleTitle, // 불가
    EquipDifferentTItle, // 다름
    EquipSetEffect, // 세트 효과
    EquipSet, // 세트
    EquipSetRateExplain, // 세트 효과 발동 확률 설명
    EquipSetBounusEffect, // 세트효과 스테이터스 컬러링됨
    EquipUnkownPotential, // 미확인 초월 능력
    EquipDisassembleButtonTitle, // 분해			
    EquipDisassembleDesc, // 선택 분해 버튼
    EquipDoDissemble, // 분해 진행
    EquipDisassemblyResultTitle, // 분해결과			
    EquipDisassemblyResultEachTItle, // 분해결과 수치표기(스로우 아이템들)
    EquipDisassemblyResultDesc, // 분해 완료시 변환되는 재화	
    EquipOptionChangeStart,
    EquipOptionNoneDesc,
    EquipDisAssemblyLockButtonOn, // 분해 잠금 버튼 On
    EquipDisAssemblyLockButtonOff, // 분해 잠금 버튼 Off
    EquipSetItemPreconditionAtHero, // [ccffff]두루미 혼력[-] 영웅 보유시 흡력 수치 ㅁㅁㅁㅁㅁ
    EquipDisAssemblyAlchemyPoint, // 연금 포인트
    EquipDisAssemblyExplain, // 선택 분해 할 수 없는 장비입니다
    EquipmentLock,
    EquipmentUnlock,
    EquipDictionaryNormal, // 일반 장비
    EquipDictionarySet, // 세트 장비
    EquipDictionaryPlatinum, //플래티넘 세트 장비
    EquipDictionaryHaveCountTitle,
    EquipDictionarySetGrade,	// 세트 보너스
    EquipDictionarySetSecretGrade,	// 숨겨진 세트 보너스
    EquipDictionarySelectPopupTitle,
    GradeUPIngradient, //재료 		
    GradeUPBefore, //레벨Up 전
    GradeUPAfter, //레벨Up 후
    GradeUPContinueTitle,
    GradeUPContinueStop,
    SmeltUPBefore, // 제련 전
    SmeltUPComplete, // 제련 완료 효과
    SmeltUPAfter, //제련 후
    OptionChangeBefore, // 변경전
    OptionChangeAfter, // 변경 후		
    SearchDungeon,	// 던전 검색	
    NewRegionOpen, //새 지역 개방! 
    NeedResource,	// 필요재료
    RemainTurn,	// 남은 턴
    SkillCastableNeedGetCreature,//스킬 캐스팅 가능 : 창조물 획득 필요
    SkillCastableNeedLevel,//스킬 캐스팅 가능 : 레벨 필요
    QuestionMark, //?
    ShowOnlyHaveHero,
    GettingEXP,
    CurrentEXP, //현재
    AfterComposeLevel,
    ComposeEXP, // 동화
    ComposeIngredient,	//재료
    ComposeReulst, //결과
    LeftToRebirthExp,
    CellPriceGold,	// 골드
    ConditionSellEquipmentDesc, // 장비의 판매조건
    ConditionSellEquipmentExceptionDesc, // 장착된 장비는 판매되지 않습니다.
    ConditionSellMosnterDesc, // 창조물의 판매조건
    ConditionSellMonsterExceptionDesc, // 파티에 등록되거나
    ConditionSellCount, //조건을 만족하는 ㅁㅁ 장비를 판매합니다
    SelectSellEquipmentConfirm, //선택한장비 판매
    ConditionSellEquipmentConfirm, // 조건에 해당하는 장비 판매
    SelectSellMonsterConfirmWarning
    ,
    SelectSellMonsterConfirm, // 선택한 창조물 판매		
    ConditionSellMonsterConfirm,	// 조건에 해당하는 창조물 판매			
    ConditionSellEquipmentGradeCount, //calculateMinMaxString()장비등급
    ConditionSellMonsterLevelCount, //calculateMinMaxString() 창조물등급
    CellNotSelectItem,
    MonsterInventoryTip,
    PotentailRemodel,
    PotentialUPQeustion,	//이 아이템의 초월 능력을 진화 시키시겠습니까?		
    PotentialUPSelect,	//선택한 아이템의 초월 능력을 진화 시키시겠습니까?			

    PotentialNoneGradeStone,	//초월 진화에 필요 추가 진화석 부족		
    PotentialGradeStone,	//필요 추가 진화석 (보유 추가 진화석)		
    BackToBeforeButtonTitile,
    SelectToAfterButtonTitle,
    BeforePotentialTitle,
    AfterPotentialTitle,
    ManaStoneHaved,
    PotentialSlotLevelUp,
    PotentialSlotLevelUpButton,
    PotentialSlotPhase,
    RebirthMaxCountAlert,
    RebirthCountAlert,
    RebirthMaterialForCreatures,
    RebirthMaterialForRock,
    RebirthMaterialForScissors,
    RebirthMaterialForPaper,
    RebirthMaterialNeedToHero,
    RebirthMaxLevelTitle,
    RebirthEquipSlotTitle,
    RebirthGetSkillTitle,
    RebirthGetRuneTitle,
    RebirthOpenPotential,
    /// <summary>
    /// GradeOne to GradeFive and GradeAwake run consecutively, so GradeOne + 4 is GradeFive and
    /// GradeAwake follows it.
    /// </summary>
    GradeOne,
    GradeTwo,
    GradeThree,
    GradeFour,
    GradeFive,
    GradeAwake,

    MaxLevelPower,	// 최대 레벨 보너스 총합	캐릭터 레벨 ㅁㅁ까지 적용되는 최대레벨 보너스 총합
    ConnotAwakenYet,// 아직 각성에 눈을 뜨지 못했습니다.
    AleadyAwaken,	// 각성했습니다. 
    OpenPotentail,	// 초월 표시

    GetHero,	 // 영웅획득	
    GetCreatureByScenario,		// 목표 스테이지 클리어로 창조물 ㅇㅇㅇㅇ획득!			
    GetCreatureByDNA,		//DNA재판정으로 창조물 ㅇㅇㅇㅇ획득!		
    GetCreatureByExpedition,		//원정으로 창조물 ㅇㅇㅇㅇ 획득!		
    FirstRewardTitleAtDungeon,	//첫 클리어시 보상			
    FirstRewardTitleAsChallenge,	//첫 클리어시 보상			
    FirstRewardTitleAsExpedition,	//최대 보상획득 가능 단계		
    RemainContinentClear,	//방벽 해제 보상			
    RegionContinentClear,	//ㅁㅁ지역 클리어			
    AllClearContinent,	//모든 대륙 클리어, 세계의 벽 상자 오픈 조건			
    RecoveryGene,	// 유전자 회수			
    DialogEpisoding,
    DialogHeroGeting,
    ResultHeroGetting,
    CanReviewScenario,
    /// <summary>
    /// LockAttackTeamMember2 to LockAttackTeamMember5 are consecutive. LockAttackTeamMember2 + 1 is
    /// LockAttackTeamMember3.
    /// </summary>
    LockAttackTeamMember2,
    LockAttackTeamMember3,
    LockAttackTeamMember4,
    LockAttackTeamMember5,
    AIStateStandy,
    AIStateBattle,
    //==========================================================
    // 우편함 Explain
    //==========================================================    
    MailExplainFriendship, // 마일 전달 가능 횟수 ㅡ n / m 우정 나누고 마일 우정 나누기
    MailExplainExpeditionReward, // 원정 보상
    MailExplainDailyReward,	// 오늘의 보상
    MailExplainAttendanceReward, // 출석 보상
    MailExplainCoupon, // 튜토리얼 쿠폰 (Global 전용)
    MailExplainCoupon_CN, // 튜토리얼 쿠폰 (CN 전용)
    MailExplainEventReward,	// 호외 보상
    MailExplainExpire, // 만료일 : ㅇㅇㅇㅇ년 ㅇㅇ월 ㅇㅇ일	
    MailGetMail, // 우편 받기
    MailGetAllMail, // 모든 우편 받기
    /// <summary>
    /// These three mail results share the same note but are separate members. Each one needs its
    /// own row in the table.
    /// </summary>
    MailResultGetAllMail, // 만료된 메일을 제외하고\n총 64건의 메일을 수령하였습니다.	
    MailResultGetAllMailWithoutExceptionMail,	// 만료된 메일을 제외하고\n총 64건의 메일을 수령하였습니다.
    MailResultGetAllMailWithExceptionMail, //만료된 메일을 제외하고\n총 64건의 메일을 수령하였습니다.",
    MailGOToMailBox,
    MailInfinityDungeonReward,
    MailCoocooBox,
    GuildMailAttendanceReward,
    //==========================================================
    // PVP
    //==========================================================    
    PVPTitle, // PVP
    PVPNotice,// 명예의 전당으로 가는 길!
    PVPSeasonOff, // PVP 시즌 종료, 시즌 종료 시점(날짜, 시간) 확인하기
    PVPNewSeasonOpen, // PVP1*시즌 시작, 아레나 랭킹상향 에서 활용하던 파일 있음.
    PVPAttackTeam, // PVP 공격 팀
    PVPWholeRanking, // 전체 랭킹
    PVPFriendRanking, // 친구 랭킹
    PVPFindFriend, // 친구 추가
    PVPBattleHistory, // 배틀 로그
    PVPReward, // 랭킹 보상
    PVPGetReward, // 보상 받기
    PVPComposeTeam, // 팀 편성		
    PVPStart, // 전투 시작!	
    PVPTotalBattleCount,// 전체 대전 수		
    PVPWinBattleCount,// 승리		
    PVPLoseBattleCount,// 패배
    PVPWinBattleRate, // 승률
    PVPBattleWin, 	// 전투에서 승리했습니다!			
    PVPBattleLose, // 전투에서 패배했습니다.		
    PVPStamina, // 우정포인트 차감	
			
    //우편함 공격당함	
    PVPOffense, // 공격	
    PVPDefense, // 수비	
    PVPOffenseHistoryEmpty, // 최근 7일간 공격 로그가 없습니다.		
    PVPDefenseHistoryEmpty, // 최근 7일간 공격 로그가 없습니다.		
    PVPShowOnlyRevenge,
    PVPRevenge,	// 복수하기(ㅇㅇ): UP 표시화살표숫자
    PVPRevenged, // 복수 완료
    PVPRevengeDefence, // 공격자가 복수하였습니다.	
    PVPRevengeFail, // 전투에서 패배했습니다		
    PVPRevengeSuccess, // 전투에서 승리했습니다.
    PVPViewRewardTitle,
    PVPRankingReward,
    PVPJoinReward,
    PVPGetRewardTitle,
    PVPRankingRewardMyInfo,
    PVPJoinRewardMyInfo,
    PVPLowestAdvantage, // 최악의 상성입니다.
    PVPBelowNormalAdvantage,
    PVPNormalAdvantage,
    PVPAboveNormalAdvantage,
    PVPHighestAdvantage,
    PVPRankLabel,
    PVPBattleHistoryLabel,
    PVPMyRankLabel,
    PVPVisit,
    PVPNextMatching,// 다음 매칭
    HonourPoint,// 명예 점수
    PrevHonourPoint,
    AcquiredHonourPoint,// 획득 명예 점수
    CurHonourPoint,
    RankInteger,
    ScoreInteger,
    FrequencyInteger,
    PVPMoreRanking,
    PVPSelectFirstTurn,
    PVPJoinTitle,
    PVPRewardNotice, // D-5 이내
    PVPMatching,
    PVPRanking,
    PVPQuest,
    PVPQuestObjective,
    PVPResetMatching,
    PVPQuestRewardTitle,
    PVPQuestRewardDesc,
    SortTitle,
    SortChange,
    ScrollToTop,
    Expedition,
    ExpeditionRegionReward,
    ExpeditionLevel,
    Mercanery,
    MyMercanery,
    ExpeditionEmptyMercanery,
    ExpeditionShouldChoiceMercanery,
    ExpeditionSetMercanery,
    ExpeditionChangeMercanery,
    ExpeditionExplainMercanery,
    ExpeditionInfo,
    RegionExpedition,
    ExpeditionOrganizeTitle, //편성
    ExpeditionOrganizeMapInfo,// 정보
    ExpeditionOrganizeMyHero, // 보유 영웅
    ExpeditionOrganizeAutoSelect, // 자동 선택
    ExpeditionOrganizeMercenaryCount,
    ExpeditionRewardNormal, //일반보상
    ExpeditionRewardOptainLordEXP,// 로드 획득 경험치
    ExpeditionRewardOptainHeroEXP,
    ExpeditionRewardOptainGold, //획득 골드
    ExpeditionRewardAdditional, // 추가보상
    ExpeditionRegionRateExplain,
    ExpeditionRewardDefaultTime, //기본 소요시간
    ExpeditionRewardAddExplain,
    ExpeditionRewardDiscoverArtifact,	// 비전 발견
    ExpeditionIng, // 대기
    ExpeditionListWaiting,	//대기
    ExpeditionListLetItGo,	// 원정 떠남
    ExpeditionListFinish,	// 완료
    ExpeditionListOrganize,	// 편성
    ExpeditionListFinishImmediately,	// 즉시 완료			
    ExpeditionListGetReward,	// 보상 받기			
    ExpeditionListOpenSlot,//슬롯 개방					
    ExpeditionLevelNormalReward,// 일반			
    ExpeditionLevelPlusReward,	// 추가 보상			
    ExpeditionLevelRedueImmediately,	// 즉시 완료 시간 감소
    ExpeditionLevelSlotCount,	// 슬롯 개수
    ExpeditionLevelDicoverRate,	// 발견 확률				
    ExpeditionLevelFlyingShipHP, //우주선 체력				
    ExpeditionLevelTubeMaxNumber,	// 편성 가능 인원			
    ExpeditionLevelUpgrade,	// 업그레이드			
    ExpeditionLevelAskUpgrade,	// 대기 중인 원정 잠금 파괴 후 업그레이드를 실시하시겠습니까			
    ExpeditionLevelUpTitle,	// 제트기 개량			
    ExpeditionStart, // 원정 출발			
    ExpeditionRequiredTime,	// 1회 소요시간			
    ExpeditionRewardFriendMercanery1, // 친구 창조물에게 우정포인트 ㅇㅇㅇㅇ 선물			
    ExpeditionRewardFriendMercanery21, //친구 창조물이 마일을 보내왔습니다							
    ExpeditionRewardFriendMercanery22, //개인서약중인 창조물에게 우정포인트가 전달됩니다						
    ExpeditionRewardFriendMercanery3,	//친구 창조물이 현재 원정에 참여중입니다			
    ExpeditionRewardFriendship,	//우정포인트	
    ExpeditionPresentFriendship,	//우정포인트 선물	
    ExpeditionRewardCompleteExplain,	// 클릭하여 보상 받기			
    ExpeditionRewardComplete, //원정 보상 획득			
    VeryGoodPrediction, // 내일 오전 ㅇㅇㅇ				
    ExplainGoldenAxe, // (골드 돌도끼 32개 확정 + ㅁㅁㅁ 보너스) + 섞은 횟수만큼 추가 보상
    ExplainAngelShoes,//(천사의 신발 3개) + 섞은 횟수만큼 추가 보상
    FriendGameFriend, // 등록된 게임 친구
    FriendFindFriend, // 게임 친구를 찾습니다!
    FriendMakeFriend, // 게임 친구를 등록하세요!	
    FriendLeftGiftPoint, // 잔여 수신/송신 횟수: ㅁ/ㅁ	
    FriendFindDefaultText, // 로드 이름 또는 코드
    WaitingAccept,	// 승낙대기		
    FriendVisitButton, // 방문
    FriendlyMatchButton, // 즐기기
    FriendlyMatchRewardMessage, // 우정포인트를 ㅁㅁㅁ만큼 셈했어요.
    FriendRemoveButton, // ㅁㅁㅁㅁㅁㅁ님과 게임친구를 해제하시겠습니까?	
    FriendGiftPointButton, // 우정포인트 선물:ㅁ/ㅁ
    FriendAddButton, // 친구 추가
    FriendAcceptButton, // 승낙하기
    FriendRefuseButton, // 거절하기
    FriendRequestTitle, // 게임 친구 요청
    FriendAddButtonTitle, // 친구 추가
    FriendFilteringWarning, // 부적절한 단어는 차단됩니다.
    // 타일 특성
    SkillTileOccupyEffect, // 스킬 타일, 특정 창조물 점령 보너스
    BossAppearTitle, // 보스 출현		
    SkillTileHelper,//스킬 타일					
    ItemTileHelper,//아이템 타일										
    ThisIsSkillTile,//이 타일에 전투응 잘 응원하면 응원한 창조물이 스킬을 획득합니다					
    AllDiedInMainMission,// 전멸	--전멸?
    TurnOverInMainMission,// 목표턴 초과 --생존초과
    TurnWarning, // 5턴이 남았습니다. (줄어드는 숫자만만 갱신)
    TurnNotice, //( ㅁ 턴 )
    OpponentFirstTurnNotice, // ㅁㅁㅁ님의 턴으로 시작됩니다
    CannotUseLordSkill,//	전멸로 전투에서 패배해 영웅 스킬을 사용할 수 없습니다.	
    LordLevelUPTitle,// 로드 레벨 UP		
    SmallInvenMercenary,	// 고용 가능	
    SmallInvenExplainExpedition, //원정 지역의 창조물을 수첩에서 확인하세요.
    SmallSelectDungeonMercenary,	// 원정 탐사지역에 있는 창조물을 선택하십시오.
    SmallSelectHero,// 원하는 영웅을 선택하세요. (고용 창조물)
    SmallSelectFriendMercenary,// 우정포인트 소모 창조물
    GetStaminaAsLordLevelUP,// ㅁ 스테미나를 획득하였습니다.
    GetMasteryPointAsLordLevelUP,//ㅁ 로드 스킬 포인트를 획득하였습니다.
    FullStaminaAsLordLevelUP,//스테미나가 가득찼습니다.
    UpgradeLordSkill,// 강화 가능
    OpenChallengeTitle,	// 도전 미션 개방		
    OpenChallengeAsIndex,// ㅇㅇ 스테이지 ㅇㅇㅇ 결과가 ㅇㅇ일 때 해금				
    OpenMissionDesc,	// 클리어한 목표 임무가 표시됩니다. 클리어한 목표 임무를 눌러 다시 도전하세요.
    BuffDebuffInfo,					// 강화 / 약화
    SkillDetailInfo,					// (상세 정보) 스킬
    EmmuneInfo,						// 면역
    PowerPointDetailPopup,			// 전투력 스테이터스에 대한 수치표기 안내...
    NeedReStartBecauseNewLanguage,	// 언어를 변경하셨습니다. 게임을 재시작 해야합니다.
    //==========================================================
    // 채팅
    //==========================================================    
    ChattingTitle,
    ChattingInput,
    ChattingSend,
    ChattingChannelChangeTitle,	// 채널 연결
    ChattingChannelChangeDesc,
    ChattingChannelInput, // ㅁㅁㅁ 채널에 연결됨		
    ChattingChannel, // ㅁㅁㅁ 채널
    ChattingChannelJoin, // 채널이 ㅁㅁㅁ 연결되었습니다
    ChattingJoinGuideMessage, // ㅇㅇㅇㅇ이 채팅에 참여했습니다.
    ChattingLeaveGuideMessage, // ㅇㅇㅇㅇ님이 채팅을 떠났습니다.
    ChattingServerNotice, // 운영자 메세지		
    ChattingBlock, // 차단하기
    ChattingUnBlock, // 차단 해제하기
    ChattingTabCommon, // 일반
    ChattingTabGuild, // 길드
    ChattingTabNewbie, // 뉴비
    ChattingNewbieJoin, // 뉴비
    ChattingGuildJoin, // 길드
    ChattingShowGuild, // 길드 관련 표시	
    ChattingCommonTitle,   // 일반
    ChattingGuildTItle,        // 길드
    ChattingNewbieTitle,      // 뉴비
    //==========================================================
    // 각종 타이틀
    //==========================================================    
    ScenarioTitle, // 시나리오
    LostIslandTitle, // 아마존
    WorldMapEventTitle, // 세계 이벤트

    ForsterTitle, // 육성
    ForsterDungeonBoardButtonText, // 육성 미션
    ForsterDungeonBoardDesc,
    ForsterPotentialButtonText, // 초월
    ForsterPotentialDesc,
    ForsterEXPComposeButtonText, // 동화
    ForsterEXPComposeDesc,
    ForsterRebirthButtonText, // 전생
    ForsterRebirthDesc,
    ForsterEquipSetButtonText, // 장비 설정
    ForsterEquipSetDesc,
    ForsterEquipGradeUPButtonText, // 장비 진화
    ForsterEquipGradeUPDesc,
    ForsterOKButtonText,
    ForsterNontSelectButtonDesc,
    //==========================================================
    // 게시판
    //==========================================================    
    BoardReadMore, // 더보기
    BoardBlindContent, // 블라인드 처리된 글입니다.
    BoardReportTitle, // 신고사전 없는 단어입니다. 
    BoardReportWrongContent, // 잘못된 정보/사실과 다름
    BoardReportAdsContent, // 광고/홍보글
    BoardReportSlangContent, // 욕설
    DungeonBoardInputDefaultText,
    HeroBoardInputDefaultText,
    GameStageBasicGameStart,
    GameStageBossGameStart, //보스 출현
    GameStageBossStageTitle, // Level up
    GameQuit,
    ScoreTableTitle,
    BuffIconInfo,
    MenuNotifyN,            // 메인메뉴에 할 일 표시
    GeneName,				// 유전자
    RecruitInfo,			// 영입방법
    RecruitShop,			// ~~~에서 구매
    RecruitDontKnow,		// 미확인
    RecruitScenario,		// 시나리오 목표 클리어
    RecruitEvent,			// 이벤트
    
    // 대륙 클리어
    ClearRegionClearTitle,		// 대륙 클리어 화면 제목
    ClearRegionChapter,			// ___ 챕터 클리어
    ClearRegiondProlog,			// 숨겨진 대륙의 비밀이 밝혀지고 있습니다.
    ClearNextStoryTitle,			// 다음 스토리 제목 표시.
    ClearEndChapterDesc,			// 챕터 종료 설명
    ClearStartChapterDesc,		// 챕터 시작 설명
    OpenEastContinent,			// 방벽의 동쪽 대륙 개방!
    //================================
    // 설정
    //================================
    OptionTitle, //"설정",	
    OptionGameVersionTitle, //"[ffff00] 소우주 버전 [-]",	
    OptionBasicTableTitle, //"[ffff00] 기본[-]",	
    OptionETCTableTitle, //"[ffff00] 기타 [-]",	
    OptionToggleOne, //"1개",	
    OptionToggleRoop, //"반복",	
    OptionToggleNo, // "OFF",
    OptionToggleOk, // "ON",
    OptionToggleRe,
    OptionSoundTitle, //"사운드 ON/OFF",
    OptionSoundBGMTitle, //"배경음",
    OptionSoundEffectTitle, //"효과음",
    OptionShakeTitle, //"화면 흔들림 페이스북 꺼짐	",
    OptionPushTitle, //"푸쉬",	
    OptionScenarioTitle, //"시나리오",	
    OptionWeatherTitle, //"날씨",	
    OptionCommunityTitle, //"커뮤니티",	
    OptionGameInquiryTitle, //"게임 문의",	
    OptionLogoutTitle, //"로그아웃",	
    OptionAccountLinkTitle, //"계정 연동",	
    OptionAccountLinkCompleteTitle, //"계정 연동 됨",	
    OptionAccountAlertDesc, //"계정이 연동되지 않으면\n이 기기에 저장된 게임 기록은 삭제됩니다.\n\n계정 연결 하시겠습니까?",
    OptionDropOutDesc, //"정말로 게임을 탈퇴하시겠습니까?",	
    OptionDropOutAlertDesc, //"게임에서 탈퇴하면 더이상 계정을 사용할 수 없고,\n현재 플레이 중인 게임 기록을 복원 할 수 없습니다.",	
    OptionNotice, //"공지사항",	
    OptionGameGuide, //"가이드와 팁",	
    OptionProvision, //"이용약관",	
    OptionTimeZone, //"서버 시차",	
    OptionGameDrop, //"게임 탈퇴",	
    OptionGameDeveloper, //"개발진 소개",	
    OptionAccountCertification, //"계정 인증",	
    OptionLanguage, //"언어 설정",	
    OptionServer, //"서버",	
    OptionCustomerCenter, //CS 센터	
    OptionRestorationConsume, //복구형 소모
    OptionGraphicsLow,
    OptionGraphicsMiddle,
    OptionGraphicsHigh,
    OptionGraphicsTitle, //그래픽 품질 설정
    OptionDungeonUIModeTitle,
    OptionDungeonUILeft,
    OptionDungeonUIRight,
    OptionGraphicQuality,
    OptionGraphicFrame,
    //==========================================================
    // 푸시 설정
    //==========================================================    
    OptionAllNotify, // "푸시",
    OptionGameNotify, // "게임 진행 알림", 부분 > 전체로 변경
    OptionNoticeEvent, // "소식 및 이벤트",
    OptionIOSPushNotify, //"휴대폰 푸시 알림",
    OptionNotifyNo, //"OFF",
    OptionNotifyOk, // "ON",
    //==========================================================
    // 진동
    //==========================================================    
    OptionAllShake, // "진동",
    OptionGameShake, // "게임 진동", 부분 > 전체로 변경
    OptionNotifyAgree,
    OptionNotifyDisagree,
    OptionAwakeningSkillSkip,
    OptionAwakeningSkillSkipYes,
    OptionAwakeningSkillSkipNo,
    //==========================================================
    // 기프트코드
    //==========================================================    
    CouponTitle,	 //기프트 코드
    CouponDesc, // 입력된 코드는 반영될 때까지 ...
    LoadingWaitDesc,
    ReplayScenarioDungeon, // 해당 던전을 재시청하시겠습니까?
    DimensionAttackTeam, //	공격팀
    DimensionRematchingStage, // 재매칭 단계
    DimensionStartGame, //대전 시작
    DimensionStageName, // 단계 ㅇㅇㅇㅇ 
    DimensionVSTitle, // VS 인터페이스 결과
    DimensionReMatchingTitle, // 재매칭 결과
    DimensionNotTileDesc, // 제한 조건에 해당하는 타일이 있어 이동할 수 없습니다
    DimensionAllClear,
    DimensionRestart,
    DimensionNext,
    Costume, // 코스튬
    CostumeShowWeapon, //무기지정
    CostumeLordCostumeExplain, //로드 코스튬은 로드에게 착용시킬 수 있습니다., 탈리스만 해제
    CostumeCostumeExplain, // (XX 시나리오 b 클리어 시 획득) || 신규유입유저 보옥상자로 획득.[솔" : "[첫 로그인 이벤트에서 획득.")
    CostumeStatPopupTitle,
    CostumeStatLordExplain,	//스테이터스 로드 착용시 능력치
    //==========================================================
    // 업적
    //==========================================================    
    AchievementPoint, // 업적달성
    AchievementDaily, // 일일업적
    AchievementDungeon, // 배틀업적
    AchievementBattle, // 스테이지업적
    AchievementHero, // 영웅업적
    AchievementEnchant, // 강화업적
    AchievementMisc, // 기타업적
    AchievementSubjected, // 0/0 도전		
    AchievementNotifyTagDaily, // 해야 할 업적(N)
    AchievementNotifyTagDungeon, // 해야 할 업적(N)
    AchievementNotifyTagBattle, // 해야 할 업적(N)
    AchievementNotifyTagHero, // 해야 할 업적(N)
    AchievementNotifyTagEnchant, // 해야 할 업적(N)
    AchievementNotifyTagMisc, // 해야 할 업적(N)

    AccountConnectMessageBox,//계정을 연동하면 이기기와\n다른기기에서 동일한 계정으로\n게임을 할수있게됩니다.\n 연결 하시겠습니까?
    AttackTeamSet,//해당 슬롯을 공격팀으로 설정하시겠습니까?
    AttackTeamSave,
    AttackTeamClear,//편성 해제
    //==========================================================
    // 연구소
    //==========================================================    
    LaboratoryReceiptTimeGuide, // 생성 소요시간을 기준으로 금일 24시 생성완료 & 금일 12시 생성완료
    LaboratorCollectionName, // 이름.
    LaboratorDrawCutsName, // 이름.
    LaboratorReceiptName, // 이름.
    LaboratoryFreeButtonText, // 버튼 말줄임 문제로 추가
    LaboratoryPayImmediateButtonText, // 버튼 말줄임 문제로 추가
    LaboratoryPayAdditionalButtonText, // 버튼 말줄임 문제로 추가
    LaboratorPopupLevelText, // 레벨
    LaboratorPopupLevelDesc, // GUI 연구소 레벨Up 시스템 설명. min(ㅁ, 설계도ㅁ 설치 수)= 최대 생성 등급. ㅇㅇ단계마다 최대생성등급ㅇ+. * 필요 연구소.
    LaboratorPopupTimeText, // 시간
    LaboratorPopupCollectionAmountText, // 수집: 수량 + X
    LaboratorPopupCollectionPaymentText, // 유지비: 
    LaboratorPopupDrawCutsAmountText,// 드로우 컷 생산 : 수량씩 생산 + 무료보상
    LaboratorPopupDrawCutsFreeCountText, // 무료
    LaboratorPopupReceiptAmountText, // 개조설계도 생산 : 마나석 수량 씩 생산 + 씩 소모
    LaboratoryPopupReceiptZone0, // n 시간마다
    LaboratoryPopupReceiptZone1, // n 시간마다 +상시 가동 보상
    LaboratoryTodayCompleteCreate, // 금일중 생산 완료.
    LaboratoryAdditionalCreate, // 추가 생산
    LaboratoryDrawCutsAdditionalCounts, // 추가 생산은 최대 ㅁ회 가능합니다. 
    LaboratoryGeneCultureDeviceName, // 유전자 배양기
    LaboratoryGeneCultureInsertText, // 설계도 1장당 유전자 1개 보상횟수 업그레이드시 영구적용
    LaboratoryGeneCultureCultureText, // 2시간마다 ㅇ 제조 진행 설계도ㅁ 유전자ㅇㅇ
    LaboratoryGeneCultureWaitingText, // 설계도 배양 중입니다.
    LaboratoryGeneCultureCompleteImmediately, // 다음 제조 완료 시간 & 시간 단축
    LaboratoryGeneCultureNeededGene, // (개조설계도 수량 )개당 (지원 유전자 갯수)제공
    LaboratoryGeneCultureAcquirableGene, // 획득 가능 유전자
    LaboratoryGeneCultureNotAvailble, // 아직 배양할 유전자가 없습니다
    LaboratoryGeneCultureInitWaitingTime, // 대기시간 ㅁㅁㅁㅁㅁ
    LaboratoryGeneCultureSelectHero, // 희망 영웅 선택
    LaboratoryGeneCultureRandomHero, // 무작위
    LaboratoryGeneCultureSelectiveHero, // 택일 식
    LaboratoryGeneCultureAcquiredHero, // 무작위 영웅이 선택됐습니다. 건
    LaboratoryGeneCultureConfirm, // 사용 가능한 설계도 수량이 충분합니다. 배양가능 창조물 획득 가능
    LaboratoryHelpText, // 연구소 기여 활동으로 획득 가능한 미확인 [ffffff]코인[-]의 획득 가능 종류를 확인할 수 있습니다.
    LaboratoryCommonUnknownRecuritDesc, // 모든 목표 Grade 클리어 시 획득
    LaboratoryBuleUnknownRecruitDesc, // 영웅 연구 레벨 5 쿠폰 합성 시 5개 확정
    LaboratoryAllUnknownRecruitDesc, // 전용 영입 조건
    LaboratoryAcquiredCreatureAndGenes, // 현재 최대 제조 창조물 + 유전자 수
    //==========================================================
    // 대전 PVP
    //==========================================================    
    PVPLobbyPVPDesc, // 명예의 전당 ㅁㅁㅁㅁ에서 PvP 활성화
    PVPLobbyDimensionDesc, // 대분파 ㅁㅁㅁㅁ에서 대전 활성화
    PVPLobbyGuildRaidDesc, // 영광의 전당 ㅁㅁㅁㅁ에서 길드레이드 활성화
    PVPLobbyButtonOffDesc, // 기능 개방 미션 완료시 활성화
    PVPLobbyCominSoonDesc, // 준비 중 입니다.
    //==========================================================
    // 뽑기
    //==========================================================    
    GachaRepurchase, // 다시금 뽑기
    GachaOneMore, // 이번 한번만 더!
    GachaExit, // 안해도 된다고?
    ShopPurchasePopupTitle, // 구매 - ㅇㅇㅇㅇ
    ShopNeedCost, // 필요 비용 ㅇㅇㅇㅇ
    AchievementGetReward, // 보상 받기
    AchievementRewarded, // 완료	
    AchievementRewardTitle,        // 보상
    AchievementGoMenu, // 확인하러 가기
    AchievementAllExplain, // 업적 달성 시 보상	
    EventMenu, // 응모
    EventTitle, // 응모
    TitleTouchScreen, // Touch Screen
    TitleLoginWithGuest, // Login by Guest
    TitleLoginWithAccount, // Login by Account
    PatchingPercent,// 0%              , 100%     --> 퍼센트 설정
    LoginID, //ID
    LoginPW, //PW
    LoginButtonTitle, // LOGIN
    LoginPoupTitle		, // Login
    LoginGuest		, // Login as Guest
    LoginCreateAccount	, // Create Account
    LogginNickName		, // Nick Name
    MakeNickNameLord		, // 로드의 이름을 만들어주십시오.

    ReSetInDimention		,// 대륙의 비밀을 파헤쳐라
    AttackTeamSlotDesc1		, //{0}는 지조의 증표입니다500L
    AttackTeamSlotDesc2, // {0} 게임시간 충전으로 해제할 수 있습니다. ({1}~{2} 걸림)
    GetNewSkill, // 새로운 스킬 습득
    TutorialItem, // 기념 아이템
    SmeltMaterialMix, // 조합
    SmeltMaterialDismantle, // 분해
    SmeltMaterialMixDesc, // 루비를 조합해 다른 등급의 루비 획득
    SmeltMaterialDismantleDesc, // 루비를 분해해 다른 등급의 루비 획득
    SmeltMaterialDoMix, // 조합하기
    SmeltMaterialDoDismantle, // 분해하기
    SmeltMaterialComposeResult, // 조합 결과
    SmeltConsumeCount, // 사용갯수
    SmeltGainCount, // 획득갯수
    SmeltMaterialComposeAmountResult, // 수량
    SmeltItemNationalCount, // 보유 갯수
    DailyInfoPopupDesc, // 21시부터 다음 1일간 표시 안함. 당일 설정 값은 다음 1일 (당일 21시 ~ 익일 21시 까지 표시 안함.)
    TipTitle, // TIP
    WithdrawExplain, // (기간내 점유율 점유율 10000 % - 300% = 9700%의기여도를 정산하여 수당을 정산합니다.)
    WithdrawExplainForGuest, // 게스트 게정은 재설치시 모든 기록이 유실됩니다. 받은 보상을 가지고 장소이동은 후 수령이 가능합니다.

    WithdrawConfirm, // 글을 입력해주세요.
    WithdrawMakeSure, // 게임 탈퇴
    WithdrawWrongInputConfirmText, // 잘못된 표기법입니다.
    WithdrawFinish, // 위의 글을 입력해주세요. 입력을 완료해 주시면, 본격적으로 탈퇴 요청이 진행됩니다. \n 문의사항은 고객센터로 연락 바랍니다.
    WithdrawRollback, // 위 탈퇴 안내를 숙지하였으며, 해당 안내에 동의함을 확인합니다. 이 게정은 a월 a일 a요일부터 90일후 계정 및 모든 유저 정보가 완전 삭제됩니다. 기간 경과 후 이미지 로딩 여부에 따라 1달 이내 담당자가 확인하고 지급 처리 됩니다.(환급일이 가까울수록 지급까지 오래 걸릴수 있습니다.)
    WithdrawCheckWord, // 90일 내 언제든지 탈퇴를 취소할 수 있습니다.
    RatePopupTitle,  // 소우주 상점 평점 평가
    RatePopupDescription, // 평가해 주셔서 정말 감사합니다!\n저희도 소우주를 더욱 발전시킬 수 있도록 노력하겠습니다.
    RatePopupAccept,// 평가하기
    RatePopupDecline,// 안 할래요
    RatePopupRemind,// 나중에 할게요

    ChangeControllerDesc, // 조작방법 선택
    ChangeControllerLeftButton,// 객체 조작 방식
    ChangeConterollerRightButton,// 화면 조작 방식
    ChangeControllerDesc2,// 객체 조작 방식이 화면 조작 방식보다 더 간편하고 직관적인 조작 법입니다.

    DontShowAgainToday,		// 오늘 하루 보지 않기
    BuyImmediately,			// (퍼센트기호)구매 : 
    SubscriptionTerms,		// 새로 무료 보상이 도착 시 마일함을 통해 전달 됩니다.\n(단 월간 소우주 선물과 함께 전달되는 마나석 ㅇㅇ개는 현금 소우주 선물로 전달 됩니다.)\n
    ViewSubscriptionTerms,	// 세부 이용약관 
    MonthlyDeliveryCoocooPresent,	// 현금 소우주 선물
    MonthlyDeliveryDay,				// Day
    MonthlyDeliveryPurchaseResult,	// 현금 ㅇㅇ개 획득했습니다.
    MonthlyDeliveryReceived,		// 현금 %d개 획득했습니다.
    MonthlyDeliveryRenewAvailable,	// 현금 소우주 선물 갱신 가능\n갱신후 획득과 함께 미갱신분 획득 하시겠습니까?
    MonthlyDeliveryCoocooJewelPresent,	// 현금 소우주 선물과 함께 말차 선물
    MonthlyDeliveryDescription,			// 이벤트 기간 중 갱신이 성공 시에는\n${기간 상승어}$%d일 간 현금 소우주 [ff9933]${마나석}$%d개[-]${기간 상승어end} 가 추가로 지급됩니다.
    MonthlyDeliveryPeriod,				// 기간 : %s ~ %s
    MonthlyDeliveryRemainCount,			// 남은 수령 횟수 : %d회
    MonthlyDeliveryMessageWhenGotJewel, // 마나석 ㅁ개가 지급되었습니다.
    MonthlyDeliveryMessageWhenGotRenew, // %s 이 마나석 %d개로 환전됐습니다.
    MonthlyDeliveryRenewAvailableWithBonus, // [781255FF]${기간 상승 기호}$%d일[-]간 매일 [ff9933]${마나석}$%d개[-]${기간 상승기호end}가 추가로 지급됩니다.\n[FF0000]${경고 문구}$(+경고 hide 문구)[-]${경고문구end}
    MonthlyDeliveryRenewAvailableWithBonusNoColor, // [781255FF]${기간 상승 기호}$%d일${기간 상승기호end} 간 매일 ${마나석}$%d개${기간 상승기호end}가 추가로 지급 됩니다.\n${경고 문구}$(+경고 hide 문구)${경고문구end}
    MonthlyDeliveryRenew,				// 갱신
    MonthlyDeliveryPromotion,			// 기능 개방 이벤트
    MonthlyDeliveryCheckMailBox,		// 갱신 선물은 마일함에서 확인해 주세요.
    MonthlyDeliveryRightToCancel,		// 다음 결제가 시작되는 %s 전까지 아무 때나 구매를 취소할 수 있습니다.
    MonthlyDeliveryPurchaseResultRenew,	// 갱신을 포함하여 현금 %d개 획득 했습니다.
    MonthlyDeliveryRenewAvailableBubble, // 마일함에서 갱신 가능
    MonthlyDeliveryPromotionMailBox,	// 기능 개방 이벤트는 마일함에서 확인해주세요.
    MonthlyDeliveryReceivedImmediately,	// 이 도착시에 미갱신분을 즉시 마나석으로 환전하여 획득합니다.\n(갱신하지 않은 보상도 포함)
    MonthlyDevlieryExtendInPeriod,		// 이벤트 기간 중 갱신이 성공 시에는
    MonthlyDevlieryExtendBonus,			// 간 현금 소우주 %s개가 추가로 지급됩니다.
    MonthlyDeliveryLeftDay,				// %d일 남음
    DailyCoocooGiftProvision,			// - 한 번 구매 시 30일 간 제공 됩니다.
    DailyCoocooGiftBonus,				// 보유 중일 때 매일 소우주 %d개 획득
    DailyCoocooGiftProvisionWhenPurchased,	// 구매시 소우주 %d개 획득
    DailyCoocooGiftProvisionLimit,		// - 구매 한도 : 다섯 (+연금정화상자 17-10 해금) 개
    DailyCoocooGiftRenewTitle,			// 소우주 선물 제공
    DailyCoocooGiftRenewBubbleTextNormal, // 소우주 선물 갱신 가능
    DailyCoocooGiftRenewBubbleTextPremium, // 초월 소우주 선물 갱신 가능
    DailyCoocooGiftRenewItemDescription,	//"소우주의 지하에서 연금약물이 \n풍부한 진압 샘이 발견됐습니다.\n연금포인트 증가에 효과적입니다.",
    ShopEventEnableEquipQuality, // 획득 가능 장비 등급 : %s 이하
    ShopEventYearMonthDay, //	%s년 %s월 %s일
    ShopEventHourMinute, // %s시 %s분
    ShopExpandInventory, // 장비 획득으로 인벤토리가 꽉찼습니다.\n유니파이드 인벤토리로 가서 장비를 판매하거나 영웅에게 장착해주세요.\n또는 창고를 확장해주세요
    ShopGoInventory, // 유니파이드 인벤토리로 이동
    ShopHonorShop, // 명예의 전당
    ShopHonorCoocooScrip, //명예의 전당 [ffffff]교환권 상자[-]
    ShopHonorLeftTime, // 초기화 까지 %s 남았습니다.
    AttendanceCheckTitle, // 출석체크 확정 보상
    AttendanceCheckRenew, // 갱신
    AttendanceCheckRefreshTime, // 갱신하지 않으면 %d일 %d시 이후에는 매일 0시 초기화 후 %d 부터 다시 채워나갑니다.
    AttendanceCheckNotice, // 출석체크 한 번으로 오늘의 보상 받기 가능합니다.
    AttendanceTitleInLobby, // 오늘의 보상
    DetailDescriptionGold, // 게임 내에서 화폐로 쓰입니다. ${던전}$던전${던전end}을 ${스토리}$스토리${스토리end}대로 진행 ${상점}$상점${상점end} 판매 통해 획득가능 합니다.
    DetailDescriptionCash, // 인벤토리 ${상점}$상점${상점end}, ${뽑기}$가챠${뽑기end}에서 사용 가능합니다. 유료 상품 구매를 통해서 획득 가능 합니다.
    DetailDescriptionManastone, // 유전자, 초월진화석, ${가속}$즉시완료 가속${가속end}에 사용됩니다. 상점 구매 또는 유료 구매 등으로 획득 할 수 있습니다.
    DetailDescriptionGacha,		// 창조물의 유전자를 섞거나 이벤트 가챠에서 사용된다.\n이벤트, 컨텐츠, 판매, 한정 판매 등으로 획득할 수 있다. || 이벤트, 컨텐츠, 판매, 한정 판매 등으로 획득할 수 있다.
    DetailDescriptionFriendshipPoint, // 유전자, 초월진화석, 즉시완료 가속에 사용됩니다. 상점 구매 또는 유료 구매 등으로 획득 할 수 있습니다.
    DetailDescriptionStamina, // 조합에서 남발되며 스토리 진행으로 사용됩니다. 일정 시간시다 회복되며 최대값 도달시 충전은 멈추지만, ${스토리}$스토리${스토리end} 진행 등으로 사용되면 다시 충전이 일어납니다.
    SettingStrategy,
    StartAccountSyncTitle,
    RefillCount, // 갱신 횟수
    PurchaseLimitDaily, // 일간
    PurchaseLimitWeekly, // 주간
    PurchaseLimitMonthly, // 월간
    PurchaseLimitLifely,
    LoadingSetEquipmentTitle,
    SocialInviteFriend,
    SocialInviteFriendTitle,
    SocialInviteFriendContent,
    SocialInviteFriendURL,
    SocialInviteFriendURLForIOS,
    //==========================================================
    // 타이틀
    TitleWaitGoLobby, // 로비로 이동 중입니다.
    // 소지금 확인
    OwnProperty, // 소지금
    OwnPropertyExplain, // 현재 보유하고 있는 금액이에요.
    OwnPropertyTotalProprerty, // 전체 {0}
    OwnPropertyCashProprerty, // 유료 {0}
    OwnPropertyFreeProprerty, // 무료 {0}
    ShopCheckItem, // 잡지를 확인했어요.
    ShowSpecialTradeLow, // 특별 판매 2 ~ 5개씩 구매 가능합니다.
    ShowPurchaseTradeLow, // 일반 판매 처음 구매 시 %d개 60 초과 구매 가능
    //==========================================================
    // 연령제한
    ParentAgreement, // 게임 이용 시 학부모님 동의 중요 AgeLimitGuide
    ParentAgreementContent, // 본 게임은 만 14세(~17세) 이용 불가, 만 18세 이용가 판정\n사실과 다를 경우 서비스가 정지될 수 있습니다.
    AgeLimitGuide, // 연령제한 턴 2.5 시간
    BirthYear, // 년
    BirthMonth, // 월
    BirthConfirm, // 확인
    // 정책 및 약관 동의
    PolicyTerms, // 정책 및 약관 동의
    PolicyTermsGuide, // 본 게임을 이용하기 위해서는
    //==========================================================
    // 성우 일괄 다운로드
    HeroVoiceAskDownloadInTitle, // 데이터 일괄 다운로드 받기
    HeroVoiceAskDownloadInLobby, // 한 번에 전부 받아두기
    HeroVoiceDownloadCompleted, // 다운로드 완료
    HeroVoiceTitle, // 선택한 언어 : ko
    HeroVoiceAdditionalDownload, // 이미 {0} 파일을 다운로드 하셨습니다. 추가로 {1} 파일을 다운로드 하시겠습니까?
    HeroVoiceNotAvailableLanguage, // 다운로드 가능한 성우언어가 없습니다.
    HeroVoiceLastestVersion, // 최신상태입니다.
    HeroVoicePatchTitle, // 업데이트 가능
    HeroVoiceTip, // {0} 파일 {1} 과 {2} 는 다운로드가 불가능합니다.
    HeroVoiceSelect, // 언어 선택
    HeroVoiceDownload, // 다운로드
    HeroVoiceKorean, // 한국어
    HeroVoiceEnglish, // 영어
    HeroVoiceJapanese, // 일본어
    HeroVoiceChinese, // 중국어
    HeroVoiceChinese_CN, // 중국어(간체)
    //==========================================================
    // 서버 선택
    ServerSelectTitle, // 서버 선택
    ServerFrontier, // Frontier
    ServerGlobal, // Global
    ServerAsia, // Asia
    ServerKorea, // Korea
    ServerJapan, // Japan
    //==========================================================
    CommonRecommend, // 추천
    RecommendButotnTitle, // 추천 상품
    //==========================================================
    EightAttendanceRewardEvent, // 8주년 출석체크
    //==========================================================  
    CommonInfinityDungeon, // 용왕
    InfinityDungeonLevelTitle, // 난이도
    InfinityDungeonLevelNormal, // 노말
    InfinityDungeonLevelHard, // 하드
    InfinityDungeonLevelHell, // 헬
    InfinityDungeonInitTimeTitle, // 초기화 시간
    InfinityDungeonInitTime, // 매일 00시
    InfinityDungeonClearStageTitle, // 클리어한 층
    InfinityDungeonClearStage, // %d 층
    InfinityDungeonRewardInfoTitle, // 보상 정보
    InfinityDungeonRankingTitle, // 등록된 점수 순위
    InfinityDungeonLevelPopupTitle, // 난이도 선택
    InfinityDungeonRankingRegTime, // 전일 21시
    InfinityDungeonAlreayGetReward, // 이미 받은 보상
    InfinityDungeonRewardPopupTitle, // 용왕의 규칙 표기
    InfinityDungeonRankingPopupTitle, // 등록 점수 순위 표기
    InfinityDungeonScoreTurnLimitTitle, // 턴 제한 분기
    /// <summary>
    /// SUVIVAL_ALL, SUVIVAL_1 and SUVIVAL_2 are consecutive. Names stay as written because code
    /// refers to them by these names.
    /// </summary>
    SUVIVAL_ALL,
    SUVIVAL_1,
    SUVIVAL_2,
    //==========================================================
    EventCoinButtonTitle, // 이벤트 교환
    CommonFunctionallity, // 기능
    EventCoinDescInDungeonList, // 이벤트에서 획득 가능한 장비 종류는 「이벤트 교환」내의
    EventCoinEquipmentGradeUPDesc,	// 장비의 <color=#b03a3a>[FF5600]조력[-]</color>을 늘리면, 보너스 효과 값이 높은 성좌기어를 소환합니다.</color>
    EventCoinEquipmentGradeUPLabel,	// 조력
    EventCoinEquipmentGradeUPAdd,	// +
    EventCoinEquipmentGradeUPDel,	// -
    EventCoinEquipmentHaveCostTitle,	// 보유 조력
    EventCoinShopTab1,	// 조력
    EventCoinShopTab2,	// 물약
    EventCoinShopTab3,	// 상자
    EventCoinCoocooScriptTab1,
    EventCoinCoocooScriptTab2,
    EventCoinCoocooScriptTab3,
    EventCoinEventLeftTimeDays,	// 일 남음
    ChangeNickNamePopupTitle,	// 로드 닉네임 변경
    ChangeNickNameDesc,	// 창의성과 교육적 목적으로 장식의 변경은 자유롭습니다. [!once] 4000 사술력이 소비되면, 스토리에 등장합니다.
    ChangeNickNameWarning,	// 로드의 닉네임의 변경은 1회의 무료입니다.
    ChangeNickNameComplete,	// 변경에 성공했습니다.
    GetCreatureGene, // [FF8040]창조물[-]의 [FF8040]유전자[-] 등급: [ff9933]%s[-]
    Use, // 사용
    Level,               
    RepeatPlayGUITitle,		// 시뮬레이션 보고서
    RepeatPlayExplain,		// 설정된 분석할 [FF8040]분파(&s)[-]을 몇 회 진행할지 선택합니다. 창조물과 보상이 랜덤한 분석은 중간부터 반복될 수 있습니다.
    RepeatPlayStamina,		// 설정된 스테미나(ss)가 모두 소모될 때까지 진행하고, 창조물을 이용한 분석은 횟수와 함께 사라질 수 있으니 주의해 주십시오. 다마고치의 있어서 보상은 가능.
    RepeatPlayCount,		// 횟수 설정
    RepeatPlayExplainMercenary,	// 창조물 선택
    RepeatPlayAutoSelectMercenary,	// 창조물 자동 선택
    RepeatPlayRewardTitle,		// 결과 보고
    RepeatPlayClearCount,		// 보유 [FF8040]『영예의 물표』[-] 획득
    RepeatPlayAccumulatedStamina,	// 우정점수 정보 결과 보고
    RepeatPlayCoocooBoxCount,	// 소우주 상자ss개 획득
    RepeatPlayFinish,		// 모든 분석 작전이 끝났습니다. 다시 작전 시작하시겠습니까?
    RepeatPlayKeepTry,		// 이대로 작전을 계속하겠습니까?
    RepeatPlayTimes,               
    RepeatInfinityPlayGUITitle, // 용왕의 규칙 반복 전투
    RepeatInfinityPlayExplain, // [next] 최대 %d 층까지 반복 전투 가능\n[prev]클리어 할 층수를 선택 해 주세요.
    RepeatInfinityPlayClearCount, // 클리어 층수 : %d 층
    RepeatInfinityPlayClearTargetCount, // 진행할 층수 : %d 개
    RepeatInfinityPlaying, // 반복전투 진행 중
    RepeatInfinityPlayingInfo, // [next] 화면을 터치하지 마세요. [prev]제외한 영역에 터치 시\n[next]반복전투가 종료됩니다.
    RepeatInfinityPlayEnd, // 반복 전투 종료
    EquipDivert, // 전환
    EquipDivertOwn,		// [FF8040]소유[END] | [FF8040]보유[END]
    EquipDivertMeterial,	// 재료
    EquipDivertResult,	// 획득 전망
    EquipAlchemyCoocooSetModScript,	// 장비 획득 시 영광의 긍지가 프리셋{0}로 변경됐어요.
    EquipAlchemyCoocooScript1,		// 불필요한
    EquipAlchemyCoocooScript2,		// 이미 자동분해 철회 설정이에요.
    EquipAlchemySetMode,	// 세트 효과 변경 설정
    EquipAlchemySetModeCount1,	// 점이 부족합니다. (%d/%d)
    EquipAlchemySetModeCount2,	// 최대 %d건의 설정이 가능합니다. (%d/%d)
    EquipMonthlySet,                    // 장비 건수 제한
    EquipMonthlyTitle,			// 장비 설정 제한
    EquipMonthlyExplain,		// [ff6b00]${최대 수령 횟수}$현재 장비 획득이 불가능 합니다. 월간 장비 최대 건수(%d건)를 초과했습니다. 건수가 줄어들때 까지 획득이 불가능합니다.
    EquipMonthlyExplainTime,	// [00bcff]${갱신 시간}$매월 {0}일 6시 초기화  ( 5일 남음 )
    EquipTranscend, // [성좌의 축복] 사용 시 장비의 [ff81e1]${최대 레벨 상승}$상한선을 개방할 수 있어요.
    EquipTranscendBeforeEnchantMax, // 강화가능 상한 %{0}->{1}
    EquipTranscendAfterEnchantMax, // 이미 성좌의 축복이 적용된 장비입니다.
    EquipTranscendPopupTitle, // 지금 개방된 강화가능 상한이에요.
    EquipTranscendPopupDesc, // 강화 불가 레벨 해금을 원하시면 화살표를 누르세요.
    EquipTranscendSetSSCount, // 성좌의 축복
    EquipTranscendSetSCont, // (보유중 %d개)
    EquipTranscendSetACount, // 강화 조건 한계치 상승(상급 장비)
    EquipTranscendSetPlatinumCount, // 강화 조건 한계치 상승(최상급 장비)
    EquipTranscendCheckDesc, // 성좌의 축복을 확인 해 주세요.
    EquipTranscendItemDesc, // 개방하려는 상한선을 획득할 아이템을 확인해 주세요.
    EquipTranscendBeforeTitle,// 개방 전
    EquipTranscendAfterTitle, // 개방 후
    EquipTranscendMaterialTitle, // 소모 아이템
    EquipTranscendResultTitle, // 장비강화 한계 개방 성공
    DormantAttendanceUser, // [86ac3c][!once]과거에 [!once]소우주를 [SYSTEM]즐기시던 영웅님의 귀환을 환영합니다. [!once]소우주[예전과 같이 즐겁게 파닥이는 심장을 위하여...[-]\n\n※ 장기 미접속자에 대한 보상 백서를 확인하세요.
    ArenaReward,	// 아레나 랭킹 달성 보상
    NewAttedanceUser,   // [86AC3C][!once]신규 유입 특혜!\n휴대폰 등록으로 삼총사 획득 이벤트 상시 이용 가능합니다. \n게임 초반은 휴대폰으로 게임을 플레이할 때 발생되는 통신비로\n중급자 이상의 유저들보다 더 큰 [86AC3C]${높은 과금}$고비용[END-E]이 발생할 수 있습니다.\n\n휴대폰을 등록해 신규 특혜 이벤트에서\n영웅급 창조물인 [ffb455]풍선력[-] [00bcff]방울이[-] [FF81E1]재주꾼[END]들을 획득하세요!\n\n연속 출석 이벤트의 자세한 정보는 0점 응모 보상으로 이동하여 \n[FF81E1][자세히] > [연속출석]에서 확인 가능합니다.
    //==========================================================
    // 파티
    //==========================================================    
    GuildRaidInitTitle,		// 초기화
    GuildRaidRinkingTitle,		// 현재 순위
    GuildRaidInitTime,		// 초기화 
    GuildRaidRankingInfo,		// 랭킹 정보
    GuildRaidRewardInfo,	// 분파 개척 보상
    GuildRaidRewardReceive,		// 보상 받기
    GuildRaidRankingPopupTitle,	// 랭킹 정보        
    GuildRaidRankingCurrentRank,	// 전일 순위
    GuildRaidRankingJoinTitle,	// 참여한 인원
    GuildRaidRankValueText,	// ${RANK}순위
    GuildRaidRankingLastWeekTop,// 최고 순위의 파티
    GuildRaidDungeonDetailMyScore,	// 현재 파티 획득 점수
    GuildRaidTurnGradeDesc,		// 난이도 ${난이도}$설정 눌러 변경${난이도end} || 난이도에 따라 점수가 다름
    GuildRaidMapBonusPopupTitle,		// 지역 보너스                   
    GuildRaidNewSeasonLastTopGuild,		// 이전 1위 파티
    GuildRaidRewardResultPopupTitle,	// ${AMT}×{0}  목표 보상
    GuildRaidRewardResultDesc,	// [ffffff]오늘의 개척 기여 획득 점수 정산이 완료되었습니다.[-]
    GuildRaidAllClearPopupTtitle,		// ${EP}419×{0}  개척 완료 보상
    GuildRiadAllClearPopupDesc,		// [ffffff]오늘의 개척 기여 활동 획득 점수 정산이 완료되었습니다.[-]
    GuildRaidAllClearDungeonClear,	// [fffffe]신규 던전을 개방하시려면 전체 던전을 클리어해 주세요.[-]
    GuildRaidAllClearScenarioOpen,	// [fffffe]신규 스토리를 개방하시려면 기여 보상이 필요합니다.[-]
    GuildRaidRewardTitle,		// 기여 보상
    GuildRaidRewardInfoPopupTitle,	// 기여 보상표
    GuildRaidRewardInfoPopupDesc,	// [fffffe]마일함[-]으로 8시간마다 [fff600]일일[-] 보상을 드립니다.[616161ff] | 자세한 사항은 악이론 문서를 확인하세요. (2018-10-10)[-]
    GuildRaidRewardTabDaily, //"일일 개척",            
    GuildraidRewardTabDailyGuild, // "파티 개척",                    
    GuildRaidRewardTabWeek,	// "개척 기여 활동",            
    GuildRaidResultCurrentScoreTitle, // "오늘 획득",                     
    GuildRaidRewardAddScoreTitle, // "($AMT)×{0}",			
    GuildRaidRewardHighScoreTitle, // "(${OUTLY}최고 보상{OUTLYend})",                    
    GuildRaidKeyCnaYouUseKey, //펑션콜로 하기 "던전을 개척하려면 [fff600]개척 이론서[-]가 ${EA}1★{0}★1{/EA}개 필요 합니다.[ffffff][펑션콜처력=%d처력]",
    GuildRaidKeyCnaYouUseCash, //"이론서가 부족해 유료 소우주 [ff9933]${MARK}9{/MARK}${EA}1★{0}★1{/EA}30{0}[-]가 소모됐어요. ",                
    GuildRaidCharacterDetailTitlte, //"창조물 분석" ,          
    GuildRaidCharacterDetailPlayer, //"플레이어",               
    GuildRaidCharacterDetailMonster, //"보스 분석", 
    GuildRaidCharacterDetailDesc, //"[800000ff]${MARK}9{/MARK}분석 완료[-]\n세계의 날에는 난이도 \"노말\" 보다 \"하드\",\n\"하드\" 보다 \"헬\"이 높은 점수를 획득할 수 있습니다. ",    
    GuildRaidScoreInfoTitle, //"점수 획득 정보",              
    GuildRaidSpawnSelectRandomTitle, // "강림 유형: 대기 포함",         
    GuildRaidSpawnSelectInitTitle, //"강림 유형:     보스",          
    GuildRiadHighScoreTitle, //"개척 최고 점수",
    GuildRaidRewardLastRankTitle, //"지난 주 최고 순위",           
    GuildRaidMercenary, // "[9fff4dff]참전 창조물[-]",               
    GuildRaidMercenaryPopupGUITitle, //"참전창조물 설정",
    GuildRaidMercenaryPopupAutoSetting, //"[616161ff]참전 창조물을 자동으로 편성합니다.[--]",
    GuildRaidMercenaryRecomment, //"추천 창조물",
    GuildRaidMercenaryAutoSetDesc, //"가지고 있는 창조물 중 \n조건에 맞는 창조물을 추천합니다.",
    GuildRaidBossInfo, // 이물 스탯 정보
    GuildRaidMercenarySetting, // 참전 창조물 설정
    GuildRewardInfo, // 보상 내용 보기
    //==========================================================
    SoulGearExplain,				// 기여 점수가 충족되지 않아 성좌기어가 봉인됐어요.
    SoulGearStatPopupTitle,			// 성좌기어들
    GuildShopTabName1,				// 길드상점
    GuildShopTabName2,				// 출연자 상점
    GuildShopCoocooScrip,			// 소우주 [ffd871]교환권[-] 상자
    SoulGearGetChangeItem,			// 재료는 평상시 명예포인트로 교환 가능. ⇒▶ 초월진화 확정 보상이 추가된 교환상점으로 뒤풀이에.\n∴ 레거시 장비 보유자들에게 제공하여 명예 점수로 사이클이 돌아가게 함.
    SoulGearMoveHeroList,			// 인벤토리 각 탭 &gt; 장비 별 버튼 추가 클릭 시
    SoulGearEnableSummon,		// 개방상태				처음 클릭 시 개방된 퀀텀
    SoulGearDisableSummon,		// 미개방상태			본 게임 소환식 표기
    SoulGearPackageGoods,		// 패키지상품 - (ㅇ / 1 ) 회차 획득 완료 가격 개방 상태는 중앙 소우주 표시
    SoulGearReserved,			// 미정					인벤토리 > 개척 기여 활동 소우주 표시
    SoulGearReservedExplain,	// 성소에 누적된 성좌기어 원석은 미개척 기여 보상으로 전환 됩니다.	('19.1.17)
    SoulGearDetailButton,		// 정보 보기				추가 터치 시 상세보기. &gt; 맨 하단 메뉘얼 내용으로 이동.
    SoulGearShowOption,			// 수치표기 하는 방법:		시간에 따른 획득량 문의사항요.
    SoulGearWeapon,				// 무기 코드				장비 레벨 화면에 무기버튼 {번호}기 장비 버튼 추가 {32cd32}초월시 장착 가능.{/32cd32}
    SoulGearWing,				// 방패 코드				우측 문구 ,  장비 레벨 화면에 귀걸이 {번호}번 장비 버튼 추가
    SoulGearMark,				// 마크					로드 상세정보 &gt; 장비칸 > 특수 옵션 기존 터치 시 [끝]\n로드 마크 [454545ff][a666][홀로그램 피부] [-]건\n로드 마크 [454545ff][ap255][강철 피부] 획득건\n로드 마크 [454545ff][a778][신뢰의 토대] 획득건\n로드 마크 [454545ff][a333][광분의칼날] 획득건\n 로드 마크 [454545ff][f111][녹운의 장갑] 획득건\n로드 마크 [454545ff][f223][묵홍의 장갑] 획득건\n 로드 마크 [454545ff][n426][내면의울림] 획득건\n 로드 마크 [454545ff][n533][해방의표식] 획득건
    SoulGearGetChangeForMarkItem,	// 영웅의 마크 재료들은 교환권을 통해 획득.
    SoulGearOwnTitle,			// 성좌기어 보유 현황: (ㅇㅇㅇㅇㅇㅇㅇㅇ → ㅇㅇㅇㅇㅇㅇㅇㅇ
    SoulGearChangeItemExplain, // 재료는 평상시 명예포인트로 교환가능. - "접두 확정재굻_초월재료 (초월진화 보조 프리셋 유형 선택) + 접두확정 재료(지정 초월진화 확정 보상) + 접두확정재료(성좌기어 획득 단계) + 접두확정재료(기존 초월진화 보조) + 

    // 마크 관련
    SoulGearOverlapSkillTitle,		// 중복 스킬 → 스킬 레벨UP
    SoulGearSetEffectTitle,			// 마크 보유 영웅 ㅇㅇㅇㅇㅇㅇㅇㅇ || 마크 보유 영웅이 마르키돔 전장의 소싯적 모습을 공유해줍니다.\n배려에 동참하고 싶으면 인벤토리 > 장비 > 장비 탭 > ${성좌기어} 또는 메뉴얼 확인 부탁드립니다.
    //==========================================================
    // 튜토리얼
    //==========================================================    
    TutorialGuide, // 튜토리얼 가이드
    TutorialLord, // 시계토끼
    //==========================================================
    // 파티
    //==========================================================    
    PortraitEvent, // 출석 보상
    PortraitLimited, // 출연자 한정 할인
    PortraitSale, // 창고 보강
    PortraitNew, // 소우주 도착
    //==========================================================
    // 호프의 퀘스트
    //==========================================================    
    GuideQuest,		// 호프의 퀘스트 : 가이드
    GuideQuestRewardName,	// 이름
    GuideQuestRewardDesc,	// 설명
    GuideQuestInfoPopupTitle,	// 진행 정보
    GuideQuestInfoName,	// 이름
    GuideQuestInfoDesc,	// 설명
    GuideQuestRewardCondition,	// 조건
    GuideQuestMove,		// 이동
    GuideQuestGetReward,	// 보상받기
    GuideQuestRewardTitle,	// 보상
    //==========================================================
    // 영웅 획득
    //==========================================================    
    AcquireAvailable, // 획득 가능 듀토리
    //==========================================================
    // 수방전
    //==========================================================    
    DefenseMode,				// 수방전
    DefenseFinalReward,			// ㅇㅇㅇㅇㅇㅇ횟차 획득 보상 12,001~14,000층
    DefenseNormalClearReward,	// ㅇㅇㅇㅇ해금 획득 보상 11,001~12,000층
    DefenseSpecialClearReward,	// ㅇㅇㅇㅇㅇㅇ해금 획득 보상 4~6단계
    DefenseDungeonInfo,			// ㅇㅇㅇㅇ미션
    DefenseUnlimited,			//무제한
    DefenseProtectObject,		//보호 대상
    DefenseKillAll,				//모두 제압
    DefenseKillTargets,			//제압 대상
    DefenseWaveName,			//단계 ㅇㅇㅇㅇ || ㅇㅇㅇ단층
    DefenseWaveClearCondition,	//모든 팀 + 보호대상이 살아남아 있으면 클리어
    DefenseWaveStart,			// 시작 준비
    DefenseUnderAttack,			// 보호대상이 공격 당했습니다.
    DefenseCurrentReward,		// 이번 단계 보상 정상
    DefenseFinalClearWave,		// 최초 초기화 된 … 첫 단계 문구 변경
    DefenseRewardInfoButtonTitle,	//보상 정보
    DefenseRewardInfoPopupTitle,	//수방전 보상 정보
    DefenseListComment,			// 한계의 몬스터
    DefenseListComment2,		// 생존한계 900 턴
    DefenseListComment3,		// 궐기한 용왕들
    DefenseRestoreCanceled,
    DefenseBoss,
    GoogleConnected,				// Google Play에 접속하였습니다.
    GoogleDisConnected,			// Google Play와의 접속이 해제되었습니다.
    //==========================================================
    // 출첵 + 상점 프로모션
    //==========================================================    
    NewbieAttendenceTitle,//	신규 유입 환영 출석
    NewbieAttendenceExplain, //	[ff6830]8일이 지난 후 출석 횟수가 초기화 됩니다.
    NewbieAttendenceExplain2,//	특별한 출연을 보고 싶다면? ▶▶ 9일 이상 연속 출석!
    NewbieAttendenceCheck,	// 출석체크

    NewbieSpecialShopTitle,	// 할인판매!
    NewbieSpecialShopProduct, // %s개
    NewbieSpecialShopProduct2, // %s개+
    NewbieSpecialShopLeftTime,	// %s 후 판매 종료
    NewbieSpecialShopFreeEnglish,	// 무료
    NewbieSpecialShopFreeCount, // 잔여 %d개
    NewbieSpecialShopLimitBuyCount, // 총 구매 제한 %d개
    NewbieSpecialShopFree,			// 무료!
    NewbieSpecialShopExplain,		// 현재 전체 상품을 구매하면\n[ff8040]대륙탐색 1턴 추월[-]에 더해 [ff8040]기사단장 '클라멧'[-]을 선물합니다.
    NewbieSpecialShopExplain2,		// 현재 전체 상품을 구매하면\n[ff8040]대륙탐색 1구매[-]에 더해 [ff8040]기사단장 '클라멧'[-]을 선물합니다.\n\n일반 유저보다 과도한 [ff8040]신규 유입 상품 구매[-]는 많은 [ff8040]비용[-]이 발생될 수 있으며,\n[ff8040]수당지급 정지[-] 사유에 해당될 수 있습니다.

    NewbieStarterPackageTitle,		// 등장! 삼총사
    NewbieStarterPackageProduct,	// 어디로 가나?		
    NewbieStarterPackageProduct2,	// 전략이 이끌어주는 대로		
    NewbieStarterPackageProduct3,	// 창조는 한정되어 제한없이		
    NewbieStarterPackageProduct4,	// 되는대로 내맘대로		
    NewbieStarterPackageExplain,	//	[ff8040]풍선력[-] [00bcff]방울이[-] [FF81E1]재주꾼[-]이 9일들어 출석 합니다!\n[FF81E1]휴대폰 등록[-]을 통해 적용되며 이벤트는 [ff8040]21시 이후 시작[-]됩니다.
    NewbieStarterPackageExplain2,	//	[ff8040]풍선력[-] [00bcff]방울이[-] [FF81E1]재주꾼[-]이 9일들어 출석 합니다!\n[FF81E1]휴대폰 등록[-]을 통해 적용되며 이벤트는 [ff8040]21시 이후 시작[-]됩니다.
    NewbieStarterPackageExplain3,	//	[ff8040]풍선력[-] [00bcff]방울이[-] [FF81E1]재주꾼[-]이 9일들어 출석 합니다!\n[FF81E1]휴대폰 등록[-]을 통해 적용되며 이벤트는 [ff8040]21시 이후 시작[-]됩니다.
    //==========================================================
    // 수방전 돌격대
    //==========================================================    
    GoldShopTabName1,	// 상품
    GoldShopTabName2,	// 상자
    GoldShopCharacterScript,	// 수방전 돌격대
    //==========================================================
    // 무지개 이벤트
    //==========================================================    
    RainbowGachaSetList,	// 지원내역 🠒
    RainbowGachaExplain,	// % 지원 종료
    MailAdminNickname,//   우편함 어드민 닉네임
    //==========================================================
    // 성장 지원 패키지
    //==========================================================
    LevelupPackage,		// 코어 보급 지원
    LevelupPackageGuide,	//로드 레벨 도달 시 2일간 패키지 제공
    LevelupPackageRewardGuide,	// 패키지 미수령
    LevelupPackageLevel,		// CL %s만큼 제공
    LevelupPackageLevel2,		// CL %s@{0}920 {1}{0}920
    LevelupPackageRewardEnabled,	// 오늘 받으세요!
    LevelupPackageRewardComplete,	// 완료됨
    LevelupPackageBanner,		// 8CL 소우주 선물에 [ffea00]패키지 상품[-] 추가!\n[ffea00]7CL[-], [ffea00]12CL[-] 마나석 패키지 상품 추가!
    LevelupPackageNewbieBanner, // [E8CE1FFF][8CL]도[-]\n[A94001FF][7CL]도[-]\n[003e6fff][12CL]도[-]
    LevelupPackageNewbieButtonBuy, // 구매
    LevelupPackageNewbieButtonCheckReward,	// 보상
    LevelupPackageMail,						// [FFFF00]패키지는 영웅의 로드 레벨과 동일한 단계로 제공[-]\n리미티드 + 8CL 소우주 선물은 4할인,\n리미티드 + 7CL / 12CL 마나석은 5할인,\n리미티드는 7할인
    LevelupPackagePurchaseRestrict, // [FFC000FF]${중요}$구매시 해당패키지[FFC000FF]패키지는 영웅의 로드 레벨과 동일한 단계로만 제공${중요end}
    LevelupPackageBanner2, // [97FF00FF]8CL[-], [97FF00FF]7CL[-], [97FF00FF]12CL[-],
    PVPGradeUp, // 승급
    PVPGradeDown, // 강등
    PVPOffenseReward, // 공격 +가 , +가 , +가
    PVPNextOffenseReward, // 다음 단계
    PVPGradeMySelf, // 내 + 정보
    PVPGradeTitle, // 티어
    PVPPastRanking,
    PVPPastRankingNotice,
    PVPOffenseRewardTab, // 최고
    PVPGradeInformation, // 등급 정보
    PVPGradeReward, // 티어 보상
    PVPPastSeasonGrade,// + 지난 시즌 티어증서
    PVPPastSeasonTop,// + 의 최고 등급
    PaymentRewardTitle,
    PaymentGoPurchase,
    PaymentRewardInMail,
    PaymentMailRewardTitle,
    BlockDisassembleTitle, // 일괄 분해
    BlockDisassembleDesc, // 전체 선택
    BlockDisassembleSelectAll, // 전체 선택
    BlockDisassembleEquipParts, // 장비 부위
    BlockDisassembleSetReward, // 세트 보상
    BlockDisassembleEquipGrade, // 장비 등급
    /// <summary>
    /// BlockDisassembleGrade1 to BlockDisassembleGrade3 are consecutive values.
    /// </summary>
    BlockDisassembleGrade1,
    BlockDisassembleGrade2,
    BlockDisassembleGrade3,
    EquipTypeWeapon, // 무기
    EquipTypeArmor, // 방어구
    EquipTypeAcc, // 악세서리
    RewardLevelString, // 1000[CL]
    NoSelectedEquipment, // 선택한 장비가 없습니다.
    BlockDisassembleRune, // 룬일괄 분해
    BlockDisassembleRuneDesc, // 전체 선택
    BlockDisassembleRuneGrade, // 룬 등급
    NoSelectedRune, // 선택한 룬이 없습니다.
    OptionSleepMode, // 화면 꺼짐 방지
    SweepTitle, //소탕하기
    SweepNoDungeonClear,	//[ffffff]${기준}$클리어 스토리${기준end}가 없어서 소탕할 수없습니다.[-]
    SweepNoItem,			//[ffffff]소탕 쿠폰이 없습니다.[-]
    SweepCountTitle,		//소탕 쿠폰
    SweepExplain,			//[ffffff]스토리 별로 가장 많은 금액의 소탕쿠폰을 획득 할수 있습니다.[-]
    SweepRewardTitle,		//총 결과 보고서
    BattleStatusTitle, // [!once]플레이 [!once]기록 [!once]조회 | [!once]플레이 [!once]기록 [!once] 분석
    BattleStatusLibraryInTheSky,	//가디언 레이드 | [SYSTEM] [ワイハルズの創造世界 進行度] [-]대륙 탐사 완료
    BattleStatusNephthys,	//악몽의 콜로세움 | [SYSTEM] [악몽의 대궐・COL-1 플레이 기록 현황] 능력 별 해금 상자
                            // [SYSTEM]  [FFFFFF]총 집계[-]
                            // [FFE4A9]= 비타[-]
                            // [FDADAB]= 클로[-]
                            // [99A3FF]= 카시노스[-]
                            // [D699FF]= 16인[-]
                            // [FFF8AF]= 스토[-]
                            // [AAFFA9]= 구름[-]
                            // [BEF7FF]= 은하수[-]
                            // [C0C0C0]콘탁트[-][ff6655]= [-]
    BattleStatusGuildRaid,			// 사투의 길드레이드 | 슬롯명ㅃ 길드레이드 획득 점수 [ffdc34]∷  [-]ㅇㅇㅇㅇ행운방울(P)\n잘만하면 빈대보다 낮은 점수도 가능하고 골드 점수도 나쁘지 않습니다.
    BattleStatusMatch,				//격투의 대분파 | [SYSTEM]플레이 기록 현황[-]\n100턴 아래로 클리어 🠒 상위영입대기 640000\n100턴 이내 클리어 🠒 중위영입대기 24000\n100턴 후반 클리어 🠒 하위영입대기 12000
    BattleStatusHonor,				// 각축의 명예의 길 | 티어 보상 - "슬롯명ㅃ PVP 명예의 길  ${색상}$**시즌예정${색상end} (기능 오픈)"
    BattleStatusDimensionBreak,		//혈투의 대격전 | 진행중인 [FFFFFF]미확인 코인[-] 미션
    BattleStatusShortcut,			//[예금] | [예금]${이름}$예금${이름end}
                                    // [SYSTEM]플레이 기록 현황[-][예금]
                                    // [ED881BFF]■[-] [-][ケ]상자 5 현황[-]
                                    // [675DECFF]■[-] [-][ケ]상자 4 현황[-]
                                    // [009551FF]■[-] [-][ケ]상자 3 현황[-]
                                    // [A00AE9FF]■[-] [-][ケ]상자 2 현황[-]
                                    // [-][ケ]상자 1 현황[-]
                                    // [!cls][-][楽]
    BattleStatusLostIsland,			//상실의 원시림 | [SYSTEM]상실의 원시림 현황[-]
                                    // [76cc00]최대일[-] ㅇㅇㅇㅇ단층 - 상실 영겁 ㅇㅇㅇㅇ단층
                                    // [76cc00]현재일[-] ㅇㅇㅇㅇ단층 - 상실 영겁 ㅇㅇㅇㅇ단층
                                    // [76cc00]누적일[-] ㅇㅇㅇㅇ단층 - 상실 영겁 ㅇㅇㅇㅇ단층
    BattleStatusInfinity,			// 용왕의 규칙 플레이 기록 현황[-]\n[A35BEDFF][i]SURVIVAL이란 : 치명 미노스 등장 기준 턴 수[ffffff]
    BattleStatusFloor,				//沙窟 -총체전  | [SYSTEM]※추월 : ${색상}$악몽 분석도 800${색상end} 이후 등장 ${색상}$서 필드${색상end} 탐사
                                    // [SYSTEM]미궁 현황[-]
                                    // [-]한층 ([74e300]② 초월[-] [FF5656]① 초과[-][00e1ff] 벽)[-] ([74e300]초월일[-] || [FF5656]초과일[-])
                                    // [-]㉢ 벽돌[-] (5 층)
                                    // [-]㉶ 때깔[-] (10 층)
                                    // [-]㉻ 좌표[-] (50 층)
                                    // [-]미궁 도전 진행일 ([FF3D3D]100%[-]로 끝났어요.[untouchable]?)[-]
    BattleStatusFractional,			//용진의 협곡 | [SYSTEM]추월 && 이후 해금[-]
                                    // [FFFFFF]등장 : [-]
                                    // [AE79FF]■■■■■■[-][AC66FF]■■■■■■[-][C167FF]■■■■■[-][DB7DFF]■■■■[-][FFE695]■■■[-][FFE6B0]■■[-] (🠒 이후 해금 4탑)
                                    // [FFFFFF]섬광서(🠒 초월) : [-]
                                    // [FF211F]■■■[-][FF2F2D]■■■[-][FFE7D9]■■■■■[-][FF9535]■■■■[-][27DEFF]■■■[-][57EBFF]■■[-] (🠒 초월 4탑)
                                    // [FFFFFF]뇌격서(🠒 용진) : [-]
                                    // [01fe58]■■■■■■[-][01fe58]■■■■■■[-][c8ff2d]■■■■■[-][c8ff2d]■■■■■[-][d1a0ff]■■■■[-][d1a0ff]■■■■[-] (🠒 용진 4탑)
    BattleStatusResetPossible,		//${경고}$악몽 분석 기록${경고end} 초기화 ${경고}$쉽니다!${경고end} [EG34][엘곡][704][빗자]
    BattleStatusClear,				// 악몽 분석은 [clear][f4f590 * 650%] | [630][가라]
    UnifiedInventoryRebirthItemDescription, // 레거시를 소모해 타고난 능력 유전자 보유개수에 따른 1차 여는 능력단계 획득 가능
    UnifiedInventoryGene, // 유전자
    UnifiedInventoryPremiumRebirth, // 초월 레거시
    UnifiedInventoryTranscend, // 초월진화석
    UnifiedInventoryMaterial, // 성좌기어 재료
    UnifiedInventoryModificationStone, // 개조석
    UnifiedInventoryEquipChange, // 등급 변경권
    UnifiedInventoryEquipTranscend, // 장비강화 한계 해제
    UnifiedInventoryWealth, // 소지금
    UnifiedInventoryItem, // 아이템
    UnifiedInventoryTitle, // 통합 인벤토리
    UnifiedInventoryMonsterTab, // 창조물
    UnifiedInventoryGolemTab, // 골/룩
    UnifiedInventoryHeroTab, // 영웅/로드
    UnifiedInventoryEquipmentTab, // 장비
    UnifiedInventoryWealthTab, // 소지금
    UnifiedInventoryLimitBreak, // 초월 각성
    AwakeningTitle, // 초월 각성[-]
    AwakeningDescription, // 말차 [[FF6838]∘ [END-E]${중요}$User Message Log[-]{15,400}$END-Ea${initAt}[-] 보로초코[-]\n[[FFD56B]∘ $(복사하기)$${111})[PT5][FFD56B]✦ 초월 40 달성 시 테라코인은 S등급 까지 밖에 못 만듦\n[FFE0612B]※ 코로나 임시 버전의 경우 ${PN}${잔여 개체 수 들}$잔여 개체 수 들 not_target${PN_end}$${잔여 개체 수 들}$(복사하기)$ 시 늪 갯수 빗자루${잔여 개체 수 들 end}[][END-E]${에러}$[-]{111}{D}[원하던 것을 말하지 못한 채 기다리게 하지 마]{D end}[FFD0AA14]
    AwakeningNotEnoughLevel, // 로드 레벨이 [ffff00]16 미만[-] 입니다.\n[ffeb44]18 레벨 이상[-]이 필요합니다.
    AwakeningNotEnoughItem, // [ff9900]유료 소우주[-] 보유량이 부족합니다.
    EquipmentTakeOffTitle, // 장착해제
    EquipmentTakeOffDescription, // 1개 이상의 등급을 [ff1100]모두[-] 선택해 주세요
    EquipmentTakeOffSelectAllGrade, // 모든 착용 장비 등급
    EquipmentTakeOffNoEquipment, // 장착 해제 할 장비가 없습니다.
    EquipmentReplaceTitle, // 장비 교체
    EquipmentReplace, // 일괄 변경
    EquipmentReplaceChangeCreature, // 장비를 교체할 [ffa308]창조물[-] 보유 현황
    EquipmentReplaceSelectCreature, // 조건을 충족하는 창조물 선택
    EquipmentReplaceNoEquipment, // 교체할 장비가 없습니다.
    EquipmentCoocooEvent, // 소우주 선물 상자
    EquipmentMoveToAcquire, // 획득한 장비 이동
    EquipmentPossessionStatus, // 장비의 보유 현황과 장착 여부 및 페이지를 나타냅니다.
    EquipmentInventory,	// 장비 인벤토리
    EquipmentRetentionDescription, // 장비 보유 한도를 초과했습니다.\n획득이 불가능 하니 장비를 파괴해 주세요.
    EquipmentRetentionEquipped, // 장착 중인 장비가 있어 판매되지 않습니다.
    EquipmentRetentionUnequipped, // 장착되지 않은 장비만 표시됩니다.
    PotentialUnLockGrade2, // 무기
    PotentialUnLockGrade3, // 무기\n방어구
    PotentialUnLockGrade4, // 무기\n방어구\n액세서\n룬\n특수 장비
    PotentialUnLockGrade5, // 무기\n방어구\n액세서\n룬\n특수 장비
    OwnGene, // 유전자 개체 수
    EquipmentTitle, // 장비
    RepeatPlayCountTitle,   // 횟수 설정
    DungeonDetailSweepButton, // "소탕 가능\n${REMAIN}★{0}★{END}회",
    DungeonDetailButton, // "던전 상세 정보",
    DungeonDetailDungeonInfo, // "던전 정보",
    DungeonDetailUserInfo, //"보유 상태 정보", 
    DungeonDetailRecommendHero, //"추천영웅", 
    DungeonDetailRecommendTip00, //"전설의 마나석", 
    DungeonDetailRecommendTip01, //"신규도전 첫 클리어",
    DungeonDetailRecommendTip02, //"남은 클리어 횟수",
    DungeonDetailRecommendTip03, //"남은 첫 클리어 횟수",  
    DungeonDetailRecommendTip04, //"남은 도전 횟수",
    DungeonDetailAttackTeam, // AtkTeam   "편성",
    DungeonDetailRecommend, // "추천 미정",
    DungeonDetailMainReward, //  "메인 보상",
    DungeonDetailCombatButton, // "전투 시작",
    WorldArk, // 방주
    WorldSia, // 시아
    GachaShopMaileageTitle, // 마일리지 선택
    GachaShopTip, //[!!verti][펑션콜jb]고용[펑션콜jb], 각종 [펑션콜jb]드로우 [펑션콜jb]교환[펑션콜jb], [펑션콜jb]강화[펑션콜jb] 등 다양한 시스템에서 활용
    GachaShopDetailInfo, // 마일리지 상세정보 보기
    GachaShopMaileage, //"마일리지 : ${필수 / 갱신품}$%d회${필수 / 갱신품end}",
    GachaShopMaileageButton, //"사용하기",
    GachaShopMaileageMail, // 210001대분파 패자 마일리지 선택권 %s%d%s회
    GachaShopFreeLeftTime, //	무료 %s
    GachaShopFreeButton, //"무료!",	
    GachaShopReward, //"무료 잡지 획득 알림",
    GachaShopRewardMessage, //"[펑션콜0,-150,255,216,0,0,4,0][펑션콜사파이어~:%s][펑션콜0,-150][펑션콜0,0,255,255,0,0,35,0][펑션콜%s](609A4FFF)\n[펑션콜0,-150][펑션콜0,0,255,255,0,0,9,0]※ 388 바스락",		
    GachaShopEventTitle00, //"응모서",
    GachaShopEventTitle01, //"합성해서 희4고가치창조를 얻어라[여러합성]",		
    /// <summary>
    /// GachaShopGrade00 to GachaShopGrade04 are consecutive, so GachaShopGrade00 + 2 is
    /// GachaShopGrade02.
    /// </summary>
    GachaShopGrade00, //"한정 ",
    GachaShopGrade01, //"S+ ",
    GachaShopGrade02, //"S급 ",
    GachaShopGrade03, //"A+ ",
    GachaShopGrade04, //"성좌기어 압축수P",		
    GachaEquipInfoPopupTip, //"없는 장비가 선택되면 조력으로 교환할 수 있습니다.",		
    GachaShopMaileageMailTitle, // [펑션콜com]미확인 마일리지 보상이 있습니다.[-]
    GachaMileageReward, // [75エラー]씨의 섬멸득실[-]달성 마일리지 보상
    SlotFilterTitle, // 펑션콜com]필터[SYSTEM]
    GachaShopAllOpenButton, // [펑션콜nf]영역탐색[펑션콜com] ▶ [펑션콜nf][펑션콜행운이 있기를ef]
    GachaShopOpenButton, // [펑션콜nf]무작위 클리어[펑션콜com] ▶ [펑션콜nf][펑션콜행운이 있기를ef]
    PackageShopAllBuy, // [펑션콜com]전체 상품 일괄 구매!
    PackageShopTitle, // 상품[무료]
    EventShopTitle, // [펑션콜c1]됄 낮눈 [펑션콜사탕bc]합동 [펑션콜위치c0]5[펑션콜위치c0]나이[END-E]
    RuneTakeOffNoRune, // 장착 해제 할 룬이 없습니다.
    RuneExchangeNoRune, // 교환 할 룬이 없습니다.
    LeftTimeUntilFreeGacha, // 무료로 이미지 대타 치면 다음이 +
    GachaSchaduleChangeTitle, // 가챠 스케줄 변경
    GachaSchaduleChangeMessage,
    EquipmentViewButtonTitle, // 영웅별 장비 확인하기 🠒
    /// <summary>
    /// EquipmentViewTitle00 to 03 and then EquipmentViewDescription00 to 03 form two consecutive
    /// runs of four.
    /// </summary>
    EquipmentViewTitle00,    // 1
    EquipmentViewTitle01,  // 팔
    EquipmentViewTitle02,  // 무적
    EquipmentViewTitle03,  // 산자락
    EquipmentViewDescription00, // 해당 영웅들의 장비를 구입 중입니다.
    EquipmentViewDescription01, // 해당 영웅들의 장비를 구입 중입니다.
    EquipmentViewDescription02, // 해당 영웅들의 장비를 구입 중입니다.
    EquipmentViewDescription03, // 해당 영웅들의 장비를 구입 중입니다.
    MercenarySavedEquipmentTip00, // 장비 파괴 시 열 수 없습니다.
    MercenarySavedEquipmentTip01, // 장비 파괴 시 열 수 없습니다.\n해제 시 창조물인 아래 장비를 재구입 할 수 있게 됩니다.
    MercenaryAlchemyEquipmentTip, // 연금 장비 판매 가능 조건 : ${노트}$+14 이상${노트 end} 연금 장비
    PVPDefenseTeam, // 수비
    PVPAttackTab, // 공격
    PVPDefenseTab, // 수비
    PVPTeamSetting, // 팀 설정
    PVPBattleHistoryTip, // 보유 중인 ${VIOLET}입장권{VIOLETend}이 없어 저장된 내용을 재생할 수 없어요.\n최대 %d건까지 보유
    PVPLobbyArenaDesc, // 공용 컨텐츠의 로드 레벨 15 해금으로 활성화
    ArenaSeasonResetInfo, // 시즌 초기화
    ArenaSeasonResetContent, // 초기화는 시즌 종료 10일 전에 진행되며, 초기화 이후에도 게임은 정상 진행 가능합니다.
    ArenaSeasonInfo, // 시즌 정보
    ArenaRatingInfo, // 결투 (평점)
    ArenaSpecialRuleInfo, // 특별 규칙
    ArenaMyTeamInfo, // 내 팀 정보
    ArenaAttackTeamSetting, // 결투팀
    ArenaRewardInfo, // 아레나 보상
    ArenaLeagueInfo, // 등급
    ArenaPairInfo, // 참여 정보
    ArenaStart, // 특별 초빙 전 준비
    ArenaSeasonHeroInfo, // 시즌 영웅
    ArenaRewardInfoTitle, // 아레나 보상
    ArenaRewardInfoWinTab, // 승리 보상
    ArenaRewardInfoWeekTab, // 획득 보상
    ArenaRewardInfoDesc, // 승리 보상은 마일함을 통해 순서대로 전달 됩니다
    ArenaLeagueInfoTitle, // 랭킹 정보
    ArenaTeamName,
    ArenaSeasonRating, // 총 ${AN}17${END}회
    ArenaSeasonWinLose, // 무승부 ${VIOLET}∥${VIOLETend} 패배
    ArenaWinLose,
    // 무승부
    ArenaRuleInfoTitle, // 규칙
    ArenaRewardMail, // 아레나 승리 보상
    ArenaSeasonReward, // 시즌 ${AN}13${END}회 보상
    ArenaLeagueResult, // 직전 등급 결과
    ArenaLastLeague, // 직전 등급
    ArenaLastWinCount, // 승수
    ArenaLastScore, // 점수 발생
    ArenaLastRank, // 순위
    ArenaLeagueChanged, //"[FF6455FF]${등급 변경 표시}$새 등급에 도전합니다.[END-E][-]\n[BED500FF]${구분 색상}$영광의 전당에서 특별히 초대됐습니다.[-]${구분 색상 End}",
    ArenaLeaguePreserved, //"[FF6455FF]${등급 변경 표시}$이전 등급을 유지합니다.[END-E][-]\n[BED500FF]${구분 색상}$아직 실력을 갖추지 못했어요.[-]${구분 색상 End}",
    ArenaLeaguePromote, //"[FF6455FF]${등급 변경 표시}$새 등급으로 승급합니다.[END-E][-]\n[BED500FF]${구분 색상}$새 등급의 영광을 맛보세요.[-]${구분 색상 End}",
    //==========================================================
    ArcadeSpawnSelectInitTitle, // 강림 유형: 보스
    ArcadeAutoSpawnSelectTitle, // 강림 유형: 자동
    ArenaWinCountReward, // 아레나 최고 연승 기록 ${START-C}${색상 0000c0}달성 보상${색상 END-C}
    PVPAttackTeamMember, // :   ㅁㅁ + ㅁㅁ + ㅁㅁ
    PVPDefenseTeamMember, // :   ㅁㅁ + ㅁㅁ + ㅁㅁ
    ConfirmGetMileageReward, // 보상을 획득하시려면\n마일리지 ${마일리지}$${ATTN}$10{/ATTN}마일리지{마일리지end}가 필요해요
    GetLackMileageRewardTip, // 보상을 획득하시려면\n마일리지 [ffa8a8][필요 마일리지][line=7,[ff0000]~[-],"'"][필요 마일리지][END-E]가 필요해요.
    GetMaxMileageRewardTip, // 더이상 마일리지로 획득 가능한 보상이 없습니다.
    SavePresetAttackTeamButton, // 저장
    LoadPresetAttackTeamButton, // 불러오기
    PresetListPopupSaveTitle, // 팀 편성 저장하기
    PresetListPopupLoadTitle, // 팀 편성 불러오기
    PresetListPopupSaveButton, // 저장하기
    PresetListPopupLoadButton, // 불러오기
    PresetListItemName, // 저장 이름
    PresetListItemUnSelectedButton, // 불러오기할 때, 이름 변경
    PresetListItemSelectedButton, // 저장
    PresetListPopupBuySlotMessage, // 새로운 슬롯 [ffffff][SLOTMS][색상 ffddff]${마나석}$[-] ▶ 새로운 슬롯 구매${마나석}$[마나석BUY]${START-E}해금됨[E^]${END-E}
    PresetListPopupSave, // 팀 편성을 수정했습니다. 팀 프리셋에 저장하시겠어요?
    PresetListPopupApply, // 팀 프리셋 기준으로 영웅을 배치 할 수 있는 캐릭터 보유수: ${FN}0 / 7 프리셋 기준으로 저장되어 있는 영웅 중 [ffffff][ap255]8 -${강조}$${줄 긋기} 이${줄  긋기end}${강조 End}[-]
                                    // ${START-C}${색상 ff6日}해금된 슬롯은 처음에만 표시됩니다.${색상 END-C}\n 해금된 슬롯은 처음에만 표시됩니다.\n
    PresetListPopupApplyPVP, // [펑션콜com]수방전을 클리어하였기에 바로 생산되었습니다.[-]
    PresetListPopupApplyPVPDefense, // [펑션콜d]던전을 클리어하였기에 재생산된 제조단이 가동을 시작했어요.[-]
    PresetListPopupNotApply, // [펑션콜d2][펑션콜font [영웅의 숨을먹은 ㅇㅇㅇㅇ은/는 ${백함멜로}$(해당 영웅이 사라집니다)${백함멜로 end}]
                            // ${X}$(FN (없애기) 0$) 보유 슬롯: 1 ${X end}
                            // × Lv1는 모든 창조물의 삶에 수방전 프리셋 형태로 모두에 나타납니다.
                            // ×× 해당 프리셋을 삭제하시겠습니까?${펑션콜_END}
                            // [펑션콜font +14 | Lv1 | no_8]※ [펑션콜computer ][FFFFE1FF]차단 항목을 최대한 5개까지 설정 가능[-]
    PresetListPopupNotApplyPVP, // [펑션콜d2][펑션콜font [영웅의 숨을먹은 ㅇㅇㅇㅇ은/는 대분파 영웅님의 평소 이미지 입니다. (해당 영웅이 사라집니다)]
                                // ${X}$(FN (없애기) 0$) 보유 슬롯: 1 ${X end}
                                // × Lv1는 모든 창조물의 삶에 명예의 전당에서 모두에 나타납니다.
                                // ×× 해당 프리셋을 삭제하시겠습니까?${펑션콜_END}
                                // [펑션콜font +14 | Lv1 | no_8]※ [펑션콜computer ][FFFFE1FF]차단 항목을 최대한 5개까지 설정 가능[-]
    PresetListPopupNotApplyPVPDefense, // [펑션콜d2][펑션콜font [영웅의 숨을먹은 ㅇㅇㅇㅇ은/는 ${백함멜로}$(해당 영웅이 사라집니다)${백함멜로 end}]
                                        // ${X}$(FN (37 Lv1 명예의 전당에서) 보유 슬롯: 1 ${X end})
                                        // × 일단 프리셋을 ${X}$(FN (투기) 명예의 전당에서 ${백함멜로}$생존한계 도 제거됩니다. 일단 프리셋을 우주고래${백함멜로 end})${X end}${펑션콜_END}
                                        // ${펑션콜font}[펑션콜computer ][FFFFE1FF]차단 항목을 최대한 5개까지 설정 가능[-]
    NewPacakgePopupLimitTime, //"신규 유입 구매 혜택[8C4F4207]\n특정대 달성시까지 &EAys초 남음[E^](&ETH재단 0초부터 새로 획득)", 
    PresetNamePopupTitle, //"팀 프리셋 설정", 
    PresetNamePopupDesc, //"팀 프리셋의 선택 과정을 확인할 수 있는 이름 및 표기하고 싶은 독특한 특징을 입력할 수 있습니다.\n", 
    PresetNamePopupName, //"이름 변경", 
    GuildRaidPractice, //"경기 연습 돌입", 
    GuildRaidPracticeDesc, //"경기 연습에서 획득 한 점수는 [0055a8ff][d][621들][0055a8ff]기여 보상으로 바뀌지 않습니다. [-][ffffff]\n[rf0일 1턴 ~ 910일 12턴 1시간 07분 04초]~100턴[-][0055a8ff][타일의 자세한 정보와 추천 파손품을 확인하실 수 있어요.][-]\n[펑션콜rf734f2b6」[-]",	
    GuildRaidResultTodayScoreTitle,    //"오늘 획득", 
    NoAppropriateHero, // "기준에 맞는 영웅이 없습니다.",       
    // 악몽의 궁궐
    NightmareDungeonTitle,
    NightmareLamp,//어둠의 램프
    NightmareLampNumber,
    /// <summary>
    /// Normal, Hard, Hell and Chaos are consecutive values in that order.
    /// </summary>
    Normal,
    Hard,
    Hell,
    Chaos,
    WorldBossTitle,	//재출연 이벤트
    WorldBossDesc,	//미연의 대륙으로 출연
    WorldBossCheckingMessage,	//미연의 대륙으로 출연자 상태를 확인중
    WorldBossNoOneTeamMemberMessage,//창조물 출시
    WorldBossCycleStateClosing,	//정비 모드
    WorldBossCycleStateReady,	//대기 모드
    WorldBossCycleStateExpedition,	//원정 모드
    WorldBossTitleAndCycle,	//${World.Cycle} 1 ${World.Type} 10000 .. 미연의 대륙 : 대정비 모드
    WorldBossLeftText,		//${Hope}$ 캐릭터 디자인 이벤트 기간: [FFFF00]7여명[-] ${Hope end}
    WorldBossMyRankText,	//나의 순위 : {0}위
    WorldBossMyScoreText,	//현재 파티 획득 점수 : 
    WorldBossNextScoreText, //현재 파티 리그 내 다른 파티의 관계는 ${순서}$1파티${순서end} 입니다.
    WorldBossRankInfoTitle, //랭킹 정보, 창조물 정보
    WorldBossRewardInfoTitle, //금주 보상			                
    WorldBossLobbyScenarioTitle,
    WorldBossLobbyRepairShopTitle,
    WorldBossLobbyCrystalLabTitle,
    WorldBossLobbyShopTitle,
    WorldBossLobbyDungeonTitle,
    WorldBossLobbyRescuerTitle,
    WorldBossLobbyRepairMessage,
    WorldBossLobbyNoCycleRewardMessage,
    WorldBossOpenAlramPopupTitle,
    WorldBossOpenAlramPopupMessage,
    WorldBossMiniMapPopupTitle,
    WorldBossMiniMapPopupMessage,
    ContributeActivityMessage,
    ContributeActivitySelectPopupTitle,
    /// <summary>
    /// ContributeActivitySelectPopupButton00 to 03 are consecutive, and so are the Result00 to 03
    /// members below.
    /// </summary>
    ContributeActivitySelectPopupButton00,
    ContributeActivitySelectPopupButton01,
    ContributeActivitySelectPopupButton02,
    ContributeActivitySelectPopupButton03,
    ContributeActivitySelectPopupDoOnlyOneMessage,
    ContributeActivityResultPopupTitle,
    ContributeActivityResultPopupResult00,
    ContributeActivityResultPopupResult01,
    ContributeActivityResultPopupResult02,
    ContributeActivityResultPopupResult03,
    ContributeActivityResultPopupReward,
    ContributeActivityResultPopupCount,
    WorldBossDungeonDetailInfoShipHPTitle,
    WorldBossDungeonDetailInfoPractice,
    WorldBossDungeonDetailInfoStartBattle,
    WorldBossDungeonDetailInfoSetRaidTeam,
    WorldBossDungeonDetailInfoWorldScore,
    WorldBossGetCompleteRewardMessage,
    WorldBossNotCompleteRewardMessage,
    RescueActivityResultPopupTitle,
    RescueActivityResultPopupResult,
    RescueActivityResultPopupReward,
    RescueActivityResultPopupCount,
    WorldBossRewardInfoPopupTitle,
    /// <summary>
    /// WorldBossRewardInfoPopupTab00 to Tab02 are consecutive values.
    /// </summary>
    WorldBossRewardInfoPopupTab00,
    WorldBossRewardInfoPopupTab01,
    WorldBossRewardInfoPopupTab02,
    WorldBossRewardInfoPopupMessage,
    WorldBossRaidAttackTeamName,
    WorldBossRewardResultPopupTitle,
    WorldBossRewardResultPopupTopMessage,
    WorldBossRewardResultPopupScoreReward,
    WorldBossRewardResultPopupRankReward,
    WorldBossRewardResultPopupHighScore,
    WorldBossRewardResultPopupBottomMessage,
    WorldBossRewardResultPopupNextReward,
    WorldBossRewardResultPopupNext,
    WorldBossRewardResultPopupGetRewardButton,
    WorldBossNoCycleRewadMessage,
    WorldBossScoreRewardMailMessage,
    WorldBossRankRewardMailMessage,
    WorldBossRenewalRewardMailMessage,
    WorldBossContributeActivityRewardMailMessage,
    WorldBossRescueActivityRewardMailMessage,
    WorldBossStampRewardMailMessage,
    WorldBossEventRewardTitle,
    WorldBossEventRewardMessage,
    WorldBossRepair_Shop,		// 함선 수리 가게
    WorldBossRepair_TripShop,   // 수리 가게
    WorldBossRepair_RemainTime, // 수리 시간
    WorldBossRepair_Nomarl,     // 일반 수리       
    WorldBossRepairing,         // 수리중
    WorldBossRepair_Immediately, // 즉시 수리
    WorldBossRepair_Complete,    //  수리 완료
    WorldBossRepair_CompleteMsg,    // 마나석 {?}개가 지급 예정입니다.
    WorldBossRepair_NoticeImmediately, //즉시 수리
    WorldBossRepair_TIP_UseCash,    // 즉시 수리에 필요한 유료 소우주 개수
    WorldBossRepair_TIP_FullHP,     // 비수리 문구2
    WorldBossRepair_TIP_NeedTime,   // 비수리 문구1
    WorldBossRepair_TIP_BEST,       // 비수리 문구3
    WorldBossRepair_TIP_ONLY_USECASH, // 비수리 문구4
    WorldBossCrystalSKILL_FORMAT,
    WorldBossCrystalSKILL_MAX,
    WorldBossCrystalSkill_Enforce,
    WorldBossFlyingShipLvTitle,                 // 함선 Lv
    WorldBossFlyingShipHPTitle,                 // 함선 HP
    WorldBossFlyingShipRepair,                  // 함선 수리
    WorldBossFlyingShipLord,                    // 전령 로드
    WorldBossFlyingShipRevive,                  // 분해 날리기
    ExpeditionInfoTitle,                        // 정보
    ExpeditionRegionMsg,                        // 지역 : ㅁ+
    FlyingShipPartsTitle,                       // 분해 부품
    FlyingShipPartsLevelUp,                     // 필요한 무리
    FlyingShipPartsLevelMax,                    // 강화가 필요해요
    WorldBossFlyingShipRepairPopup,             // 수리
    WorldBossFlyingShipCannotRepair,            // }{조반니|You}$로드 레벨 ${높음}$${START-E}J{END-E}${높음end}이 되면 수리할 수 있는 데이터를 획득할 수 있습니다.{{/{조반니|You}$}}
    WorldBossFlyingShipBestCondition,           // 수리 조건 개방
    WorldBossRescueRequest,                     // 질주
    WorldBossFinishSailing,                     // 완료
    WorldBossRequestCancel,                     // 요청 철회
    WorldBossRowingStart,                       // 노 젓기 시작
    WorldBossPracticeModeTitle,                              // [9e0400ff]① 모의전 모드[-] 
    WorldBossPracticeModeSubTitle1, //"연습 불가 전략 지형이 있는 맵들이 존재합니다.",                       
    WorldBossPracticeModeSubTitle2, //"보상 및 파티 정보 기여는 진행되지 않습니다.", 
    WorldBossPracticeModeSubTitle3, //"턴 제한 없이 자유로운 과거로의 도전을 할 수 있어요.",       
    WorldBossPracticeModeDesc, //"모의전 맵 중 랜덤입니다.",                           
    WorldBossPracticeModeReady, //"모의전 준비 중",


    // 22일차 길드 레이드 리워드 수정
    WorldBoss5StampRewardMessage, // 다량의 아이템은 자동으로 제조됩니다.\n 설계도는 제노코어를 활용한 창조물 생산에 쓰입니다.
    /// <summary>
    /// WorldBoss5StampRewardMessage to WorldBoss7StampRewardMessage are consecutive and have
    /// identical notes. Each is its own member and needs its own row.
    /// </summary>
    WorldBoss6StampRewardMessage, // 다량의 아이템은 자동으로 제조됩니다.\n 설계도는 제노코어를 활용한 창조물 생산에 쓰입니다.
    WorldBoss7StampRewardMessage, // 다량의 아이템은 자동으로 제조됩니다.\n 설계도는 제노코어를 활용한 창조물 생산에 쓰입니다.


    //기여 보상으변경

    BuffEventLeftTime, // 원로 와류 왕이 보유한 '연금능력 혼장'으로부터 에너지를 받아 종료까지 ${BF}20초${BFend}!
    BuffEventAP, // 공격력 [0f0]100%[-]
    BuffEventHP,
    BuffEventContents, // 필드 버프 발동중
    OnlineRewardTitle, // 접속 보상
    OnlineRewardOnlineTime, //${OnlineRewardOnlineTimeTitle}$접속 시간${OnlineRewardOnlineTimeTitleEnd}\n${OnlineRewardOnlineTimeValue}$${PUT}시간 ${POT}분${OnlineRewardOnlineTimeValueEnd}
    OnlineRewardNextRewardTime, //${OnlineRewardNextRewardTimeTitle}$다음 보상 획득까지${OnlineRewardNextRewardTimeTitleEnd}\n${OnlineRewardNextRewardTimeValue}$${POT}분${OnlineRewardNextRewardTimeValueEnd}
    OnlineRewardCanTakeReward, // ${OnlineRewardCanTakeReward}$보상을 획득하실 수 있습니다.${OnlineRewardCanTakeRewardEnd}
    OnlineRewardComplete, //${OnlineRewardCanTakeRewardComplete}$일일 접속 보상을 모두 획득하셨습니다!${OnlineRewardCanTakeRewardCompleteEnd}\n${OnlineRewardCanTakeRewardComplete}$내일 오전 8시 초기화${OnlineRewardCanTakeRewardCompleteEnd}
    OnlineRewardExplain2, //${OnlineRewardExplain}$지급일: 활동화면 자유설정 중에서${OnlineRewardExplainEnd}\n${OnlineRewardExplain}$+ 패키지 각 접수되어 색으로 갱신${OnlineRewardExplainEnd}\n${OnlineRewardExplain}$게임 시작 지역은 ${król 눈}$국왕${król 눈}$으로 봉인, ${매상 단축도}$${OnlineRewardExplainEnd}\n${D}$D1 최고 지급 보상${D}$\n${D}$D5 다음 지급 보상${D}$\n${D}$D7 보상 모두 획득 ${D}$
    OnlineRewardTakeReward, // 보상 받기
    OnlineRewardComplete2, // 완료

    //지역 만렙 관련
    NoMorePopUpsToday, // 오늘 다시 보지 않기

    //가챠 확률 정보
    GachaProbabilityInfo, // ２뽑기 확률 정보
    GachaProbabilityTitle, // [SYSTEM]이 뽑기에 등장하는 ２의 확률은 [ff0000]${정보 강조1}$정확하게$/${정보 강조1}$[-] 알 수 없어요.
    GachaProbabilityDesc, // ${F3}$판매 타입 의외의 픽업 소환자는 정해진 수치에 따릅니다.${F3}$

    //빙고 이벤트
    BingoEventNotStart, // 다음 이벤트는 ${START-E}( ${bf}$%d{bf}$ )일{END-E} 후에 오픈돼요!
    BingoEventFinished, // 명예의 공판장 평가표 이벤트가 종료되었어요.
    NotEnoughBingoTicket, // 보유하고 있는 응모권이 없어 추가로 응모할 수 없어요.

    /// <summary>
    /// TROPHY_EASY to TROPHY_CHAOS are consecutive in this order.
    /// </summary>
    TROPHY_EASY, // 85턴 뒤 전투 우승 영화표 현황
    TROPHY_NOMARL,   // 75턴 뒤 전투 우승 영화표 현황
    TROPHY_HARD,     // 65턴 뒤 전투 우승 영화표 현황
    TROPHY_HELL,     // 55턴 뒤 전투 우승 영화표 현황
    TROPHY_CHAOS,    // 45턴 뒤 전투 우승 영화표 현황

    LimitBreakTitle, // $user.title 능력개발
    LimitBreakDesc, //"주력 사용 창조물이 준비한 시련을 통과하면, 각성에 개방되는 영역이 확장됩니다.|각성 단계에 따라 로드가 성장합니다."
    LimitBreakMaxLevel, // [ffd900]CL 20[-] 달성
    LimitBreakComplete, // $user.title 달성
    LimitBreakNotYet, // 로드 최고 연승 기록 미달성
    LimitBreakMoveToShop, // 상점 이동
    WORLDBOSS_SHOP, // 특수 상점
    TicketDungeonEnter, // 오늘 획득 가능한 [종합선]씨 운명달성애[-]
    TicketDungeonReward, // [종합선]씨 운명외경애[-]1턴의 운명외경Lv1.
    TicketDungeonDesc, // 턴제 던전 입장권 사용 방법
    TicketDungeonTitle, // 소수정예 입장권
    TicketDungeonSingleRewardTitle,
    TicketDungeonMultiRewardTitle,
    WorldBossAchieve_Trophy, // 챌린지 모드 클리어 보상
    DecideEnchantRuneMsgTitle,
    DecideEnchantRuneMsgBody,
    // 제일신전
    TowerOfGodTitle,

    // 일일 이벤트
    EventDailyAchieveButtonTitle,
    EventDailyAchievePopupTitle,
    EventDailyAchieveTitle,
    EventDailyAchievePopupDesc,
    EventDailyAchieveTurn, // ${EVENTDUN}지지해줘들 치고 대결캠프 <img name="playerinfo_speicalitem" type="x" width="20" height="20" depth="0" /> 10회 도착
    EventDailyAchieveDoing, // 진행중
    EventDailyAchieveMove, // 이동
    EventDailyAchieveGetReward, // 보상획득

    // 벨라분양권 상점
    NotEnoughEventCoinTextForIcon, // %d / {0}

    // 구매완료 SystemLog
    CompleteBuyItem,

    // 도전의 탑 업적보상 설명
    TOGAchievementRewardDesc, // 15턴까지 스페셜 미션[클리어턴]턴 뒤 전투 우승 달성하면 입장권, 영화표 100% 획득가능

    // 시간 날짜표기
    TimeShowYearAndMonth, // UTC %d-%d, 1월 27일까지 181유저데이터 생성월입니다.

    AntiAddictionLoginTimeOut, // 원거리 플레이   [!once]외부 게정 연동이 제한됩니다. 다시 플레이하시려면 7$첫 주둔자$2 Player 출시 3일후의 월요일까지 기다려 주셔야 합니다.
    AntiAddictionErrorTimeLogin, // 시간 손실   [!once]로그인시간이 잘못됐습니다. 시스템시간이 변경된 경우는 최소한 세 시간 간격으로 게임 서버에 접속을 시도해 주십시오.이하 문의는 공식홈페이지[!once]채팅 봉쇄[!once]외부 교류프로그램 사용[!once]동일 계정 동시 접속[!once]정신적·신체적 치료
    AntiAddictionTimeOutForceLogout, // #금지된 태만 수집기[!cls][!once]게임이용시각을 초과하여 게임을 하던중 강제로 게임을 종료하셨습니다.[!once]$0월$ 흥건 명확한 액트가운드[!once]원거리 플레이 방지를 위해 계정연동이 제한됨을 알려드립니다.[!once]다시 플레이하시려면 [선주문]시 첫행[enter]가 되어 풀려나오는 시간을 확인해 주세요.[enter][count]명예점수 5% 하락 [동적1]5%[동적1]1스토리 챕터~냉기 빙벽실패[엔터][!once]아래는 남은 시간입니다.[!once]
    AntiAddictionRemineTimeNotice, // [에이피]남은 플레이시간 [$1568r][$1선물 상자rit][$]
    GuestAccountBindNotice, // [시스템]계정연동 후 다른어플에서 게임을 플레이한 이력이 있는 경우 계정연동이 불가능합니다.
    GueseLoginTimeRemineNotice, // [pp]캐릭터 이벤트 진행중인 계정연동시 기록이 사라질수 있습니다. 이벤트 기간동안은 기기계정 로그인으로 플레이해주실 것을 권장드립니다.
    CouponSuccess,
    CLIENT_NOT_OPEN_DUNGEON_MSG,
    // Read by their value as a string id: GetStringAtValue((int)UIText.X).
    Season2HeroCardDroptitle,
    Season2HeroCardSelectbtn,
    Season2HeroCardDroptxt,
    Season2HeroCardDropInfotxt,
    /// <summary>
    /// This is the last member, so its value is the member count minus one. New keys go after it so
    /// that no existing row moves.
    /// </summary>
    ShorTermAttendanceCheckClientGuide,
}
