public class Packet_REQ_STAGE_START : PacketAuth
{
	public long opp_lord_idx;
	public int stage;
	public string dg_code;
	public long[] attack_team;

	public Packet_REQ_STAGE_START()
	{
		CMD = PACKET_CMD.REQ_STAGE_START;
	}
}
