/// <summary>
/// Why the lord was logged out: nothing yet, by the system (session ended), by the player, or to
/// move to another server node.
/// </summary>
public enum LogOutType
{
	None,
	System,
	UserLogOut,
	ChangeServerNode,
}
