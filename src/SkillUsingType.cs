/// <summary>
/// Byte enum with Passive at 0 and Active at 1; SkillTriggerType holds these same names at 1 and 2.
/// </summary>
public enum SkillUsingType : byte
{
	Passive,
	Active
}
