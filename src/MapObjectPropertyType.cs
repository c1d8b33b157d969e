/// <summary>
/// Read by number from a map object's attacked column: who may attack it.
/// </summary>
public enum MapObjectPropertyType
{
	NoneTarget,
	Player,
	Monster,
	All,
	OnlyObject
}
