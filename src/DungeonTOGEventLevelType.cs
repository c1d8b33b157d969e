/// <summary>
/// Event difficulty levels; Max (2) follows Normal and Hard.
/// </summary>
public enum DungeonTOGEventLevelType
{
	Normal,
	Hard,
	Max
}
