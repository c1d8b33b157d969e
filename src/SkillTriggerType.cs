/// <summary>
/// Passive and Active are 1 and 2 here but 0 and 1 in SkillUsingType, so the raw values do not
/// match.
/// </summary>
public enum SkillTriggerType : byte
{
	SameAsUsingType,
	Passive,
	Active
}
