/// <summary>
/// Splits skills into Active (value 0) and Passive (value 1).
/// </summary>
public enum SkillType
{
	Active,
	Passive
}
