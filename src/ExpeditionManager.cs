using System.Collections.Generic;

/// <summary>
/// Holds the player's expeditions (one per slot), the creature set as the player's mercenary with
/// its saved gear, the expedition ship's level and the reward of the expedition being finished.
/// </summary>
public class ExpeditionManager
{
	/// <summary>The ship's first level; the replies of this version carry no other.</summary>
	private const int FirstExpeditionLevel = 1;

	private static readonly ExpeditionManager _instance = new ExpeditionManager();
	public static ExpeditionManager instance
	{
		get { return _instance; }
	}

	private readonly List<ExpeditionInfo> _expeditionContainer = new List<ExpeditionInfo>();
	private readonly ExpeditionServerReward _expeditionServerReward = new ExpeditionServerReward();
	private List<HiredSoldierEquip> _savedEquipmentDatas = new List<HiredSoldierEquip>();

	/// <summary>The creature the player lends as mercenary (shown on chat cards and expeditions).</summary>
	public long mercenaryID;

	private ExpeditionManager()
	{
	}

	public List<ExpeditionInfo> expeditionContainer { get { return _expeditionContainer; } }

	/// <summary>The gear saved on the mercenary.</summary>
	public List<HiredSoldierEquip> savedEquipmentDatas
	{
		get { return _savedEquipmentDatas; }
		set { _savedEquipmentDatas = value; }
	}

	/// <summary>The reward of the expedition being finished, which the reward screens play.</summary>
	public ExpeditionServerReward expeditionServerReward { get { return _expeditionServerReward; } }

	public int expeditionLevel { get { return FirstExpeditionLevel; } }

	/// <summary>The level table row of the ship's level (slots, reward and cost rates).</summary>
	public ExpeditionLevelTable expeditionLevelTable
	{
		get { return ExpeditionLevelTableManager.GetDataWithValue(ExpeditionLevelTable.iExpeditionLevel, expeditionLevel); }
	}

	/// <summary>Takes the server's expedition of a slot, in place of the one there; returns it.</summary>
	public ExpeditionInfo UpdateExpedition(ExpeditionGroupInfo groupInfo)
	{
		ExpeditionInfo info = new ExpeditionInfo(groupInfo);
		_expeditionContainer.RemoveAll(delegate(ExpeditionInfo e) { return e.slotIndex == info.slotIndex; });
		_expeditionContainer.Add(info);
		return info;
	}

	public ExpeditionInfo GetExpeditionAtIndex(byte slotIndex)
	{
		return _expeditionContainer.Find(delegate(ExpeditionInfo e) { return e.slotIndex == slotIndex; });
	}

	public void RemoveExpedition(long expeditionID)
	{
		_expeditionContainer.RemoveAll(delegate(ExpeditionInfo e) { return e.expeditionID == expeditionID; });
	}

	/// <summary>The slot's reward was taken: the slot is free again.</summary>
	public void FinishExpedition(byte slotIndex)
	{
		_expeditionContainer.RemoveAll(delegate(ExpeditionInfo e) { return e.slotIndex == slotIndex; });
	}

	/// <summary>Whether this creature of the player is out on an expedition.</summary>
	public bool HaveMemberInExpedition(long creatureInstanceId)
	{
		return _expeditionContainer.Exists(delegate(ExpeditionInfo e) { return e.myCreatureID == creatureInstanceId; });
	}

	/// <summary>The mercenary or its gear changed: the expedition screens redraw it.</summary>
	public void UpdateMercenary()
	{
		EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.GetMercenary, mercenaryID);
	}

	/// <summary>
	/// The rate the region's normal reward is multiplied by: 1, plus the ship level's normal
	/// reward rate, plus the region's clear progress (the workmanship bonus).
	/// </summary>
	public decimal GetExpectNormalRewardRate(int regionId)
	{
		decimal rate = 1m;
		ExpeditionLevelTable levelTable = expeditionLevelTable;
		if (levelTable != null)
		{
			rate += (decimal)levelTable.normalReward;
		}
		RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionId);
		if (regionClear != null)
		{
			rate += (decimal)regionClear.progressRate;
		}
		return rate;
	}
}
