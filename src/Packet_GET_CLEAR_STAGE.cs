/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_CLEAR_STAGE.
/// </summary>
public class Packet_GET_CLEAR_STAGE : PacketAuth
{
	public Packet_GET_CLEAR_STAGE()
	{
		CMD = PACKET_CMD.GET_CLEAR_STAGE;
	}
}
