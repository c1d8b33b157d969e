/// <summary>
/// Update check states, numbered None 0, Queried 1, UpdateNeeded 2 and UpdateSkipped 3.
/// </summary>
public enum GameUpdateStatus
{
	None,
	Queried,
	UpdateNeeded,
	UpdateSkipped
}
