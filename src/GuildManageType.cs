/// <summary>
/// Guild master's member management actions: expel a member, let a lord asking to join in.
/// </summary>
public enum GuildManageType
{
	Eliminate,
	Accept,
}
