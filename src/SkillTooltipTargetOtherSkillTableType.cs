/// <summary>
/// Byte enum where None is 0 and SkillEffectTable1 to SkillEffectTable4 take the values 1 to 4.
/// </summary>
public enum SkillTooltipTargetOtherSkillTableType : byte
{
	None,
	SkillEffectTable1,
	SkillEffectTable2,
	SkillEffectTable3,
	SkillEffectTable4
}
