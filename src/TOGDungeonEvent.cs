/// <summary>
/// A single member, ChangeLevelType, at value 0.
/// </summary>
public enum TOGDungeonEvent
{
	ChangeLevelType
}
