/// <summary>
/// Byte-backed cost kinds numbered 0 to 5; None at 0 is what a zeroed field holds.
/// </summary>
public enum SkillNeededPointType : byte
{
	None,
	MP,
	HP,
	Both,
	OnlyOne,
	OnlyOne2
}
