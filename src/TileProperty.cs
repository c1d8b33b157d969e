/// <summary>
/// Byte enum of five tile properties numbered 0 to 4; MaxNum, at 5, equals their count.
/// </summary>
public enum TileProperty : byte
{
	Movable,
	MapObjcetMovable,
	UnableToSpawn,
	TileTagPlace,
	PlayerNotMoveable,
	MaxNum
}
