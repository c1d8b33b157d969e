using System.Collections.Generic;

/// <summary>
/// Infinity table reply. Both system lists start null rather than empty, and yymm defaults to 0.
/// </summary>
public class Result_GET_INFINITY_LIST: ResultPacket
{
	public int yymm = 0;													// 인피니티 던전 시즌
	public bool is_update = false;											// 서버에 데이터가 업데이트 되었는지 여부
	public int system_infinity_update_idx = 0;								// 클라쪽에서 알고있는, 서버에 저장된 데이타 버전
	public List<InfinityData> system_infinity_data = null;					// 시스템 인피니티 데이터
	public List<InfinityStage> system_infinity_stage = null;				// 시스템 인피니티 스테이지
}
