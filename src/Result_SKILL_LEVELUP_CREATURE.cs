/// <summary>
/// Creature skill level-up reply. All three fields start null, so check each one before applying
/// it.
/// </summary>
public class Result_SKILL_LEVELUP_CREATURE: ResultPacket
{
	public CreatureInfo creature = null; // 크리쳐의 정보
	public GeneInfo gene_info = null; // 유전자 정보
	public ItemInfo item_info = null; // 사용된 아이템 수량
}
