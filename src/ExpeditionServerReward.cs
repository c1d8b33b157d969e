/// <summary>
/// The reward of an expedition coming back: ProcessReward takes it into the lord, the heroes, the
/// genes and the items, and keeps the artifact it found for the artifact direction.
/// </summary>
public class ExpeditionServerReward
{
	/// <summary>The artifact the last reward found; None when it found none.</summary>
	public ExpeditionArtifactType expeditionArtifactType = ExpeditionArtifactType.None;

	/// <summary>
	/// Takes the reward of the expedition on the slot: the lord's totals, the sent creature's new
	/// state, the event coins (code 0 for none), a gene and the creature it made, and the box of
	/// the artifact the expedition looked for, which plays the artifact direction.
	/// </summary>
	public void ProcessReward(ExpeditionInfo info, byte slotIndex, int eventCoinCode, LordInfo lordInfo, CreatureInfo creatureInfo,
		int eventCoinCount, GeneInfo gene, CreatureInfo geneCreature, ItemInfo artifactItem)
	{
		if (lordInfo != null)
		{
			LordUserManager.instance.UpdateServerData(lordInfo);
		}
		if (creatureInfo != null)
		{
			InventoryCreatureManager.instance.UpdateItem(creatureInfo.crs_idx, creatureInfo);
			EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ExpeditionReward, creatureInfo.crs_idx, true);
		}
		if (eventCoinCode != 0)
		{
			LordUserManager.instance.lordUser.SetEventCoin(eventCoinCode, eventCoinCount);
			EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
		}
		if (gene != null)
		{
			GeneDataManager.instance.UpdateGene(gene);
		}
		if (geneCreature != null)
		{
			InventoryCreatureData creatureData = new InventoryCreatureData(geneCreature, LordType.NONE);
			InventoryCreatureManager.instance.AddItem(creatureData);
			RewardPopupManager.instance.AddRewardHero(creatureData, RecruitType.DNA);
			RewardPopupManager.instance.PlayReward();
		}
		expeditionArtifactType = ExpeditionArtifactType.None;
		if (artifactItem != null)
		{
			InventoryItemManager.instance.UpdateItem(artifactItem);
			expeditionArtifactType = info.artifactType;
			EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact, slotIndex);
		}
	}
}
