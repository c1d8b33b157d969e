public class DisassembleReward
{
	/// <summary>
	/// Keeps its default 0 whenever no equipment index is returned.
	/// </summary>
	public long 		equip_idx = 0; 				// 장비 인덱스 (장비에서 추출된 경우만 리턴)
	public int 			reward_gold = 0;			// 보상 골드
	public ItemInfo		reward_smelt_item = null;	// 보상 제련석
	public ItemInfo		reward_convert_item = null;	// 보상 전환석
	public ItemInfo		reward_alchemy_point = null;// 연금술 포인트 증가량
	public bool			is_jackpot = false;			// 잭팟 여부
}
