/// <summary>
/// None at 0, then four item kinds numbered 1 to 4 in declaration order.
/// </summary>
public enum SubSceneItemType
{
	None,
	Creature,
	Costume,
	Dungeon,
	Awakening
}
