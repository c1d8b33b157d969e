/// <summary>
/// Packet tagged GET_ATTENDANCE_SHORT_LIST whose only payload is
/// system_attendance_short_update_idx.
/// </summary>
public class Packet_GET_ATTENDANCE_SHORT_LIST : PacketAuth
{
	public int system_attendance_short_update_idx;

	public Packet_GET_ATTENDANCE_SHORT_LIST()
	{
		CMD = PACKET_CMD.GET_ATTENDANCE_SHORT_LIST;
	}
}
