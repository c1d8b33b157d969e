/// <summary>
/// Two values: None at 0 and Teleport at 1.
/// </summary>
public enum SpawnTeleport
{
	None,
	Teleport
}
