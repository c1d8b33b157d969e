/// <summary>
/// Five skill slots, Skill0 to Skill4, valued 0 to 4.
/// </summary>
public enum SkillSlot
{
	Skill0,
	Skill1,
	Skill2,
	Skill3,
	Skill4
}
