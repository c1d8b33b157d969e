/// <summary>
/// Rune sort keys; InventoryRuneGUI offers all of them except None.
/// </summary>
public enum InventoryRuneSortType
{
	None,
	Grade,
	Quality,
	Enchant,
	DataID,
	Time
}
