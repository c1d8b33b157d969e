/// <summary>
/// A lord active skill's id.
/// </summary>
public enum LordActiveSkillIndex
{
	Ifrit = 1,
	Angel = 2,
	Ares = 3,
	Athena = 4
}
