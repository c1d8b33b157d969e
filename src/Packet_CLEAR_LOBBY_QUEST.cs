/// <summary>
/// Packet tagged CLEAR_LOBBY_QUEST carrying quest_code, quest_code_sub and a short quest_state.
/// </summary>
public class Packet_CLEAR_LOBBY_QUEST : PacketAuth
{
	public int quest_code;
	public int quest_code_sub;
	public short quest_state;

	public Packet_CLEAR_LOBBY_QUEST()
	{
		CMD = PACKET_CMD.CLEAR_LOBBY_QUEST;
	}
}
