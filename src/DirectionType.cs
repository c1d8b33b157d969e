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
	MaxNum,
	// The compass and screen names that spawning data and rules use for the same eight turns.
	North = Front,
	Northeast = FrontRight,
	Northwest = FrontLeft,
	NOE = Front,
	WOE = FrontLeft,
	Up = BackRight,
	Down = FrontLeft,
	// A stored direction of MaxNum means "not set": the spawner picks one at random.
	Max = MaxNum,
	None = MaxNum,
	NotSet = MaxNum,
	Rand = MaxNum,
	Random = MaxNum
}
