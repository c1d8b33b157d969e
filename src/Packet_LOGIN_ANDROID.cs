/// <summary>
/// Packet tagged LOGIN_ANDROID carrying site_user_id, login_code, xign_cookie, country and language
/// strings plus an integer platform_type.
/// </summary>
public class Packet_LOGIN_ANDROID : PacketAuth
{
	public string site_user_id;
	public string login_code;
	public string xign_cookie;
	public string country;
	public string language;
	public int platform_type;

	public Packet_LOGIN_ANDROID()
	{
		CMD = PACKET_CMD.LOGIN_ANDROID;
	}
}
