/// <summary>
/// The reasons besides the dungeon to send a battle replay, under the name some result senders use.
/// </summary>
public static class StatChangeTraceLogIssueType
{
	public const StatChangeTraceLogManager.ANOTHER_ISSUE None = StatChangeTraceLogManager.ANOTHER_ISSUE.IsNONE;
}
