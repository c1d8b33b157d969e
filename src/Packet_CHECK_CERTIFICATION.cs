/// <summary>
/// Packet tagged CHECK_CERTIFICATION carrying four strings: platfom_type, cert_key, appid and
/// game_loginkey.
/// </summary>
public class Packet_CHECK_CERTIFICATION : PacketAuth
{
	public string platfom_type;
	public string cert_key;
	public string appid;
	public string game_loginkey;

	public Packet_CHECK_CERTIFICATION()
	{
		CMD = PACKET_CMD.CHECK_CERTIFICATION;
	}
}
