/// <summary>
/// Same shape as DisassembleReward, but identified by rune_idx instead of equip_idx.
/// </summary>
public class RuneDisassembleReward
{
	public long 		rune_idx = 0; 				// 룬 인덱스
	public int 			reward_gold = 0;			// 보상 골드
	public ItemInfo		reward_smelt_item = null;	// 보상 제련석
	public ItemInfo		reward_convert_item = null;	// 보상 전환석
	public ItemInfo		reward_alchemy_point = null;// 연금술 포인트 증가량
	public bool			is_jackpot = false;			// 잭팟 여부
}
