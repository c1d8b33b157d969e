/// <summary>
/// Groups a command name, its packet object and a completion callback.
/// </summary>
public class RetrySendPacketInfo
{
    public string cmd;
    public object packetObject;
    public WWWOnPacket onCompleteFunc;
}
