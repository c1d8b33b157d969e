/// <summary>
/// Adds no fields beyond the inherited ResultPacket members.
/// </summary>
public class Result_TERMS_CONDITIONS: ResultPacket
{

}
