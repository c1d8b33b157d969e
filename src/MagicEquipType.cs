/// <summary>
/// Values of the equip table's magicequip column.
/// </summary>
public enum MagicEquipType
{
	None,
	CasualWeapon,
	ElementWand_Common,
	ElementWand_Rare,
	ElementWand_Epic,
	ElementWand_Unique,
}
