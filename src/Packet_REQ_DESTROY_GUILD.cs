/// <summary>
/// Has no fields of its own, so only its CMD, REQ_DESTROY_GUILD, sets it apart.
/// </summary>
public class Packet_REQ_DESTROY_GUILD : PacketAuth
{
	public Packet_REQ_DESTROY_GUILD()
	{
		CMD = PACKET_CMD.REQ_DESTROY_GUILD;
	}
}
