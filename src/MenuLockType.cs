/// <summary>
/// The menus and contents that open only after a given dungeon is cleared
/// (GameRule.GetDungeonIDAsOpenMenu), and the lock messages shown for them.
/// </summary>
public enum MenuLockType
{
	DailyDungeon,
	LostIsland,
	PotentailGradeUP,
	EXPCompose,
	Rebirth,
	EquipSet,
	LordMenu,
	Shop,
	Friend,
	LordSkill,
	ExpeditionLevel10UP,
	GameMenus,
	AttackTeamSlot2,
	AttackTeamSlot3,
	AttackTeamSlot4,
	AttackTeamSlot5,
	SubScenario,
	AttackTeamSet,
	PVP,
	Expedition,
	DimensionBreak,
	Laboratory,
	InfinityDungeon,
	ChattingSumit,
	Guild,
	RepeatPlay,
	Defense,
	Sweep,
	ArcadeDungeon,
	NightmareDungeon,
	WorldBossDungeon,
	DailyDungeonEventTime,
	NotShopOpen
}
