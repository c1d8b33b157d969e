/// <summary>
/// Columns of the item type table.
/// </summary>
public enum ItemTypeDataIndex
{
	ItemType1,
}
