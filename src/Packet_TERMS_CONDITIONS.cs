/// <summary>
/// Carries site_user_id and tnc_num under CMD TERMS_CONDITIONS.
/// </summary>
public class Packet_TERMS_CONDITIONS : PacketAuth
{
	public string site_user_id;
	public int tnc_num;

	public Packet_TERMS_CONDITIONS()
	{
		CMD = PACKET_CMD.TERMS_CONDITIONS;
	}
}
