/// <summary>
/// Bit flags.
/// </summary>
[System.Flags]
public enum LordActiveSkillFlag
{
	NeedTile = 1,
	ShakeCamera = 2
}
