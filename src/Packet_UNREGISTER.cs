/// <summary>
/// Carries site_user_id; the constructor sets CMD to UNREGISTER.
/// </summary>
public class Packet_UNREGISTER : PacketAuth
{
	public string site_user_id;

	public Packet_UNREGISTER()
	{
		CMD = PACKET_CMD.UNREGISTER;
	}
}
