/// <summary>
/// Carries the is_matching flag and combat_force; the constructor sets CMD to REQ_MATCHING_PVP.
/// </summary>
public class Packet_REQ_MATCHING_PVP : PacketAuth
{
	public bool is_matching;
	public int combat_force;

	public Packet_REQ_MATCHING_PVP()
	{
		CMD = PACKET_CMD.REQ_MATCHING_PVP;
	}
}
