using System.Collections.Generic;

public class Result_GET_ATTENDANCE_GUILD_LIST : ResultPacket
{
	public bool is_update = false;														// 서버에 데이터가 업데이트 되었는지 여부
	public int attendance_guild_time_idx = 0;											// 클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	/// <summary>
	/// Starts null rather than empty, so check it before iterating.
	/// </summary>
	public List<AttendanceGuildInfo> attendance_guild_list = null;						// 길드 출석 리스트
}
