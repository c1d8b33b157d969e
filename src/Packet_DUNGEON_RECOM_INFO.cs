/// <summary>
/// Packet tagged DUNGEON_RECOM_INFO whose only payload is a dungeon code string.
/// </summary>
public class Packet_DUNGEON_RECOM_INFO : PacketAuth
{
	public string dg_code;

	public Packet_DUNGEON_RECOM_INFO()
	{
		CMD = PACKET_CMD.DUNGEON_RECOM_INFO;
	}
}
