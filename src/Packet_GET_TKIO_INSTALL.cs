/// <summary>
/// Packet tagged GET_TKIO_INSTALL carrying appid and site_user_id as strings.
/// </summary>
public class Packet_GET_TKIO_INSTALL : PacketAuth
{
	public string appid;
	public string site_user_id;

	public Packet_GET_TKIO_INSTALL()
	{
		CMD = PACKET_CMD.GET_TKIO_INSTALL;
	}
}
