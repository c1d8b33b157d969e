using System.Collections.Generic;

/// <summary>
/// What the server gave for the last dungeon result: the lord's gains, each hero's new state, the
/// new pieces, the first-clear reward, the rewards of the score grade and the coocoo boxes.
/// Cleared before each start and filled by the result handlers.
/// </summary>
public class DungeonServerReward
{
	/// <summary>One hero's state after the dungeon, with the hero experience bonus it got.</summary>
	public class CreatureStatus
	{
		public long instanceID;
		public byte grade;
		public int exp;
		public int level;
		public int bonusExpPercent;
	}

	public ScoreGradeType scoreType = ScoreGradeType.None;
	public bool hasDailyReward = false;
	public bool isNeedShowCheckMailMessageBox = false;
	public int rewardEventCoin = 0;

	public int lordLevelUp = 0;
	public int lordBattlePoint = 0;
	public int lordSupportPoint = 0;

	public FirstClearReward firstClearReward = new FirstClearReward();
	public List<FirstRewardSimple> firstClearRewardList;
	public ScoreGradeReward coocooBoxReward;
	public List<ScoreGradeReward> coocooBoxRewardList = new List<ScoreGradeReward>();

	/// <summary>Lord resources and new pieces, in the order they came.</summary>
	public List<ScoreGradeReward> rewardList = new List<ScoreGradeReward>();
	/// <summary>The preview rewards the reached score grade earns.</summary>
	public List<ScoreGradeReward> scoreGradeRewardList = new List<ScoreGradeReward>();
	public List<CreatureStatus> creatureStatusList = new List<CreatureStatus>();
	/// <summary>Instance tag ids of the attack team members an arena gacha reward gave.</summary>
	public int[] arcadeOffenseRewardIDs;

	public void ClearReward()
	{
		scoreType = ScoreGradeType.None;
		hasDailyReward = false;
		isNeedShowCheckMailMessageBox = false;
		rewardEventCoin = 0;
		lordLevelUp = 0;
		lordBattlePoint = 0;
		lordSupportPoint = 0;
		firstClearReward = new FirstClearReward();
		firstClearRewardList = null;
		coocooBoxReward = null;
		coocooBoxRewardList.Clear();
		rewardList.Clear();
		scoreGradeRewardList.Clear();
		creatureStatusList.Clear();
		arcadeOffenseRewardIDs = null;
	}

	/// <summary>A result that could not be read gives nothing.</summary>
	public void ReadyInfoOnRewardFail()
	{
		ClearReward();
	}

	/// <summary>The amount of the kind among the rewards.</summary>
	public int GetRewardCount(RewardType rewardType)
	{
		int count = 0;
		foreach (ScoreGradeReward reward in rewardList)
		{
			if (reward.rewardType == rewardType)
				count += reward.rewardCount;
		}
		return count;
	}

	/// <summary>
	/// Adds a reward of a lord resource (or any kind counted by amount) and returns it.
	/// </summary>
	public ScoreGradeReward AddRewardInfo(RewardType rewardType, int count)
	{
		ScoreGradeReward reward = new ScoreGradeReward();
		reward.rewardType = rewardType;
		reward.rewardCount = count;
		rewardList.Add(reward);
		return reward;
	}

	/// <summary>
	/// Each value is the gain (new total minus the old); a zero gain adds no reward.
	/// </summary>
	public void DungeonLordReward(int levelUp, int battlePoint, int supportPoint, int exp, int gold, int manaStone, int returnStamina)
	{
		lordLevelUp = levelUp;
		lordBattlePoint = battlePoint;
		lordSupportPoint = supportPoint;
		if (exp > 0) AddRewardInfo(RewardType.LordEXP, exp);
		if (gold > 0) AddRewardInfo(RewardType.Gold, gold);
		if (manaStone > 0) AddRewardInfo(RewardType.ManaStone, manaStone);
		if (returnStamina > 0) AddRewardInfo(RewardType.Stamina, returnStamina);
	}

	public void RewardCreatureStatus(long instanceID, byte grade, int exp, int level, int bonusExpPercent)
	{
		CreatureStatus status = new CreatureStatus();
		status.instanceID = instanceID;
		status.grade = grade;
		status.exp = exp;
		status.level = level;
		status.bonusExpPercent = bonusExpPercent;
		creatureStatusList.Add(status);
	}

	/// <summary>
	/// Keeps the first clear's reward: the amounts, and the first piece of each kind (a gacha
	/// counts its codes).
	/// </summary>
	public void RewardFirstClear(bool isFirstClear, int gold, int cash, int manaStone, int lordExp, int pvpStamina, RecruitType recruitType,
		List<CreatureInfo> creatures, List<EquipmentInfo> equipments, List<RuneInfo> runes, List<MonsterInfo> monsters, List<ItemInfo> items,
		List<string> gachas, List<string> gachaSets, List<CostumeInfo> costumes, List<string> equipSelectors, List<GeneInfo> genes)
	{
		FirstClearReward reward = firstClearReward;
		reward.isFirstClear = isFirstClear;
		reward.firstRewardGold = gold;
		reward.firstRewardCash = cash;
		reward.firstRewardManaStone = manaStone;
		reward.firstRewardLordEXP = lordExp;
		reward.firstRewardPVPStamina = pvpStamina;
		reward.recuritType = recruitType;
		if (creatures != null && creatures.Count > 0) reward.firstRewardCreatureID = creatures[0].crs_idx;
		if (equipments != null && equipments.Count > 0) reward.firstRewardEquipmentID = equipments[0].equip_idx;
		if (runes != null && runes.Count > 0) reward.firstRewardRuneID = runes[0].rune_idx;
		if (monsters != null && monsters.Count > 0) reward.firstRewardMonsterID = monsters[0].mon_idx;
		if (items != null && items.Count > 0)
		{
			reward.firstRewardItemID = items[0].item_idx;
			reward.firstRewardItemCount = items[0].item_count;
		}
		if (gachas != null && gachas.Count > 0)
		{
			reward.firstRewardGachaID = DataFunc.ConvertHexU32(gachas[0]);
			reward.firstRewardGachaCount = gachas.Count;
		}
		if (gachaSets != null && gachaSets.Count > 0)
		{
			reward.firstRewardSetGachaID = DataFunc.ConvertHexU32(gachaSets[0]);
			reward.firstRewardSetGachaCount = gachaSets.Count;
		}
		if (costumes != null && costumes.Count > 0)
		{
			reward.costumeData = CostumeDataManager.GetData(DataFunc.ConvertHexU32(costumes[0].costume_code));
		}
		if (equipSelectors != null && equipSelectors.Count > 0)
		{
			reward.equipSelectData = EquipSelectDataManager.GetData(DataFunc.ConvertHexU32(equipSelectors[0]));
		}
		if (genes != null && genes.Count > 0)
		{
			reward.rewardGene.geneData = GeneDataManager.instance.GetGeneData(DataFunc.ConvertHexU32(genes[0].gene_code));
			reward.rewardGene.rewardCount = genes[0].gene_count;
		}
	}

	public void RewardNewCreature(InventoryMonsterData monsterData)
	{
		AddRewardPiece(RewardType.Monster, monsterData, 1);
	}

	public void RewardNewEquipment(InventoryEquipmentData equipmentData)
	{
		AddRewardPiece(RewardType.Equipment, equipmentData, 1);
	}

	public void RewardNewRune(InventoryRuneData runeData)
	{
		AddRewardPiece(RewardType.Rune, runeData, 1);
	}

	/// <summary>count is the number gained (new held count minus the old one).</summary>
	public void RewardNewItem(InventoryItemData itemData, int count)
	{
		AddRewardPiece(RewardType.Item, itemData, count);
	}

	public void RewardGeneCreature(InventoryCreatureData creatureData)
	{
		AddRewardPiece(RewardType.Creature, creatureData, 1);
	}

	/// <summary>
	/// The gene's count from the server is the new held total: the table's held count is set to it
	/// and the gain is the reward.
	/// </summary>
	public void RewardGene(GeneInfo geneInfo)
	{
		int geneID = DataFunc.ConvertHexU32(geneInfo.gene_code);
		GeneData geneData = GeneDataManager.instance.GetGeneData(geneID);
		int prevCount = (geneData != null) ? geneData.haveCount : 0;
		GeneDataManager.instance.UpdateGene(geneInfo);

		ScoreGradeReward reward = AddRewardInfo(RewardType.Gene, geneInfo.gene_count - prevCount);
		reward.rewardTableID = geneID;
	}

	private void AddRewardPiece(RewardType rewardType, InventoryDataBase inventoryData, int count)
	{
		ScoreGradeReward reward = AddRewardInfo(rewardType, count);
		reward.instanceID = inventoryData.instanceId;
		reward.inventoryData = inventoryData;
	}

	/// <summary>
	/// Lines up the rewards of the score grade reached: the first entries of the dungeon's reward
	/// preview, as many as the grade earns (B one, each better grade one more).
	/// </summary>
	public void AlignDungeonScoreGradeReward()
	{
		scoreGradeRewardList.Clear();

		List<ScoreGradeReward> previewList = LordUserManager.instance.dungeonClientReward.rewardPreviewList;
		int count = (scoreType == ScoreGradeType.None) ? 0 : ScoreManager.instance.GetRewardCount(scoreType);
		for (int i = 0; i < previewList.Count && i < count; i++)
		{
			ScoreGradeReward reward = (ScoreGradeReward)previewList[i].Clone();
			SetRewardAddtionalData(reward);
			scoreGradeRewardList.Add(reward);
		}
	}

	/// <summary>
	/// A reward of a kind kept in an inventory is joined to the player's piece of its table id (the
	/// same reply has put it there); lord resources need nothing beyond type and count.
	/// </summary>
	public void SetRewardAddtionalData(ScoreGradeReward reward)
	{
		InventoryDataBase inventoryData = null;
		switch (reward.rewardType)
		{
			case RewardType.Creature:
				inventoryData = InventoryCreatureManager.instance.GetItemAsSameCreature(reward.rewardTableID);
				break;
			case RewardType.Monster:
				inventoryData = InventoryMonsterManager.instance.GetItemAsSameDataID(reward.rewardTableID);
				break;
			case RewardType.Equipment:
				inventoryData = InventoryEquipmentManager.instance.GetItemDataId(reward.rewardTableID);
				break;
			case RewardType.Costume:
				inventoryData = InventoryCostumeManager.instance.GetItem(reward.rewardTableID);
				break;
			case RewardType.Item:
				inventoryData = InventoryItemManager.instance.GetItem(reward.rewardTableID);
				break;
		}
		if (inventoryData != null)
		{
			reward.inventoryData = inventoryData;
			reward.instanceID = inventoryData.instanceId;
		}
	}

	public void SetArcadeOffenseRewardData(int[] instanceTagIDs)
	{
		arcadeOffenseRewardIDs = instanceTagIDs;
	}
}
