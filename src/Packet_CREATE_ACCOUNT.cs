/// <summary>
/// Packet tagged CREATE_ACCOUNT carrying nick_name, site_user_id, kakao_id, lord_gender, country,
/// language, zone_offset, line and platform_type together.
/// </summary>
public class Packet_CREATE_ACCOUNT : PacketAuth
{
	public string nick_name;
	public string site_user_id;
	public string kakao_id;
	public int lord_gender;
	public string country;
	public string language;
	public int zone_offset;
	public string line;
	public int platform_type;

	public Packet_CREATE_ACCOUNT()
	{
		CMD = PACKET_CMD.CREATE_ACCOUNT;
	}
}
