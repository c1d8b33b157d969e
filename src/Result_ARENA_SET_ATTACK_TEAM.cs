/// <summary>
/// Adds no fields; only inherited ResultPacket members come back.
/// </summary>
public class Result_ARENA_SET_ATTACK_TEAM : ResultPacket
{

}
