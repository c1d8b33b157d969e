/// <summary>
/// Seven popup scenes with implicit values from Lobby = 0 to RuneMenu = 6.
/// </summary>
public enum PackageShopPopupSceneType
{
	Lobby,
	EquipmentMenu,
	DungeonResult,
	InventoryCreature,
	PVPMain,
	Shop,
	RuneMenu
}
