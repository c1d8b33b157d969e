/// <summary>
/// SkillDataSelf is 0, so SkillEffectTable1 to 4 take 1 to 4, matching the other-skill table enum,
/// which has no SkillDataSelf.
/// </summary>
public enum SkillTooltipTargetTableType : byte
{
	SkillDataSelf,
	SkillEffectTable1,
	SkillEffectTable2,
	SkillEffectTable3,
	SkillEffectTable4
}
