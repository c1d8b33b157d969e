/// <summary>
/// Carries only the attendance count, which defaults to 0.
/// </summary>
public class Result_REQ_ATTEND_GUILD : ResultPacket
{
	public int attend_count = 0; // 출석 회수
}
