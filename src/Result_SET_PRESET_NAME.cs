/// <summary>
/// Adds no fields; only inherited ResultPacket members are returned.
/// </summary>
public class Result_SET_PRESET_NAME: ResultPacket
{
}
