/// <summary>
/// Ground is 1 and Decoration 2 here, while TileComponentPanelType has Decoration 1 and Ground 3,
/// so the raw values do not match.
/// </summary>
public enum TileComponentType
{
	Tile,
	Ground,
	Decoration
}
