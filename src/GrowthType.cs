/// <summary>
/// A creature's growth speed, read from the creature table's level type. The values start at 1:
/// EnumFunctions.GetIndex subtracts one to index LevelTableManager.GrowthTypeFactor, so Normal (2)
/// takes the factor 1.0 between the faster and slower types.
/// </summary>
public enum GrowthType
{
	Normal = 2,
}
