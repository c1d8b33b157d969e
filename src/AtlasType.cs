/// <summary>
/// Names the image atlases as implicitly numbered values, from Region at 0 through WorldBossType01
/// at 99. Max comes last at 100, so it counts the atlases before it. The Korean group comments mark
/// only the first twelve entries; the rest are added in a flat list.
/// </summary>
public enum AtlasType
{
	Region,

	//
	//캐릭터
	//
	PlayerIcon,

	//
	//몹
	//
	MonsterIcon,

	//
	//로드 스킬
	//
	LordSkillIcon,

	//
	//스킬
	//
	SkillIcon,

	//
	//장비
	//
	EquipIcon,

	//
	//맵오브젝트
	//
	MapObjectIcon,

	//
	//이모티콘
	//
	EmoticonIcon,

	//
	//공통
	//
	Common,

	//
	//타이틀 로고
	//
	TitleLogo,

	//
	//일던
	//
	DailyRegion,

	//
	//던전 보상 아이템
	//
	DungeonReward,

	//
	//블랙코코 상점
	//
	ShopBlackCooCooGrade1,
	/// <summary>
	/// MainLobbyBackground is 13. Every value from here on is implicit, so inserting or removing a
	/// member renumbers all the members after it.
	/// </summary>
	MainLobbyBackground,
	ShopItemIcon3,
	ShopPackageIcon,
	SubScenarioBackground,
	WorldMap02,
	LaboratoryBackground,
	OpenAlarmIcon,
	DungeonDetailSubScenarioIcon,
	DungeonDetailSubScenarioBackground,
	AttackTeamBackground,
	/// <summary>
	/// ShopBlackCooCooGrade2 to Grade5 are 23 to 26, while Grade1 is 12, so a grade's atlas can't
	/// be found by adding an offset to Grade1.
	/// </summary>
	ShopBlackCooCooGrade2,
	ShopBlackCooCooGrade3,
	ShopBlackCooCooGrade4,
	ShopBlackCooCooGrade5,
	CommonIcon,
	ShopItemIcon1,
	ShopItemIcon2,
	ShopBonusPackageIcon,
	Loading1,
	Loading2,
	ShopPackageBanner,
	MainLobby,
	ShopItemIcon0,
	CommonIcon2,
	GuideImagePath,
	CommonIcon3,
	SkillIconBuff,
	SkillIconDebuff,
	ShopBonusPackageIcon2,
	BonusPackageLobby,
	ShopItemIcon4,
	EventCoin,
	LordInfoTopReward,
	EventCoinEquipGradeBG,
	GuildFlagA,
	GuildFlagB,
	GuildFlagC,
	GuildLobbyBackground,
	GuildFlagSmallA,
	GuildFlagSmallB,
	EventCoinCooCoo,
	EventCoinShopBG,
	GuildFlagSmallC,
	CostumeBackground,
	MainLobbyBackground10,
	MainLobbyBackground11,
	CostumeBackground10,
	CostumeBackground11,
	ShopIcon03_01,
	ShopIcon03_30,
	PackageIllustB,
	Black_Qooqoo_Noblesse_01,
	Black_Qooqoo_Noblesse_02,
	Black_Qooqoo_Noblesse_03,
	Black_Qooqoo_Noblesse_04,
	Black_Qooqoo_Noblesse_05,
	BlackCoocooLobby,
	NewBonusPackageBg,
	NewBonusPackageIcon,
	NewBonusPackageIllust_01,
	NewBonusPackageIllust_02,
	NewPackageIcon,
	GuildRaidListMenu,
	GuildRaidBossIllust,
	GuildRaidClearBossIllust,
	SoulGearIcon,
	GuildRaidMapBuff,
	RewardSetItem_01,
	DefenseRegion,
	PackageIllustA,
	PackageIllustC,
	PackageIllustD,
	PackageIllustE,
	PackageIllustF,
	PackageIllustG,
	PackageIllustA2,
	PackageIllustA3,
	EventSDillust,
	RainbowBG,
	RainbowBanner,
	MainLobby_CN,
	PaymentEventBG01,
	PaymentEventBG02,
	RuneIcon,
	Loading3,
	CommonIcon_CN,
	WorldBossType01,

	/// <summary>
	/// Max is 100, one past WorldBossType01, so it can serve as a count or an exclusive upper
	/// bound.
	/// </summary>
	Max
}
