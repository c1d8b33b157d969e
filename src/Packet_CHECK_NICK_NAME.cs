/// <summary>
/// Packet tagged CHECK_NICK_NAME whose only payload is the nick_name string.
/// </summary>
public class Packet_CHECK_NICK_NAME : PacketAuth
{
	public string nick_name;

	public Packet_CHECK_NICK_NAME()
	{
		CMD = PACKET_CMD.CHECK_NICK_NAME;
	}
}
