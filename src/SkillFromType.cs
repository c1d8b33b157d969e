/// <summary>
/// Byte-backed; values run 0 to 3 in declaration order.
/// </summary>
public enum SkillFromType : byte
{
	Character,
	DungeonPassive,
	Equipment,
	ArcadeDungeon
}
