/// <summary>
/// Where the creature inventory returns to.
/// </summary>
public enum MonsterInventoryTransferMenuType
{
	MonsterInventoryToLobby,
}
