/// <summary>
/// The count of challenge missions is cast to this value.
/// </summary>
public enum GameMission
{
	ZERO = 0,
	ONE = 1,
	FIVE = 5
}
