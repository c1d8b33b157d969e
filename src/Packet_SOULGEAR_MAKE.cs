/// <summary>
/// Carries sg_code and item_idx; the constructor sets CMD to SOULGEAR_MAKE.
/// </summary>
public class Packet_SOULGEAR_MAKE : PacketAuth
{
	public string sg_code;
	public long item_idx;

	public Packet_SOULGEAR_MAKE()
	{
		CMD = PACKET_CMD.SOULGEAR_MAKE;
	}
}
