/// <summary>
/// Byte enum of 15 placements numbered 0 to 14; Center at 0 is what a zeroed field holds.
/// </summary>
public enum TextPlacement : byte
{
	Center,
	Left,
	Right,
	LeftUpper,
	RightUpper,
	LeftBottom,
	RightBottom,
	ObjectUpper,
	ObjectBottom,
	ObjectRight,
	ObjectLeft,
	ObjectLeftUpper,
	ObjectLeftBottom,
	ObjectRightUpper,
	ObjectRightBottom
}
