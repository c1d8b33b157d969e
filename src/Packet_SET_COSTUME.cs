/// <summary>
/// Carries costume_idx and crs_idx; the constructor sets CMD to SET_COSTUME.
/// </summary>
public class Packet_SET_COSTUME : PacketAuth
{
	public long costume_idx;
	public long crs_idx;

	public Packet_SET_COSTUME()
	{
		CMD = PACKET_CMD.SET_COSTUME;
	}
}
