/// <summary>
/// Twenty-three int-backed tip kinds numbered 0 to 22 in declaration order, with no None or count
/// member, so a zeroed field reads CombatPower.
/// </summary>
public enum TipMessage
{
	CombatPower,
	HeroEquipment,
	EquipmentMenu,
	EquipmentDisAssembly,
	EquipmentDivert,
	RebirthMaterial,
	Potential,
	EXPCompose,
	Rebirth,
	PVP,
	Dimension,
	LostIsland,
	Expedition,
	StrategyType,
	StrategyDirection,
	StrategyTile,
	StrategyCoop,
	SkillLevelUp,
	InfinityDungeon,
	GuildRaidDungeon,
	EquipmentTranscend,
	Defense,
	RainbowCooCoo
}
