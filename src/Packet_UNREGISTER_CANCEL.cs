/// <summary>
/// Carries site_user_id; the constructor sets CMD to UNREGISTER_CANCEL.
/// </summary>
public class Packet_UNREGISTER_CANCEL : PacketAuth
{
	public string site_user_id;

	public Packet_UNREGISTER_CANCEL()
	{
		CMD = PACKET_CMD.UNREGISTER_CANCEL;
	}
}
