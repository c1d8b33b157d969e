using System.Collections.Generic;

public class Result_NIGHTMARE_CLEAR_LIST: ResultPacket
{
	/// <summary>
	/// Starts null rather than empty, so check it before iterating.
	/// </summary>
	public List<ClearStageInfo> clear_stage_info = null;			// 어두운 균열 게임 종료 시 클리어 정보
	
}
