/// <summary>
/// Equipment kinds numbered from Sword at 1 to Ring at 9, with no zero member.
/// </summary>
public enum EquipKind
{
	Sword = 1,
	Hammer,
	Bow,
	Armor,
	Shield,
	Shoes,
	Brooch,
	Amulet,
	Ring
}
