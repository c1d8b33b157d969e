/// <summary>
/// The player's relation to the guild shown.
/// </summary>
public enum GuildUserType
{
	None,
	Master,
	Member,
	NoMember,
	VisitMember,
}
