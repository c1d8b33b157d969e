using System.Collections.Generic;

/// <summary>
/// attendance_list is keyed by string at two levels and starts null rather than empty.
/// </summary>
public class Result_GET_ATTENDANCE_LIST : ResultPacket
{
	public bool is_update = false;												//서버에 데이터가 업데이트 되었는지 여부
	public int attendance_time_idx = 0;											//클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public Dictionary<string, Dictionary<string, AttendanceInfo>> attendance_list = null;	//출석 정보 리스트
}
