/// <summary>
/// Carries no fields; its constructor only sets CMD to CHECK_LOGIN_TIME.
/// </summary>
public class Packet_CHECK_LOGIN_TIME : PacketAuth
{
	public Packet_CHECK_LOGIN_TIME()
	{
		CMD = PACKET_CMD.CHECK_LOGIN_TIME;
	}
}
