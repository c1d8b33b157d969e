/// <summary>
/// The laboratory's draw cuts tool (mana stones): its level and experience, the amount a draw
/// gives, the free draws left (they come back when the wait is over) and the paid ones left; draws
/// through the server. The numbers of a level come from the count table, one row per level.
/// </summary>
public class GoodsDrawCutsManager
{
	private static readonly GoodsDrawCutsManager _instance = new GoodsDrawCutsManager();
	public static GoodsDrawCutsManager instance
	{
		get { return _instance; }
	}

	private GoodsDrawCutsManager()
	{
	}

	private static Laboratory_tool_info tool { get { return LaboratoryManager.instance.GetToolInfo(GoodsContentsType.DrawCuts); } }

	private static LaboratoryCount levelRow { get { return LaboratoryCountManager.GetDataAtIndex(tool.level - 1); } }

	public int GetLevel(GoodsDrawCutsType type)
	{
		return tool.level;
	}

	public int GetCurrentExp(GoodsDrawCutsType type)
	{
		return tool.exp;
	}

	public int GetMaxExp(GoodsDrawCutsType type)
	{
		return LaboratoryCountManager.GetExpForLevelUp(tool.level);
	}

	/// <summary>What one draw gives before its jackpot multiple.</summary>
	public int GetDefaultAmount(GoodsDrawCutsType type)
	{
		LaboratoryCount row = levelRow;
		return row == null ? 0 : row.reward;
	}

	public int GetMaxFreeCount(GoodsDrawCutsType type)
	{
		LaboratoryCount row = levelRow;
		return row == null ? 0 : row.useCount;
	}

	public int GetCurrentFreeCount(GoodsDrawCutsType type)
	{
		return UnityEngine.Mathf.Max(0, GetMaxFreeCount(type) - tool.use_count);
	}

	public int GetMaxPayCount(GoodsDrawCutsType type)
	{
		LaboratoryCount row = levelRow;
		return row == null ? 0 : row.cashCount;
	}

	public int GetCurrentPayCount(GoodsDrawCutsType type)
	{
		return UnityEngine.Mathf.Max(0, GetMaxPayCount(type) - tool.cash_count);
	}

	/// <summary>Seconds until the free draws come back.</summary>
	public int GetRemainTimeForFull(GoodsDrawCutsType type)
	{
		return LaboratoryManager.instance.GetRemainSeconds(GoodsContentsType.DrawCuts);
	}

	public void DoDrawCuts(GoodsDrawCutsType type, bool useCash)
	{
		NetworkManager.instance.SendGoodsDrawCuts(type, useCash);
	}
}
