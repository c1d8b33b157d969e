/// <summary>
/// Packet tagged GET_ATTENDANCE_LIST whose only payload is an integer attendance_time_idx.
/// </summary>
public class Packet_GET_ATTENDANCE_LIST : PacketAuth
{
	public int attendance_time_idx;

	public Packet_GET_ATTENDANCE_LIST()
	{
		CMD = PACKET_CMD.GET_ATTENDANCE_LIST;
	}
}
