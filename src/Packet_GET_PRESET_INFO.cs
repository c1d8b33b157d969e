/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_PRESET_INFO.
/// </summary>
public class Packet_GET_PRESET_INFO : PacketAuth
{
	public Packet_GET_PRESET_INFO()
	{
		CMD = PACKET_CMD.GET_PRESET_INFO;
	}
}
