/// <summary>
/// Rule effects of an arcade (arena) dungeon; the number is the rule effect type column of the
/// arena rule data table. None is a rule that changes nothing.
/// </summary>
public enum ArcadeDungeonRule
{
	None,
	AdjustAP,
	AdjustMaxHP,
	AdjustHealAmount,
	CooperationEnchant,
	DirectionTacticsEnchant,
	JobFactorAdvAdjust,
	LimitMaximumMove,
	LimitSpecificSkill,
	SkillChanceAdjust,
	FixSkillLevel,
	NoReviseDGR,
	NoReviseDR,
	NoItem,
	NoRune,
	NoSetItemEffect,
}
