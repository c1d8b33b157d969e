/// <summary>
/// Carries sg_idx and crs_idx; the constructor sets CMD to SOULGEAR_SET.
/// </summary>
public class Packet_SOULGEAR_SET : PacketAuth
{
	public long sg_idx;
	public long crs_idx;

	public Packet_SOULGEAR_SET()
	{
		CMD = PACKET_CMD.SOULGEAR_SET;
	}
}
