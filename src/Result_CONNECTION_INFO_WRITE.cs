/// <summary>
/// Adds no fields; the inherited ResultPacket members are all it carries.
/// </summary>
public class Result_CONNECTION_INFO_WRITE : ResultPacket
{
}
