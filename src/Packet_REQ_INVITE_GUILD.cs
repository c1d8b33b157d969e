/// <summary>
/// Carries invited_lord_idx; the constructor sets CMD to REQ_INVITE_GUILD.
/// </summary>
public class Packet_REQ_INVITE_GUILD : PacketAuth
{
	public long invited_lord_idx;

	public Packet_REQ_INVITE_GUILD()
	{
		CMD = PACKET_CMD.REQ_INVITE_GUILD;
	}
}
