using UnityEngine;


// NOTE:
// 다중 버튼의 경우에는 시작 버튼을 넣어주고 추가작업은 하지 않도록 한다.
public enum TutorialUIBtnPhase
{
	/// <summary>
	/// None is 0, so default(TutorialUIBtnPhase) and any unset field of this type mean no button.
	/// Every member has an explicit number, and 0 through 123 are each used once, so a new button
	/// should take 124 or above. C# accepts a repeated number silently, and the two names would
	/// then compare equal.
	/// </summary>
	None = 0,

	Exit = 1,
	ReStart = 2,
	NextDungeon = 3,

	EnterDungeon = 4,

	// 출전 메뉴
	SetEnterAttackTeamMember = 5,
	SelectedMemeber = 6,
	ConfirmAttackTeamSet = 7,
	ExitAttackTeamSet = 8,

	// 전투 결과
	ExitGameResult = 9,
	ResultFirstClearReward = 10,

	// 미션
	ChallengeMission = 11,


	// 주공 스킬 메뉴
	LordSkillButton = 12,
	LordKSillPopupListButton = 13,
	LordSkillSelectedButton = 14,

	// 영웅 메뉴
	HeroButton = 15,

	// 영웅 메뉴 SelectCharacterMenu - Header
	LobbyButtonInHeroInfoMenu = 53,

	// 영웅 메뉴 SelectCharacterMenu
	HeroSelectMemeber = 16,

	// 영웅 상세 정보 
	HeroExpMenu = 17,
	HeroRebirthMenu = 18,
	HeroPotentiailMenu = 19,
	/// <summary>
	/// Members are grouped by screen rather than by number, as with 118 here between 19 and 54.
	/// Moving a line changes nothing, but changing a number makes existing integer values cast to
	/// this enum map to another button.
	/// </summary>
	PotentialMenuButton = 118,
	ClosePotentialPopupMenu = 54,
	Hero_SkillUP = 122,
	HellFire_SkillUP = 123,
	HeroInfoSoulGearButton = 98,

	// 영웅 경험치 포션
	ExpCompositionItemButton = 20,
	ExpStartComposeButton = 21,
	ExpComposeConfirmButton = 22,
	ExpComposeCloseButton = 89,
	HeroExpComposePlusButton = 81,            // 경험치 포션 +버튼

	// 잠재능력 / 부화
	PotentialSelectButton = 23,
	PotentialOkButton = 24,
	PotentialAfterButton = 55, // 잠재 능력 설정후 확인
	PotentialGradePopupOpenButton = 56,   // 잠재능력 강화 오픈
	PotentialLelvelUpButton = 57,        // 잠재능력 강화 레벨 업
	PotentialGradePopupExitButton = 58,
	PotentialUPButton = 113,
	PotentialUpOnceButton = 114,
	RebirthOkButton = 25,

	LordButton = 26,
	LordBattleMastery = 27,
	LordBattleMasteryItem = 28,
	LordBattleLearnButton = 29,
	LordBattleConfirm = 30,

	// 장비 착용
	HeroEquipMenu = 31,
	EquipSelectFirstItemBox = 32,
	EquipSelectRightFirstItem = 33,
	EquipRightSetGearButton = 34,
	EquipLeftForceButton = 35,
	EquipFirstItemInCharacterInven = 36,
	EquipRightTranscendButton = 105,
	EquipReFirstItemInCharacterInven = 84,
	EquipMenuInLobboyButton = 110, 
	EquipRightDivertButton = 93, 
	// 강화
	EquipRealForceButton = 37,
	EquipGearForceItem = 46,

	// 장비 추출
	EquipmentExtractButton = 94,
	EquipmentExtractPopupButton = 95, // 추출 버튼

	// 무기 선택
	SoulGearWeaponeCheckBox = 99, 
	SoulGearExaminButton = 100, 
	SoulGearSummonButton = 101, 
	SoulGearForcePageButton = 102, 
	SoulGearCommitButton = 103, 
	SoulGearForceButton = 104,

	// 지역 선택. 스테이지 선택
	RegionMapBackButton = 38,

	// 원정대
	ExpeditionEnterButton = 39,
	ExpeditionSetParty = 40,
	ExpeditionEnterSelectHero = 41,
	ExpeditionSelectHero = 42,
	ExpeditionSelectBerna = 43,
	ExpeditionLevelTab = 74,
	ExpeditionTab = 75,
	ExpeditionInstanlyClear = 76,
	ExpeditionStart = 44,
	ExpeditionRewardExitButton = 77,
	ExpeditionPopupConfirmButton = 96,

	HomeButtonToLobbyInResult = 45,                 // 로비로 돌아가는 상점 .결과 화면

	// 매일 오픈 이벤트 ( 서브 스토리)
	SubStroyCollection = 47,                        // 서브 스토리 수집 버튼
	SubStoryFirstItemShowButton = 48,
	SubStoryHomeButton = 59, SubStoryConfirmMessageBox = 63, SubStoryGroupButton = 97, SubStoryRewardFirstButton = 62,

	//Guild
	GuildTab1 = 90,		//길드 상세 페이지 오픈중인 길드 탭
	GuildSearchMenu = 91,		//길드 찾기 메뉴 오픈
	GuildFirstItemAddButton = 92,	//길드 가입 버튼

	// 월드맵
	WorldMapEnter = 49, WorldMapBackButton = 82, WorldConquerButton = 115, WorldmapS1Button = 116,
	Region00 = 50, Region01 = 109,
	Dungeon0001 = 51, Dungeon0003 = 88,
	DimensionIconButton = 68, DimensionIslandEntryButton = 69,
	LostIslandButton = 70, LostIslandEntryRegionButton = 71, RegionExit = 72,
	NeptisEventDungeonButton = 106, NeptisRegionInMenuButton = 107, NeptisDungeonInMenuButton = 108,
	LobbyButtonInEquipMenu = 52,
	LobbyInLordMasterMenu = 60,


	ShopMarketButton = 73,
	MessageBoxOkButton = 61,
	MessageIconBoxOkButton = 78,                            // 메시지 박스의 확인 버튼. 아이콘이 올라가 있다.


	// 인력
	HiredSoldierButton = 64,
	SoldierEnterDungeon = 65,

	// PVP
	PvpModeButton = 66, HonorFightTeamSetupButton = 67,
	HonorIconButton = 83, 
	ShopGachaListItemButton = 85, ShopGachaFirstListItemButton = 86, ShopGachaExitButton = 87,


	// 바벨 연구소
	LaboratoryButton = 79, LaboratoryExitButton = 80,
	LaboratoryGeneButton = 112,
	LaboratoryGeneChargedButton = 117,

	//guide quest
	GuideQuestLobbyButton = 111,


	//에픽던전
	TowerOfDawnButton = 119,
	LibraryIntheSky = 120,
	LibraryDragonLairBtn = 121,
}

/// <summary>
/// Overlay styles are stored in a byte, so values must stay within 0 to 255, and Transparent (0) is
/// the default.
/// </summary>
public enum TutorialViewShape : byte
{
	Transparent = 0,
	Hole = 1,
	BlackScreen = 2,
}

/// <summary>
/// ActionButtonGUI is the only member and is also the default value 0.
/// </summary>
public enum TutorialWaitGUI : byte
{
	ActionButtonGUI = 0,
}
