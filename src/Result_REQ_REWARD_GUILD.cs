/// <summary>
/// Adds no fields beyond the inherited ResultPacket members.
/// </summary>
public class Result_REQ_REWARD_GUILD : ResultPacket
{
}
