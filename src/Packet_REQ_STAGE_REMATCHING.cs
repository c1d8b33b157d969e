/// <summary>
/// Has the stage-matching fields without is_mandatory, under CMD REQ_STAGE_REMATCHING.
/// </summary>
public class Packet_REQ_STAGE_REMATCHING : PacketAuth
{
	public int stage;
	public string dg_code;
	public int combat_force;

	public Packet_REQ_STAGE_REMATCHING()
	{
		CMD = PACKET_CMD.REQ_STAGE_REMATCHING;
	}
}
