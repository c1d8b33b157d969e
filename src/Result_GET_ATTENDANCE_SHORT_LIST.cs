using System.Collections.Generic;

/// <summary>
/// Short-term attendance reply. Both the popup list and the reward list start null rather than
/// empty.
/// </summary>
public class Result_GET_ATTENDANCE_SHORT_LIST : ResultPacket
{
	public bool is_update = false;													// 서버에 데이터가 업데이트 되었는지 여부
	public int system_attendance_short_update_idx = 0;								// 클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public List<ShortTermAttendancePopupInfo> system_attendance_short_popup = null;	// 출석부 단기 출석 팝업 리스트
	public List<ShortTermAttendanceDataInfo> system_attendance_short_reward = null;	// 출석부 단기 출석 리스트
}
