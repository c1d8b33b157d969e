/// <summary>
/// What changed in an inventory list's sorting.
/// </summary>
public enum InventoryGUISortEventType
{
	FilterChanged,
}
