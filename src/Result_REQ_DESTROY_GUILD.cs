/// <summary>
/// Adds no fields; only inherited ResultPacket members are returned.
/// </summary>
public class Result_REQ_DESTROY_GUILD : ResultPacket
{
}
