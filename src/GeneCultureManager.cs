using System.Collections.Generic;

/// <summary>
/// The laboratory's gene culture: the items the player can put in the culture machines (by list
/// place: item, count held, count a run needs, machine, picked in the window), whether a culture is
/// running, and the wait until the machine is charged again; charges through the server.
/// </summary>
public class GeneCultureManager
{
	/// <summary>One gene of the culture list.</summary>
	public class LaboratoryGeneInfo
	{
		public int ItemCode;
		public int Count;
		public int NeedCount;
		public int MachineNumber;
		public bool IsSelected;
	}

	private static readonly GeneCultureManager _instance = new GeneCultureManager();
	public static GeneCultureManager instance
	{
		get { return _instance; }
	}

	private readonly Dictionary<int, LaboratoryGeneInfo> _geneList = new Dictionary<int, LaboratoryGeneInfo>();

	/// <summary>A culture was sent and its result not played yet; the culture windows stay open.</summary>
	public bool isGeneCulturing;

	private GeneCultureManager()
	{
	}

	public Dictionary<int, LaboratoryGeneInfo> geneList { get { return _geneList; } }

	/// <summary>Lists the items the player holds that a culture machine takes, nothing picked.</summary>
	public void LoadGeneList(GeneCultureType type)
	{
		_geneList.Clear();
		foreach (InventoryItemData item in InventoryItemManager.instance.items)
		{
			LaboratoryCulture culture = GetCulture(item.dataId);
			if (item.count <= 0 || culture == null)
			{
				continue;
			}
			LaboratoryGeneInfo info = new LaboratoryGeneInfo();
			info.ItemCode = item.dataId;
			info.Count = item.count;
			info.NeedCount = culture.needNo;
			info.MachineNumber = culture.cultureApparatusNo;
			_geneList.Add(_geneList.Count, info);
		}
	}

	/// <summary>Whether some held item (or, with onlySelected, the picked one) is enough for a run.</summary>
	public bool HasGeneEnough(GeneCultureType type, bool onlySelected)
	{
		if (onlySelected)
		{
			foreach (LaboratoryGeneInfo info in _geneList.Values)
			{
				if (info.IsSelected)
				{
					return info.Count >= info.NeedCount;
				}
			}
			return false;
		}
		foreach (InventoryItemData item in InventoryItemManager.instance.items)
		{
			LaboratoryCulture culture = GetCulture(item.dataId);
			if (culture != null && item.count >= culture.needNo)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>Seconds until the culture machine is charged again; 0 when it is ready.</summary>
	public int GetRemainTimeToCharge(GeneCultureType type)
	{
		return LaboratoryManager.instance.GetRemainSeconds(GoodsContentsType.GeneCulture);
	}

	/// <summary>Charges the culture machine (paid: at once).</summary>
	public void DoCulture(GeneCultureType type, bool useCash)
	{
		NetworkManager.instance.SendGeneCultureCharge(type, useCash);
	}

	private static LaboratoryCulture GetCulture(int geneId)
	{
		foreach (LaboratoryCulture culture in LaboratoryCultureManager.instance.data)
		{
			if (culture.needItemid == geneId)
			{
				return culture;
			}
		}
		return null;
	}
}
