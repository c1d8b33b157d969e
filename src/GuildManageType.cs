/// <summary>
/// Guild master's member management actions.
/// </summary>
public enum GuildManageType
{
	Eliminate,
}
