/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MY_MONSTER_INFO.
/// </summary>
public class Packet_GET_MY_MONSTER_INFO : PacketAuth
{
	public Packet_GET_MY_MONSTER_INFO()
	{
		CMD = PACKET_CMD.GET_MY_MONSTER_INFO;
	}
}
