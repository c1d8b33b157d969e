/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_CLEAR_LOBBY_QUEST.
/// </summary>
public class Packet_GET_CLEAR_LOBBY_QUEST : PacketAuth
{
	public Packet_GET_CLEAR_LOBBY_QUEST()
	{
		CMD = PACKET_CMD.GET_CLEAR_LOBBY_QUEST;
	}
}
