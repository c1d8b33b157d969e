/// <summary>
/// Tabs of the guild window for a player without a guild: the recommended (or searched) guilds and
/// the guilds inviting the player.
/// </summary>
public enum GuildNoMemberTabType
{
	Recommend,
	Invitation,
}
