/// <summary>
/// Carries crs_idx; the constructor sets CMD to SET_HIRED_SOLDIER.
/// </summary>
public class Packet_SET_HIRED_SOLDIER : PacketAuth
{
	public long crs_idx;

	public Packet_SET_HIRED_SOLDIER()
	{
		CMD = PACKET_CMD.SET_HIRED_SOLDIER;
	}
}
