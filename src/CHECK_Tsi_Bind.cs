/// <summary>
/// A PacketAuth packet carrying a nickname and uid, whose constructor sets its command.
/// </summary>
public class CHECK_Tsi_Bind : PacketAuth
{
	public string nick_name;
	public string uid;

	public CHECK_Tsi_Bind()
	{
		CMD = PACKET_CMD.CHECK_Tsi_Bind;
	}
}
