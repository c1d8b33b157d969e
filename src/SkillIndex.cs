public enum SkillIndex
{
	SKILL_2 = 2,
	SKILL_3 = 3,
	SKILL_4 = 4,
	SKILL_5 = 5
}
