/// <summary>
/// Two slots, lifeSkill (0) and deathSkill (1), for state skills.
/// </summary>
public enum StateSkillSlot
{
	lifeSkill,
	deathSkill
}
