/// <summary>
/// Special property of equipment drawn from gacha.
/// </summary>
public enum GachaEquipPropertyType
{
	None,
	MagicEquip,
	Platinum,
	SetGear,
}
