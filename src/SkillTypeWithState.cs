/// <summary>
/// Byte enum with Live at 0, what a zeroed field holds, and Death at 1.
/// </summary>
public enum SkillTypeWithState : byte
{
	Live,
	Death
}
