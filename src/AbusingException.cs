/// <summary>
/// The reasons besides the dungeon to send a battle replay, under the name some result senders use.
/// </summary>
public static class AbusingException
{
	public const StatChangeTraceLogManager.ANOTHER_ISSUE NONE = StatChangeTraceLogManager.ANOTHER_ISSUE.IsNONE;
}
