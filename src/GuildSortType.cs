/// <summary>
/// Guild sort keys: None (0) or Level (1).
/// </summary>
public enum GuildSortType
{
	None,
	Level
}
