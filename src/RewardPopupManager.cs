using System.Collections.Generic;

/// <summary>
/// Queues the rewards that get a popup of their own (recruited heroes, cultured genes) and shows
/// them one after another once PlayReward is called: a hero in the recruit popup, genes in a
/// message box; the next one opens when the shown one is closed.
/// </summary>
public class RewardPopupManager
{
	private class Reward
	{
		public InventoryCreatureData creature;
		public RecruitType recruitType;
		public GeneData gene;
		public int geneCount;
		public bool withHero;
	}

	private static RewardPopupManager _instance;

	public static RewardPopupManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new RewardPopupManager();
			}
			return _instance;
		}
	}

	private readonly Queue<Reward> rewards = new Queue<Reward>();
	private bool isPlaying;

	public void AddRewardHero(InventoryCreatureData creature, RecruitType type)
	{
		if (creature == null)
		{
			return;
		}
		Reward reward = new Reward();
		reward.creature = creature;
		reward.recruitType = type;
		rewards.Enqueue(reward);
	}

	/// <summary>
	/// withHero: a hero came with the genes (queued beside them), which the title says.
	/// </summary>
	public void AddRewardGene(GeneData gene, int count, bool withHero)
	{
		if (gene == null || count == 0)
		{
			return;
		}
		Reward reward = new Reward();
		reward.gene = gene;
		reward.geneCount = count;
		reward.withHero = withHero;
		rewards.Enqueue(reward);
	}

	public bool HasReward()
	{
		return rewards.Count > 0;
	}

	/// <summary>
	/// Shows the queued rewards; while they are being shown, rewards added later join the line.
	/// </summary>
	public void PlayReward()
	{
		if (isPlaying == false)
		{
			PlayNext();
		}
	}

	private void PlayNext()
	{
		isPlaying = rewards.Count > 0 && GUIManager.instance != null;
		if (isPlaying == false)
		{
			return;
		}

		Reward reward = rewards.Dequeue();
		if (reward.creature != null)
		{
			RewardRecruitPopupGUI popup = GUIManager.instance.GetWindow<RewardRecruitPopupGUI>(WindowType.RewardRecruitPopup);
			if (popup == null)
			{
				PlayNext();
				return;
			}
			popup.OnCloseRewardEvent -= OnCloseHero;
			popup.OnCloseRewardEvent += OnCloseHero;
			popup.PlayReward(reward.creature, reward.recruitType);
			return;
		}

		CreatureData creature = CreatureDataManager.GetData(reward.gene.geneID);
		MessageBoxData data = new MessageBoxData();
		data.titleMessage = StringTableManager.GetString(reward.withHero ? UIText.LaboratoryAcquiredCreatureAndGenes : UIText.GetRewardGene);
		data.messageText = string.Format("{0} {1} x{2}", creature == null ? string.Empty : creature.name, StringTableManager.GetString(UIText.GeneName), reward.geneCount);
		data.messageBoxButtonType = MessageBoxShowType.OK;
		data.OnResultHandler = OnCloseGene;
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	private void OnCloseHero()
	{
		RewardRecruitPopupGUI popup = GUIManager.instance.GetWindow<RewardRecruitPopupGUI>(WindowType.RewardRecruitPopup);
		popup.OnCloseRewardEvent -= OnCloseHero;
		PlayNext();
	}

	private void OnCloseGene(MessageBoxResult result)
	{
		PlayNext();
	}
}
