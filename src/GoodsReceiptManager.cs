/// <summary>
/// The laboratory's receipt tool (energy): its level and experience, the energy it hands out once
/// in each of the day's time zones, and the paid receipts left; receives through the server. The
/// numbers of a level come from the time table, one row per level; the zones from the time zone
/// table.
/// </summary>
public class GoodsReceiptManager
{
	private static readonly GoodsReceiptManager _instance = new GoodsReceiptManager();
	public static GoodsReceiptManager instance
	{
		get { return _instance; }
	}

	private GoodsReceiptManager()
	{
	}

	private static Laboratory_tool_info tool { get { return LaboratoryManager.instance.GetToolInfo(GoodsContentsType.Receipt); } }

	private static LaboratoryTime levelRow { get { return LaboratoryTimeManager.GetDataAtIndex(tool.level - 1); } }

	private static int currentHour { get { return UtilFunc.GetUtcNow().ToLocalTime().Hour; } }

	public int GetLevel(GoodsReceiptType type)
	{
		return tool.level;
	}

	public int GetCurrentExp(GoodsReceiptType type)
	{
		return tool.exp;
	}

	public int GetMaxExp(GoodsReceiptType type)
	{
		return LaboratoryTimeManager.GetExpForLevelUp(tool.level);
	}

	/// <summary>The energy one receipt gives.</summary>
	public int GetMaxAmount(GoodsReceiptType type)
	{
		LaboratoryTime row = levelRow;
		return row == null ? 0 : row.reward;
	}

	/// <summary>The energy to take now: all of it inside a time zone not yet used (its wait is over), else none.</summary>
	public int GetCurrentAmount(GoodsReceiptType type)
	{
		bool inZone = GetZoneIndexAt(currentHour) >= 0;
		return inZone && LaboratoryManager.instance.GetRemainSeconds(GoodsContentsType.Receipt) == 0 ? GetMaxAmount(type) : 0;
	}

	public int GetCurrentPayCount(GoodsReceiptType type)
	{
		LaboratoryTime row = levelRow;
		return row == null ? 0 : UnityEngine.Mathf.Max(0, row.cashcount - tool.cash_count);
	}

	/// <summary>The start hour of the zone open now, or else of the next zone of the day.</summary>
	public int GetEnableReceiptStartHour(GoodsReceiptType type)
	{
		int hour = currentHour;
		int zone = GetZoneIndexAt(hour);
		if (zone >= 0)
		{
			return GetStartHourOfTimeZone(zone);
		}
		int next = -1;
		for (int i = 0; i < LaboratoryTimeZoneManager.instance.data.Length; i++)
		{
			int start = GetStartHourOfTimeZone(i);
			if (start > hour && (next < 0 || start < next))
			{
				next = start;
			}
		}
		return next >= 0 ? next : GetStartHourOfTimeZone(0);
	}

	/// <summary>The start hour of the day's time zone at this index; -1 past the last zone.</summary>
	public int GetStartHourOfTimeZone(int index)
	{
		LaboratoryTimeZone zone = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		return zone == null ? -1 : zone.startHour;
	}

	public int GetEndHourOfTimeZone(int index)
	{
		LaboratoryTimeZone zone = LaboratoryTimeZoneManager.GetDataAtIndex(index);
		return zone == null ? -1 : zone.endHour;
	}

	public void DoReceive(GoodsReceiptType type, bool useCash)
	{
		NetworkManager.instance.SendGoodsReceipt(type, useCash);
	}

	private static int GetZoneIndexAt(int hour)
	{
		for (int i = 0; i < LaboratoryTimeZoneManager.instance.data.Length; i++)
		{
			LaboratoryTimeZone zone = LaboratoryTimeZoneManager.instance.data[i];
			if (hour >= zone.startHour && hour < zone.endHour)
			{
				return i;
			}
		}
		return -1;
	}
}
