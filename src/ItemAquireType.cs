/// <summary>
/// Read by number from a map item's get column.
/// </summary>
public enum ItemAquireType
{
	byMonster
}
