/// <summary>
/// Result carrying one settings string in data_info, null by default.
/// </summary>
public class Result_REQ_MY_SETTINGS: ResultPacket
{
	public string data_info = null;
}
