/// <summary>
/// Tabs of the guild member manager: the members (to expel), the lords asking to join (to let in)
/// and the lords found to invite.
/// </summary>
public enum GuildManagerTabType
{
	Eliment,
	Request,
	Invite,
}
