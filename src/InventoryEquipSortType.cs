/// <summary>
/// Equipment sort keys, numbered None 0 through Time 5.
/// </summary>
public enum InventoryEquipSortType
{
	None,
	Grade,
	Quality,
	Enchant,
	DataID,
	Time
}
