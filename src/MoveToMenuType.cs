/// <summary>
/// A member without a value takes the previous value plus one, so inserting a member shifts every
/// implicit value after it up to the next explicit one. MailFriend is 0x8000020, which makes None
/// 0x8000025 rather than zero, and ShopTabCoin lands on 0x9999999. The anchors are hex, so
/// DungeonWorldMapSeason1 (0x8000039) and DungeonWorldMapBridge (0x8000040) are not adjacent.
/// default(MoveToMenuType) is 0, which matches no member.
/// </summary>
public enum MoveToMenuType
{
	AttendanceCheck = 0x1000003,
	NormalDungeon = 0x8000000,
	NormalDungeonMission1 = 0x8000001,
	NormalDungeonMission2,
	NormalDungeonMission3,
	BossDungeon,
	FriendMenu,
	HeroInventory,
	LaboratoryMenu = 0x8000008,
	DailyDungeon,
	LostIslandDungeon = 0x8000010,
	ExpeditionMenu,
	LordMenu,
	RegionDungeonList,
	HeroRecruit,
	ShopTabEquipment,
	OptionETC,
	EquipmentInventory,
	MonsterInventory,
	PotentialMenu,
	MailFriend = 0x8000020,
	MailShop,
	MailEvent,
	MailReward,
	SubScenario,
	None,
	EquipmentDictionary,
	EquipmentGacha,
	BattleGuide,
	CooCooPresent,
	NewbieShop = 0x8000030,
	Option,
	StrongerTip,
	HeroInfo = 0x8000034,
	MainLobby,
	HeroInfo_CostumeTab,
	DungeonWorldMapSeason1 = 0x8000039,
	DungeonWorldMapBridge = 0x8000040,
	DungeonWorldMapSeason2,
	EventTowerDungeonLobby,
	ShopCoin = 0x8000046,
	ShopLibrary = 0x8000049,
	WorldLobby = 0x8000053,
	LordInfoMasteryBattle,
	ExpeditionMenuLevelup = 0x8000058,
	PayEventVIP,
	LordMenu_CostumeTab = 0x8000060,
	Browser = 0x8000080,
	BrowserNormal,
	InfinityDungeon = 0x9999992,
	GuildLobby,
	GuildRaidLobby,
	DefenseLobby,
	DimensionMenu,
	PVPMenu,
	AchieveMenu,
	ShopTabCoin
}
