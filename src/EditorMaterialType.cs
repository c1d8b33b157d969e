/// <summary>
/// MaxNum is 7 and counts the tile materials; keep it last. The invisible odd and even materials
/// cover a tile's input plane.
/// </summary>
public enum EditorMaterialType
{
	TileOdd,
	TileEven,
	TileHovered,
	TileSelected,
	TileTransparency,
	MS_Odd_Invisible,
	MS_Even_Invisible,
	MaxNum
}
