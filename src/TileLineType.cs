/// <summary>
/// Count is the number of line kinds, three.
/// </summary>
public enum TileLineType : byte
{
	MovableTile,
	CastableTile,
	AffectableTile,
	Count
}
