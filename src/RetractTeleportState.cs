/// <summary>
/// Takes a member back through the portal it stands on, to the linked tile.
/// </summary>
public class RetractTeleportState : TeleportState
{
}
