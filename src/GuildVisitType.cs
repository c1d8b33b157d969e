/// <summary>
/// Whether the guild window shows the player's own guild or a visited one.
/// </summary>
public enum GuildVisitType
{
	None,
	Visitor,
}
