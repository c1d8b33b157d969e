/// <summary>
/// Adds no fields; only inherited ResultPacket members are returned.
/// </summary>
public class Result_REQ_INVITE_GUILD : ResultPacket
{

}
