/// <summary>
/// Region ids count up from 1792, so Gold is 1801; Manastone restarts at 1808.
/// </summary>
public enum DailyRegionType
{
	RockCooCoo = 1792,
	ScissorCooCoo,
	PaperCooCoo,
	RockRebirth,
	ScissorRebirth,
	PaperRebrith,
	WeaphonSmelt,
	ShieldSmelt,
	AccessorySmelt,
	Gold,
	Manastone = 1808,
	Sphinx,
	AwakenGolem,
	Rune,
	Equip
}
