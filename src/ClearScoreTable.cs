/// <summary>
/// Score types of a dungeon clear sent to the server.
/// </summary>
public enum ClearScoreTable
{
	ClearTime,
}
