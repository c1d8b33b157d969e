/// <summary>
/// Byte enum of four panel kinds numbered 0 to 3; MaxNum, at 4, equals their count.
/// </summary>
public enum TileComponentPanelType : byte
{
	Tile,
	Decoration,
	GameObject,
	Ground,
	MaxNum
}
