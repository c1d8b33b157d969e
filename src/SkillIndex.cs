/// <summary>
/// Each member's value is one below the number in its name.
/// </summary>
public enum SkillIndex
{
	SKILL_2 = 1,
	SKILL_3 = 2,
	SKILL_4 = 3,
	SKILL_5 = 4
}
