/// <summary>
/// Byte enum: Normal 0, Up 1, Down 2.
/// </summary>
public enum TileHeightType : byte
{
	Normal,
	Up,
	Down
}
