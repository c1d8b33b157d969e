/// <summary>
/// Adds no fields beyond the inherited ResultPacket members.
/// </summary>
public class Result_REQ_DO_GUILD : ResultPacket
{

}
