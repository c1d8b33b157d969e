/// <summary>
/// A request sent on behalf of a logged-in lord. NetworkManager fills lord_idx and access_code
/// just before sending, so the Send methods leave them alone.
/// </summary>
public class PacketAuth : PacketCmd
{
	public long lord_idx;
	public string access_code;
}
