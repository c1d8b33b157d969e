/// <summary>
/// MaxNum is 5 and counts the tile materials; keep it last.
/// </summary>
public enum EditorMaterialType
{
	TileOdd,
	TileEven,
	TileHovered,
	TileSelected,
	TileTransparency,
	MaxNum
}
