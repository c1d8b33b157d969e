/// <summary>
/// Adds no fields; only inherited ResultPacket members are returned.
/// </summary>
public class Result_LOG_SHOP_BIRTHDAY: ResultPacket
{

}
