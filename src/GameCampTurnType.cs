/// <summary>
/// Camp turn orders, with InOrder as the sole and default value.
/// </summary>
public enum GameCampTurnType
{
	InOrder
}
