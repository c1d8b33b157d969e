/// <summary>
/// Each member turns one eighth further from Front; MaxNum 8 is the count.
/// </summary>
public enum DirectionType
{
	Front,
	FrontRight,
	Right,
	BackRight,
	Back,
	BackLeft,
	Left,
	FrontLeft,
	MaxNum
}
