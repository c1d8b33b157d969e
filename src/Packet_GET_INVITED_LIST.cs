/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_INVITED_LIST.
/// </summary>
public class Packet_GET_INVITED_LIST : PacketAuth
{
	public Packet_GET_INVITED_LIST()
	{
		CMD = PACKET_CMD.GET_INVITED_LIST;
	}
}
