/// <summary>
/// Kinds of condition a skill effect checks, valued 0 to 2.
/// </summary>
public enum SkillEffectConditionType
{
	StigmasCount,
	AmountStigmasWithCaster,
	Count_equip_quality
}
