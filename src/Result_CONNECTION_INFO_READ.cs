/// <summary>
/// Result wrapping one LordConnectionInfo object, null unless assigned.
/// </summary>
public class Result_CONNECTION_INFO_READ : ResultPacket
{
	public LordConnectionInfo lord_con_info = null;
}
