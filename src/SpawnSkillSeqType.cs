/// <summary>
/// Byte enum: None 0, SkillAll 1, Skill0 to Skill2 at 2 to 4, AwakeningSkill 5, so each SkillN sits
/// at N plus 2.
/// </summary>
public enum SpawnSkillSeqType : byte
{
	None,
	SkillAll,
	Skill0,
	Skill1,
	Skill2,
	AwakeningSkill
}
