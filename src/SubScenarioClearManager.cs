using System.Collections.Generic;

/// <summary>
/// Holds which sub scenarios (sub stories) the player has read, which of those had their reward
/// taken, and answers whether a sub scenario can be entered: every creature, costume, awakening
/// and dungeon it asks for is met.
/// </summary>
public class SubScenarioClearManager
{
	/// <summary>The creature grade an awakening condition asks for.</summary>
	private const int AwakenedGrade = 6;

	private static readonly SubScenarioClearManager _instance = new SubScenarioClearManager();
	public static SubScenarioClearManager instance
	{
		get { return _instance; }
	}

	/// <summary>The read sub scenarios by id, with whether their reward was taken.</summary>
	private readonly Dictionary<int, bool> _readStories = new Dictionary<int, bool>();

	private SubScenarioClearManager()
	{
	}

	/// <summary>One read sub story of the login list.</summary>
	public void VerifyStoryListData(ReadSubStoryInfo info)
	{
		_readStories[info.ss_code] = info.is_reward;
	}

	/// <summary>
	/// Drops the read sub stories (the lord's, at logout).
	/// </summary>
	public void Clear()
	{
		_readStories.Clear();
	}

	public void SetRead(int subScenarioId)
	{
		if (_readStories.ContainsKey(subScenarioId) == false)
		{
			_readStories[subScenarioId] = false;
		}
	}

	public void SetReward(int subScenarioId)
	{
		_readStories[subScenarioId] = true;
	}

	public bool IsSubScenarioClear(int subScenarioId)
	{
		return _readStories.ContainsKey(subScenarioId);
	}

	public bool IsSubScenarioGetReward(int subScenarioId)
	{
		bool isReward;
		return _readStories.TryGetValue(subScenarioId, out isReward) && isReward;
	}

	/// <summary>Whether the reward of any sub scenario was taken.</summary>
	public bool GetRewardAnySubScenario()
	{
		return _readStories.ContainsValue(true);
	}

	/// <summary>Read, with a reward not taken yet.</summary>
	public bool IsGetSubScenarioReward(SubSceneData subData)
	{
		RewardType rewardType;
		int value;
		SubSceneDataManager.GetReward(subData, out rewardType, out value);
		return rewardType != RewardType.None && IsSubScenarioClear(subData.subsceneId) && !IsSubScenarioGetReward(subData.subsceneId);
	}

	/// <summary>Can be entered and was never read.</summary>
	public bool IsNewSubScenario(SubSceneData subData)
	{
		return IsEnterSubScnenario(subData) && !IsSubScenarioClear(subData.subsceneId);
	}

	/// <summary>Every condition slot in use is met.</summary>
	public bool IsEnterSubScnenario(SubSceneData subData)
	{
		for (int i = 0; i < 4; i++)
		{
			int dataId = SubSceneDataManager.GetDataIdAtIndex(subData, i);
			if (dataId != -1 && IsConditionMet(SubSceneDataManager.isCostume(subData, i), dataId) == false)
			{
				return false;
			}
		}
		return true;
	}

	private static bool IsConditionMet(SubSceneItemType conditionType, int dataId)
	{
		switch (conditionType)
		{
			case SubSceneItemType.Costume:
				return InventoryCostumeManager.instance.GetItem(DataFunc.ConvertDecToHex(dataId)) != null;
			case SubSceneItemType.Awakening:
				InventoryCreatureData awakened = InventoryCreatureManager.instance.GetItemAsSameCreature(dataId);
				return awakened != null && awakened.grade >= AwakenedGrade;
			case SubSceneItemType.Dungeon:
				return DungeonManager.instance.isClearDungeon(dataId, false);
			default:
				return InventoryCreatureManager.instance.GetItemAsSameCreature(dataId) != null;
		}
	}
}
