/// <summary>
/// Settings are saved for each value up to SortPlatina.
/// </summary>
public enum InventoryFilterSaveType
{
	None,
	InventroyCreature,
	SortPlatina
}
