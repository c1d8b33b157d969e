/// <summary>
/// Option tables give stats by number; ATK_TO_G..HEAL_TIME is one block.
/// </summary>
public enum StatType
{
	SP,
	ATK_TO_G,
	HEAL_TIME
}
