/// <summary>
/// Packet tagged METAL_PROCCESS carrying an is_decomposition flag, a metal_code and an integer
/// count.
/// </summary>
public class Packet_METAL_PROCCESS : PacketAuth
{
	public bool is_decomposition;
	public string metal_code;
	public int count;

	public Packet_METAL_PROCCESS()
	{
		CMD = PACKET_CMD.METAL_PROCCESS;
	}
}
