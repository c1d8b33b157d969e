/// <summary>
/// Carries one line string; the constructor sets CMD to SET_LINE.
/// </summary>
public class Packet_SET_LINE : PacketAuth
{
	public string line;

	public Packet_SET_LINE()
	{
		CMD = PACKET_CMD.SET_LINE;
	}
}
