/// <summary>
/// A buff copied onto another character by a copy skill: the source effect's skill line, power
/// and progress, owned by the copy's target, remembering the copy skill and who cast it.
/// </summary>
public class StatusEffectCopied : StatusEffect
{
	public SkillData copyBuffSkillData { get; private set; }
	public Character copyBuffSkillCaster { get; private set; }

	public StatusEffectCopied(Character owner, Skill buffCopySkill, StatusEffect source)
		: this(owner, source.skill, source.effectIndex, source.statusEffectPower, (byte)source.turnNoWithoutCorrection,
			source.isInvoked, source.conditionCount, source.skillFromType, buffCopySkill.data, buffCopySkill.owner)
	{
	}

	public StatusEffectCopied(Character owner, Skill pushedSkill, int effectIndex, float effectPower, byte turnNo,
		bool isInvoked, int conditionCount, SkillFromType skillFromType, SkillData copyBuffSkillData, Character copyBuffSkillOwner)
		: base(owner, pushedSkill, effectIndex, effectPower, turnNo, isInvoked, conditionCount, skillFromType)
	{
		this.copyBuffSkillData = copyBuffSkillData;
		this.copyBuffSkillCaster = copyBuffSkillOwner;
	}
}
