/// <summary>
/// Clear directions: FiveStars 0, Epilogue 1, None 2.
/// </summary>
public enum DungeonClearDirection
{
	FiveStars,
	Epilogue,
	None
}
