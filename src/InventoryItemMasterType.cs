/// <summary>
/// Item codes of the items that the stack count pop-up counts by code.
/// </summary>
public enum InventoryItemMasterType
{
	DefenseCoin1 = 2097153,
	DefenseCoin2 = 2097154,
	DefenseCoin3 = 2097155,
	WorldBossCoin = 2621441,
	SoulStone,
	SoulGearChangePiece,
}
