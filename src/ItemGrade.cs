/// <summary>
/// Equipment grade as the tables number it: COMMON below the usual 1 (NORMAL) to 5 (LEGEND); two grades stand above LEGEND.
/// </summary>
public enum ItemGrade
{
	COMMON = 0,
	NORMAL = 1,
	MAGIC,
	RARE,
	EPIC,
	LEGEND,
}
