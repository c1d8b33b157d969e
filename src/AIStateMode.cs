/// <summary>
/// The modes of an AI state: none, battle, battle support, or moving to occupy a tile.
/// </summary>
public enum AIStateMode
{
	None,
	Battle,
	BattleSupport,
	MoveToOccupyTile
}
