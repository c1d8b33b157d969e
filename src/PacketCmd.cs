/// <summary>
/// Base of every packet, request and reply alike: the command name (CMD, as the JSON names it) and
/// the sequence number that NetworkManager gives each request and copies onto its reply.
/// </summary>
public class PacketCmd
{
	public string CMD;
	public int packet_no;
}
