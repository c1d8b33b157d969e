/// <summary>
/// MaxNum is the count of line kinds, three.
/// </summary>
public enum TileLineType : byte
{
	MovableTile,
	CastableTile,
	AffectableTile,
	MaxNum
}
