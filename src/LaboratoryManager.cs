using System.Collections.Generic;

/// <summary>
/// Holds the player's laboratory tools (one per goods content) as the server last sent them, with
/// the clock of each tool's wait; the goods managers read their tool from here. A use's reply also
/// plays the use on the open laboratory window.
/// </summary>
public class LaboratoryManager
{
	private static readonly LaboratoryManager _instance = new LaboratoryManager();
	public static LaboratoryManager instance
	{
		get { return _instance; }
	}

	private readonly Dictionary<GoodsContentsType, Laboratory_tool_info> _tools = new Dictionary<GoodsContentsType, Laboratory_tool_info>();
	private readonly Dictionary<GoodsContentsType, float> _syncTimes = new Dictionary<GoodsContentsType, float>();

	private LaboratoryManager()
	{
	}

	public void SetToolInfos(List<Laboratory_tool_info> infos)
	{
		if (infos == null)
		{
			return;
		}
		foreach (Laboratory_tool_info info in infos)
		{
			SetToolInfo(info);
		}
	}

	public void SetToolInfo(Laboratory_tool_info info)
	{
		if (info == null)
		{
			return;
		}
		GoodsContentsType contentsType = (GoodsContentsType)(info.tool_type - 1);
		_tools[contentsType] = info;
		_syncTimes[contentsType] = UnityEngine.Time.realtimeSinceStartup;
	}

	/// <summary>The tool of this content; a first-level unused tool before the server sent one.</summary>
	public Laboratory_tool_info GetToolInfo(GoodsContentsType contentsType)
	{
		Laboratory_tool_info info;
		if (_tools.TryGetValue(contentsType, out info) == false)
		{
			info = new Laboratory_tool_info();
			info.tool_type = (int)contentsType + 1;
			info.level = 1;
			_tools[contentsType] = info;
			_syncTimes[contentsType] = UnityEngine.Time.realtimeSinceStartup;
		}
		return info;
	}

	/// <summary>Seconds left of the tool's wait now; 0 once it is over.</summary>
	public int GetRemainSeconds(GoodsContentsType contentsType)
	{
		Laboratory_tool_info info = GetToolInfo(contentsType);
		float elapsed = UnityEngine.Time.realtimeSinceStartup - _syncTimes[contentsType];
		return UnityEngine.Mathf.Max(0, UnityEngine.Mathf.CeilToInt(info.left_seconds - elapsed));
	}

	/// <summary>
	/// A use of a goods tool came back: the amount it gave (read before the tool changes; a paid
	/// collection takes the full amount, a draw cut its amount times the jackpot multiple) is played
	/// on the open laboratory window with whether the tool levelled up, and the window redraws.
	/// </summary>
	public void ApplyUse(GoodsContentsType contentsType, Laboratory_tool_info info, bool useCash, float multiple)
	{
		int levelBefore = GetToolInfo(contentsType).level;
		int amount = 0;
		switch (contentsType)
		{
			case GoodsContentsType.Collection:
				amount = useCash ? GoodsCollectionManager.instance.GetMaxAmount(GoodsCollectionType.Gold) : GoodsCollectionManager.instance.GetCurrentAmount(GoodsCollectionType.Gold);
				break;
			case GoodsContentsType.DrawCuts:
				amount = UnityEngine.Mathf.FloorToInt(GoodsDrawCutsManager.instance.GetDefaultAmount(GoodsDrawCutsType.ManaStone) * (multiple > 0f ? multiple : 1f));
				break;
			case GoodsContentsType.Receipt:
				amount = GoodsReceiptManager.instance.GetMaxAmount(GoodsReceiptType.Energy);
				break;
		}
		SetToolInfo(info);

		LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
		if (window == null || window.isOpened == false)
		{
			return;
		}
		bool isLevelUp = info != null && info.level > levelBefore;
		switch (contentsType)
		{
			case GoodsContentsType.Collection:
				window.DirectCollection(GoodsCollectionType.Gold, amount, isLevelUp);
				break;
			case GoodsContentsType.DrawCuts:
				window.DirectDrawCuts(GoodsDrawCutsType.ManaStone, amount, multiple, isLevelUp);
				break;
			case GoodsContentsType.Receipt:
				window.DirectReceipt(GoodsReceiptType.Energy, amount, isLevelUp);
				break;
		}
		window.RefreshWindow();
	}
}
