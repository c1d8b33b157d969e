/// <summary>
/// Packet tagged LOG_EXCEPTION_ERRORS carrying uuid, error_comment and occur_date, all as strings.
/// </summary>
public class Packet_LOG_EXCEPTION_ERRORS : PacketAuth
{
	public string uuid;
	public string error_comment;
	public string occur_date;

	public Packet_LOG_EXCEPTION_ERRORS()
	{
		CMD = PACKET_CMD.LOG_EXCEPTION_ERRORS;
	}
}
