/// <summary>
/// Packet tagged LOG_LATENCY carrying region, time_zone and log_cmd strings plus an integer
/// latency.
/// </summary>
public class Packet_LOG_LATENCY : PacketAuth
{
	public string region;
	public string time_zone;
	public string log_cmd;
	public int latency;

	public Packet_LOG_LATENCY()
	{
		CMD = PACKET_CMD.LOG_LATENCY;
	}
}
