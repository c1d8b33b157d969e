/// <summary>
/// Adds no fields; only inherited ResultPacket members are returned.
/// </summary>
public class Result_WORLDBOSS_CHECK_DUNGEON_KEY : ResultPacket
{

}
