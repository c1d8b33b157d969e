/// <summary>
/// A server's type, IP address and port, as plain fields.
/// </summary>
public class ServerInfo
{
	public string server_type;
	public string server_ip;
	public int server_port;
}
