/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MAIL_INFO.
/// </summary>
public class Packet_GET_MAIL_INFO : PacketAuth
{
	public Packet_GET_MAIL_INFO()
	{
		CMD = PACKET_CMD.GET_MAIL_INFO;
	}
}
