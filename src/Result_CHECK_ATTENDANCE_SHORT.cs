/// <summary>
/// Adds no fields beyond the inherited ResultPacket members.
/// </summary>
public class Result_CHECK_ATTENDANCE_SHORT: ResultPacket
{
}
