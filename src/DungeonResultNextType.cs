/// <summary>
/// Byte-backed destinations after a dungeon result, numbered in declared order from Home 0 to
/// ToWorldLobby 34; the byte width holds up to 256 members, and inserting a member anywhere but the
/// end renumbers every destination after it.
/// </summary>
public enum DungeonResultNextType : byte
{
	Home,
	NormalToDungeonList,
	NormalToDungeonWorldMap,
	NormalToDungeonDetailCurrent,
	NormalToDungeonDetailNext,
	NormalToEquipmentMenu,
	NormalToLostIsland,
	NormalToNeptisMenu,
	NormalToLaboratory,
	NormalToExpedition,
	NormalToLordMenu,
	DimensionToDungeonList,
	DimensionToDungeonDetail,
	ToPVPmenu,
	ToDimentionMenu,
	PVPToFriend,
	InfinityDungeon,
	GuildMenu,
	TutorialNormalToLevelUPMenu,
	TutorialNormalToPotentialMenu,
	TutorialNormalToRebirthMenu,
	FiveStars,
	FromEpilogue,
	GrowStrongWayMenu,
	GuildRaidLobby,
	GuildRaidToGuildMenu,
	TutorialNormalToHeroInfoMenu,
	ShopMenu,
	DefenseMenu,
	RecruitReviewToHeroInfo,
	GuideQuestMenu,
	ToArcademenu,
	ToNightmareMenu,
	ToWorldBossLobby,
	ToWorldLobby
}
