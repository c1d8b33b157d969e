/// <summary>
/// Read by number from a lord skill's target column.
/// </summary>
public enum LordSkillTartgetType
{
	All,
	Enemy_All,
	Enemy,
	Party_All,
	Party,
	Cell,
	Cell4
}
