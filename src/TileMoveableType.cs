/// <summary>
/// Byte enum: None at 0, Moveable at 1, then six more states numbered 2 to 7.
/// </summary>
public enum TileMoveableType : byte
{
	None,
	Moveable,
	HasOtherCharacter,
	DiffHeight,
	HasUpperTile,
	FarWay,
	BoudaryTile,
	NotLand
}
