/// <summary>
/// Carries use_cash, machine_no, increase_count and creature_id under CMD REQ_TRANSFORM_GENE.
/// </summary>
public class Packet_REQ_TRANSFORM_GENE : PacketAuth
{
	public bool use_cash;
	public int machine_no;
	public int increase_count;
	public string creature_id;

	public Packet_REQ_TRANSFORM_GENE()
	{
		CMD = PACKET_CMD.REQ_TRANSFORM_GENE;
	}
}
