/// <summary>
/// Transitions between lobby, hero, equip and rune menus, numbered 0 to 6, with None last at 7.
/// </summary>
public enum EquipmentMenuTransferType
{
	FromLobbyToEquipMenu,
	FromHeroMenuToEquipMenu,
	FromEquipMenuToHeroEquip,
	FromEquipMenuToHeroMenu,
	FromHeroRuneMenuToEquipMenu,
	FromRuneEquipMenuToHeroMenu,
	FromRuneEquipMenuToHeroRune,
	None
}
