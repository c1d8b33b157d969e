/// <summary>
/// Infinity difficulty levels; Max (3) follows Normal, Hard and Hell.
/// </summary>
public enum DungeonInfinityLevelType
{
	Normal,
	Hard,
	Hell,
	Max
}
