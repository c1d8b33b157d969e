using UnityEngine;

/// <summary>
/// default(UISoundType) is CoopPlay (0), not None, which is pinned to 1036 at the end.
/// </summary>
public enum UISoundType
{
	                                                // 사용되는곳
	CoopPlay = 0,                                   // 파티플레이에서 네트워크에 연결되었을 때. 파티스크린 -> 플레이어가 모두 모였을 때

	ButtonSkill,                                    // 파티팩터 -> CoopGameIngameUI -> 스킬 버튼을 눌렀을 때.
	ButtonUnuseSkill,                               // 파티팩터 -> CoopGameIngameUI -> 스킬 버튼을 눌렀을 때.

	Strategy1,                                      // 파티팩터 -> CoopGameIngameUI . 전략에 해당
	Strategy2,                                      // 파티팩터 -> CoopGameIngameUI . 전략에 해당
	Strategy3,                                      // 파티팩터 -> CoopGameIngameUI . 전략에 해당
	Strategy4,                                      // 파티팩터 -> CoopGameIngameUI . 전략에 해당

	TileTarget,                                     // 파티팩터 -> TargetAuraListController . 타일TileTarget.CurrentTarget =지정이 되었을 때
	LordGauge,                                      // 파티팩터 -> LordGaugeBar . 레이드 보스 공격이 가능해졌을 때.
	CreatureTarget,                                 // 파티팩터 -> TargetAuraListController . CreatureController CurrentTarget 지정될 때..

	GameOverGrade,                                  // PartyStageEndUIController 플레이 결과의 내용  I  드래곤 플래그 or  Stige Finish
	EndInDungeon,                                   // PartyStageEndUIController 플레이 결과의 내용  I  흑마술사를 잡은 후
	ScoreFinishi1,                                  // PartyStageEndUIController 플레이 결과의 내용  I  스테이지나, 레이드 던전의 클리어 성공 여부( 레이드는 마스터젬을 부쉈는지 여부..)
	ScoreFinishi2,                                  // PartyStageEndUIController 플레이 결과의 내용  I  스테이지나, 레이드 던전의 클리어 성공 여부( 레이드는 마스터젬을 부쉈는지 여부..)
	ScoreFinishi3,                                  // PartyStageEndUIController 플레이 결과의 내용  I  스테이지나, 레이드 던전의 클리어 성공 여부( 레이드는 마스터젬을 부쉈는지 여부..)
	ScoreFinishi4,                                  // PartyStageEndUIController 플레이 결과의 내용  I  스테이지나, 레이드 던전의 클리어 성공 여부( 레이드는 마스터젬을 부쉈는지 여부..)

	Dialogue,                                       // 파티팩터 -> LordDungeonManagerController . 대사를 유저가 보고 있을 때..

	EmoticonHappy,                                  // NetEmotion . 해피
	EmoticonAngry,                                  // NetEmotion . 앵그리
	EmoticonGloomy,                                 // NetEmotion . 글루미
	EmoticonNonsense,                               // NetEmotion . 넌센스
	EmoticonBling,                                  // NetEmotion . 블링
	EmoticonSurprise,                               // NetEmotion . 서프라이즈
	EmoticonQuestion,                               // NetEmotion . 퀘스쳔
	EndInDialogue,                                  // 파티팩터 -> LordDungeonManagerController . 다이얼로그 끝났을 때...
	EmoticonAnnoy,                                  // NetEmotion . 어노이
	EmoticonEllipsis,                               // NetEmotion . 에이퍼그램
	EmoticonEnjoy,                                  // NetEmotion . 인조이
	EmoticonFear,                                   // NetEmotion . 피어
	EmoticonHeart,                                  // NetEmotion . 하트

	/// <summary>
	/// Count is implicitly 30 and covers only CoopPlay through EmoticonHeart, so Lottery (31) and
	/// everything after it lie outside it. Adding an entry above Count makes Count 31, the same
	/// value as Lottery, and C# allows that without error.
	/// </summary>
	Count,                                          // 총 갯수

	Lottery = 31,                                   // 뽑기가 진행될때.

	Reward,                                         // 보상이 되었을 때..

	UpgradeFail,                                    // 랩 연구

	UpgradeSuccess,                                 // 랩 연구 성공

	UpgradeSuccess10,                               // 업그레이드 10 xp

	Button_GoDungeon,                               // 던전

	Button_MainMenu,                                // 메인메뉴

	PotentailUpgrade,                               // 잠재력 돌파 됐을때.

	PotentailSlotUpgrade,                           // 잠재력 슬롯 개조 됐을때

	EquipSet,                                       // 장비를 착용 또는 해제했을때 재생

	Levelup,                                        // 레벨업 하는 사운드

	ResultPopup,                                    // 던전 끝나고 나오는 팝업 팡파르~

	Rebirth,                                        // 부화 결과

	HeroEXPCompose1,                                // 경험치 포션 합성

	HeroEXPCompose2,                                // 경험치 포션 합성

	HeroEXPCompose3,                                //경험치 포션 합성

	ExpeditionLevelUP,                              // 원정대 레벨목표 갱신

	ExpeditionStart,                                // 원정대 시작버튼

	AchievementNotification,                        // 업적 알림

	RebirthNewStar,                                 // 부화 등급 업

	EquipmentOptionChange,                          // 장비 교체 옵션

	EquipmentSmelt,                                 // 장비 분해

	LaboratoryGetEnergy,                            // 실험실에서 기력을 채집할 때

	LaboratoryGetGold,                              // 실험실에서 골드를 채집할때

	LaboratoryGetManaStone,                         // 실험실에서 소마석을 채집할 때

	LaboratoryGetManaStoneJackpot,                  // 소마석이 잭팟!

	ClearRegion,                                    // 지역을 클리어했을 때

	CoocooBoxOpen,                                  // 부화기

	CoocooBoxRewardIconPositioning,                 // 부화기의 아이콘 들이 슉슉 출력 될 때

	EquipLock,                                      //장비 잠금

	EventCoinGradeUP,                               //이벤트 코인 등급업

	EquipTranscend,                                 //장비 초월

	/// <summary>
	/// Counting from Lottery = 31 puts EquipTranscend at 62, which is why NextStage and NextStory
	/// are pinned out of declaration order at 63 and 64. A new unnumbered member after
	/// EquipTranscend would become 63 and duplicate NextStage.
	/// </summary>
	NextStory = 64,                                 //스토리 다음으로 넘어갈때

	NextStage = 63,                                 //원정지 넘어갈때

#region HiddenBox
	/// <summary>
	/// This block starts at 1000 and continues implicitly, so CooCooOpenMouth = 1004 matches the
	/// value counting would already give.
	/// </summary>
	BumpCapSule1 = 1000,                            // 캡슐 흔들리는 소리
	BumpCapSule2,                                   // 캡슐 흔들리는 소리
	ShowCapSuleItem1,                               // 캡슐 1개가 오픈될때
	ShowCapSuleItem2,                               // 캡슐 10개가 동시에 오픈될때
#endregion

	CooCooOpenMouth = 1004,
	CooCooClickButton,

#region PVP 

	PVPEmblem = 1006,		//SECRET 문장 입장시
	PVPCounting,			//SECRET 유저 검색시 
	PVPSelectingIllust,		//SECRET 캐릭터 선택시
	PVPCompeleteSelect,		//SECRET 캐릭터 선택 완료시

	CostumeChange,			// 코스트 변경 시
	CombatPower,			// 전투력 증가

#endregion
	
	#region 장비 알케미
	EquipAlchemyStoneStart,         	// 알케미 시작 했을 경우
	EquipAlchemyStoneIdle,          	// 알케미 인디케이터 움직일 경우 
	EquipAlchemyStoneOpen,          	// 알케미 시작 후 오픈, 성공, 실패 중 하나
	#endregion
	
	EquipDivert,			// 장비 전용 변환 할 경우 NewTutorial 내부에 고정 추가
	EquipDivertSelect,		// 전용 변환에서 옵션 선택 할 경우
	
	GuildRaidScoreSamllGrade,	//길드 레이드 3데미지 이하
	GuildRaidScoreBig,			//길드 레이드 4~6 데미지
	GuildRaidHighScore,			//길드 레이드 7~9 데미지
	GuildRaidScoreMax,			//길드 레이드 10~ 데미지 

	GuideQuestFinalReward,		//가이드 퀘스트 올클리어 보상		

	DefenseGetGoldInGame,			// 방어전 - 골드 획득
	EquipOptionChangeRecreation,	// 장비 변환 - 변환하는 소리
	EquipOptionChangeElement,		// 장비 변환 - 속성
	NewDisassemble,					//장비 분해연출 변경

	/// <summary>
	/// ETC_UI_Repair_01 = 1026 equals the implicit value after NewDisassemble (1025), counted from
	/// PVPEmblem = 1006. Inserting a member anywhere between those would push NewDisassemble onto
	/// 1026 and make it equal this entry.
	/// </summary>
	ETC_UI_Repair_01 = 1026,		// _ New 장비 함시력 공용 SE
	ETC_UI_Repair_02 = 1027,		// _ New 장비 함시력 공용 SE

	ETC_UI_Crystal_GradeUP_Loop = 1028,		// _ New 장비 승화 메인
	ETC_UI_Crystal_GradeUP_Start = 1029,	// _ New 장비 승화 시작

	WorldBossShipHustle = 1030,				//world boss say가 있을 때 배의 삑삑
	WorldBossRowingBGM = 1031,              //world boss bgm

	MileageGauge = 1032,		//마일리지 획득시 게이지 갱신

	GachaOpen = 1033,			//가챠 뚜껑 여는 소리 ( 3단계 )
	GachaSummon = 1034,			//가챠 소환하는 소리 ( 가챠 히어로 일러스트 작용 중 )
	GachaResult = 1035,			//가챠 결과 창 열림		( 가챠 히어로 출력 후 꺼진 후 )

	/// <summary>
	/// None is pinned directly after GachaResult (1035). A new unnumbered sound placed before None
	/// would also get 1036 and equal None, so give it 1037 or place it after None.
	/// </summary>
	None = 1036,
}
