/// <summary>
/// Packet tagged GET_MAIL_LIST carrying a MailKind value, a mail_idx and count_of_list.
/// </summary>
public class Packet_GET_MAIL_LIST : PacketAuth
{
	public MailKind m_kind;
	public long mail_idx;
	public int count_of_list;

	public Packet_GET_MAIL_LIST()
	{
		CMD = PACKET_CMD.GET_MAIL_LIST;
	}
}
