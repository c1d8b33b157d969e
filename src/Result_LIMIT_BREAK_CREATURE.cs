/// <summary>
/// Limit-break reply. Both the creature and the item start null until the reply sets them.
/// </summary>
public class Result_LIMIT_BREAK_CREATURE: ResultPacket 
{	
	public CreatureInfo creature = null; // 크리쳐의 정보
	public ItemInfo		item = null;	// 아이템 
}
