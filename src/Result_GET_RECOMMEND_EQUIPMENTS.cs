using System.Collections.Generic;
using System;

public class Result_GET_RECOMMEND_EQUIPMENTS : ResultPacket
{
	public bool is_update = false;												// 서버에 데이터가 업데이트 되었는지 여부
	public List<RecommendEquipmentInfo> system_recommend_equipments = null;			// 장비 추천 정보
	/// <summary>
	/// DateTime is a struct, so this is never null and defaults to DateTime.MinValue.
	/// </summary>
	public DateTime local_time;
}
