using System.Collections.Generic;

/// <summary>
/// Guild raid start reply built on the second start stage. Adds the dungeon key, rankings, items,
/// lord info and daily count.
/// </summary>
public class Result_REQ_START_GAME_GUILD : Result_START_GAME_2ND
{
	public int dungeon_key = 0;
	public List<GuildRaidMemberRankingList> rank_list = null;		// 채팅창에 표시할 랭킹 리스트
	public List<ItemInfo> item_list = null; 						// 경험치 물약 및 스태미너 정보(클라가 알면 처리하기 힘듬)
	public LordInfo lord_info = null; 								// 로드 정보를 2nd에서 내려줌
	public DailyCountInfo daily_count = null;						// 이 던전의 횟수 정보 (2nd에서 내려줌)
	// 일단 보상계수를 올리면 재도전 금지, 추가 보상 계수은 올리지 않았을 때만 재도전 가능
	public int bonus_limit = 0;										// 이벤트 코인 보상 계수 최대 횟수 [0이면 재도전 불가, 1이면 재도전 가능]
	public bool replay = false;
}
