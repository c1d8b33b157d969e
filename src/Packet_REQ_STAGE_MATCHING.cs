/// <summary>
/// Carries stage, dg_code, combat_force and is_mandatory under CMD REQ_STAGE_MATCHING.
/// </summary>
public class Packet_REQ_STAGE_MATCHING : PacketAuth
{
	public int stage;
	public string dg_code;
	public int combat_force;
	public bool is_mandatory;

	public Packet_REQ_STAGE_MATCHING()
	{
		CMD = PACKET_CMD.REQ_STAGE_MATCHING;
	}
}
