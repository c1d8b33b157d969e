/// <summary>
/// Carries dg_code and is_win; the constructor sets CMD to REQ_RESULT_FRIENDLYPVP.
/// </summary>
public class Packet_REQ_RESULT_FRIENDLYPVP : PacketAuth
{
	public string dg_code;
	public bool is_win;

	public Packet_REQ_RESULT_FRIENDLYPVP()
	{
		CMD = PACKET_CMD.REQ_RESULT_FRIENDLYPVP;
	}
}
