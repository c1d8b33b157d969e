/// <summary>
/// Which form of a creature id GameRule.GetCreatureID builds: the battle (games) creature or the
/// friendly (intimacy) creature of the same numbering.
/// </summary>
public enum CharaType
{
	GAMES,
	FRIENDLY,
}
