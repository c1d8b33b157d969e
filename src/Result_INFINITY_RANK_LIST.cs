using System.Collections.Generic;

public class Result_INFINITY_RANK_LIST: ResultPacket
{
	public short req_type = 0;													// 1이면 일반 랭킹, 2이면 지난 주 랭킹
	/// <summary>
	/// Starts null rather than empty, so check it before iterating.
	/// </summary>
	public List<InfinityRankInfo> rank_user_list = null;						// 시스템 인피니티 데이터
}
