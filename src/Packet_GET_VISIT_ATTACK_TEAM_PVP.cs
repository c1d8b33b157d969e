/// <summary>
/// Packet tagged GET_VISIT_ATTACK_TEAM_PVP whose only payload is a long req_lord_idx.
/// </summary>
public class Packet_GET_VISIT_ATTACK_TEAM_PVP : PacketAuth
{
	public long req_lord_idx;

	public Packet_GET_VISIT_ATTACK_TEAM_PVP()
	{
		CMD = PACKET_CMD.GET_VISIT_ATTACK_TEAM_PVP;
	}
}
