/// <summary>
/// Column numbers of the tables that lookups by value use.
/// </summary>
public static class DataAttr
{
	/// <summary>
	/// CreatureData's prefab name, the name a creature's resource template carries.
	/// </summary>
	public const int unitResourceKey = CreatureData.iGraphicPrefeb;

	/// <summary>
	/// MonsterData's creature id.
	/// </summary>
	public const int characterId = MonsterData.iCreatureid;
}
