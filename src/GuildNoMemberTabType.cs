/// <summary>
/// Tabs of the guild window for a player without a guild.
/// </summary>
public enum GuildNoMemberTabType
{
}
