using System.Collections.Generic;

/// <summary>
/// Clear list for one infinity season. yymm and the version index both default to 0.
/// </summary>
public class Result_INFINITY_CLEAR_LIST: ResultPacket
{
	public int yymm = 0;																// 인피니티 던전 시즌
	public int system_infinity_update_idx = 0;											// 클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public List<InfinityClear> clear_list = null;					// 시스템 인피니티 데이터

}
