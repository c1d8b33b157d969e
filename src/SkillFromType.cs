/// <summary>
/// Byte-backed; values run 0 to 4 in declaration order. Default marks a status effect that no
/// skill source granted (the only kind a copy skill may copy).
/// </summary>
public enum SkillFromType : byte
{
	Character,
	DungeonPassive,
	Equipment,
	ArcadeDungeon,
	Default
}
