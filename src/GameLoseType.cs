/// <summary>
/// The two ways a game is lost: AllDie (0) or TurnOver (1).
/// </summary>
public enum GameLoseType
{
	AllDie,
	TurnOver
}
