/// <summary>
/// The laboratory's collection tool (gold): its level and experience, the gold it gathers over its
/// wait (full when the wait is over), and the paid immediate collections left; collects through the
/// server. The numbers of a level come from the cooltime table, one row per level.
/// </summary>
public class GoodsCollectionManager
{
	private static readonly GoodsCollectionManager _instance = new GoodsCollectionManager();
	public static GoodsCollectionManager instance
	{
		get { return _instance; }
	}

	private GoodsCollectionManager()
	{
	}

	private static Laboratory_tool_info tool { get { return LaboratoryManager.instance.GetToolInfo(GoodsContentsType.Collection); } }

	private static LaboratoryCooltime levelRow { get { return LaboratoryCooltimeManager.GetDataAtIndex(tool.level - 1); } }

	public int GetLevel(GoodsCollectionType type)
	{
		return tool.level;
	}

	public int GetCurrentExp(GoodsCollectionType type)
	{
		return tool.exp;
	}

	public int GetMaxExp(GoodsCollectionType type)
	{
		return LaboratoryCooltimeManager.GetExpForLevelUp(tool.level);
	}

	/// <summary>The gold a full tool holds.</summary>
	public int GetMaxAmount(GoodsCollectionType type)
	{
		LaboratoryCooltime row = levelRow;
		return row == null ? 0 : row.reward;
	}

	/// <summary>The gold gathered so far: the full amount in the share of the wait that passed.</summary>
	public int GetCurrentAmount(GoodsCollectionType type)
	{
		int maxTime = GetMaxTimeForFull(type);
		if (maxTime <= 0)
		{
			return GetMaxAmount(type);
		}
		int passed = UnityEngine.Mathf.Clamp(maxTime - GetRemainTimeForFull(type), 0, maxTime);
		return (int)((long)GetMaxAmount(type) * passed / maxTime);
	}

	/// <summary>Seconds an empty tool takes to fill.</summary>
	public int GetMaxTimeForFull(GoodsCollectionType type)
	{
		LaboratoryCooltime row = levelRow;
		return row == null ? 0 : row.cooltime;
	}

	public int GetRemainTimeForFull(GoodsCollectionType type)
	{
		return LaboratoryManager.instance.GetRemainSeconds(GoodsContentsType.Collection);
	}

	public int GetMaxImmediateCollectionCount(GoodsCollectionType type)
	{
		LaboratoryCooltime row = levelRow;
		return row == null ? 0 : row.cashCount;
	}

	public int GetCurrentImmediateCollectionCount(GoodsCollectionType type)
	{
		return UnityEngine.Mathf.Max(0, GetMaxImmediateCollectionCount(type) - tool.cash_count);
	}

	/// <summary>Collects what was gathered, or (paid) the full amount at once.</summary>
	public void DoCollect(GoodsCollectionType type, bool useCash)
	{
		NetworkManager.instance.SendGoodsCollection(type, useCash);
	}
}
