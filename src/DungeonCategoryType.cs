/// <summary>
/// Dungeon regions that open their own lobby, numbered as the region types.
/// </summary>
public enum DungeonCategoryType
{
	Dimension = RegionType.Dimension,
	LostIsland = RegionType.LostIsland,
}
