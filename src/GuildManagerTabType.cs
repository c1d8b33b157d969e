/// <summary>
/// Tabs of the guild member manager.
/// </summary>
public enum GuildManagerTabType
{
	Eliment,
}
