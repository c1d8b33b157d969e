/// <summary>
/// None at 0 is what a zeroed field holds; the 24 named kinds run 1 to 24 in declaration order,
/// TicketDungeon last.
/// </summary>
public enum TipURLType
{
	None,
	MainLobby,
	HeroGene,
	HeroCombat,
	HeroExperience,
	HeroRebirth,
	HeroSkill,
	HeroPotential,
	HeroAwakening,
	EquipmentType,
	EquipmentExchange,
	EquipmentEnchant,
	EquipmentTranscend,
	HeroRune,
	EquipmentAcquire,
	Expedition,
	Laboratory,
	HonorBattle,
	DimensionBreak,
	LostIsland,
	TowerOfDawn,
	DarkFortress,
	Item,
	HeroLimitBreak,
	TicketDungeon
}
