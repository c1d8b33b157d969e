/// <summary>
/// Item inventory events sent through EventGenerator.
/// </summary>
public enum ItemInventoryEventType
{
	RemoveItem,
	UpdateItem,
}
