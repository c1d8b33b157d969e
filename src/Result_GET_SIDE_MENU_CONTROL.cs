using System.Collections.Generic;
using System;

public class Result_GET_SIDE_MENU_CONTROL : ResultPacket
{
	public bool is_update = false;												// 서버에 데이터가 업데이트 되었는지 여부
	public List<SideMenuControlTable> system_side_menu_control = null;			// 사이드 메뉴 코드 정보 리스트
	/// <summary>
	/// DateTime is a struct, so this is never null and defaults to DateTime.MinValue.
	/// </summary>
	public DateTime local_time;
}
