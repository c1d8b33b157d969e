using UnityEngine;

/// <summary>
/// The world boss leader board. Its rank tab (WorldBossLeaderBoardTab.RANK, shown on open) asks the running cycle's ranking
/// (SendGetWorldBossRank) and, when it comes, lists its lords (rank, name and score) and the lord's own rank; its trophy tab
/// asks the lord's trophies (SendGetWorldBossTrophy) and lists them. The close button closes it.
/// </summary>
public class WorldBossLeaderBoardGUI : WorldBossPopupWindow
{
	[SerializeField]
	private UIButton uiRankTabButton;

	[SerializeField]
	private UIButton uiTrophyTabButton;

	[SerializeField]
	private UIScrollView2 uiRankScroll;

	/// <summary>
	/// The row each ranked lord is shown in.
	/// </summary>
	[SerializeField]
	private UILabel uiRankRow;

	[SerializeField]
	private UILabel uiMyRankLabel;

	[SerializeField]
	private UIScrollView2 uiTrophyScroll;

	protected override void Awake()
	{
		base.Awake();
		uiRankRow.gameObject.SetActive(false);
		UIEventListener.Get(uiRankTabButton.gameObject).onClick += OnTabButtonPressed;
		UIEventListener.Get(uiTrophyTabButton.gameObject).onClick += OnTabButtonPressed;
	}

	private void OnTabButtonPressed(GameObject go)
	{
		ShowTab(go == uiRankTabButton.gameObject ? WorldBossLeaderBoardTab.RANK : WorldBossLeaderBoardTab.TROPHY);
	}

	public override bool OpenWindow()
	{
		ShowTab(WorldBossLeaderBoardTab.RANK);
		return base.OpenWindow();
	}

	private void ShowTab(WorldBossLeaderBoardTab tab)
	{
		uiRankScroll.gameObject.SetActive(tab == WorldBossLeaderBoardTab.RANK);
		uiTrophyScroll.gameObject.SetActive(tab == WorldBossLeaderBoardTab.TROPHY);
		int cycleNo = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo;
		if (tab == WorldBossLeaderBoardTab.RANK)
			NetworkManager.instance.SendGetWorldBossRank(cycleNo);
		else
			NetworkManager.instance.SendGetWorldBossTrophy(cycleNo);
	}

	protected override void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.WorldBossGetWorldBossRankInfo)
		{
			WorldBossPacketStructure.RankInfo[] ranks = WorldBossRaidManager.instance.rankList;
			uiRankScroll.Init(ranks.Length, UpdateRankRow, uiRankRow.gameObject, -1);
			uiRankScroll.UpdateItemCallback();
			WorldBossPacketStructure.RankInfo mine = WorldBossRaidManager.instance.myRankInfo;
			uiMyRankLabel.text = mine == null ? string.Empty : mine.rank + " " + mine.score;
		}
		else if (worldBossEvent == WorldBossEvent.WorldBossGetWorldBossTrophyInfo)
		{
			WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			uiTrophyScroll.Init(WorldBossRaidManager.instance.trophies.Count, UpdateTrophyRow, widgets.worldbossTrophyListItem.gameObject, -1);
			uiTrophyScroll.UpdateItemCallback();
		}
	}

	private void UpdateRankRow(UIListItem item, int index)
	{
		WorldBossPacketStructure.RankInfo rank = WorldBossRaidManager.instance.rankList[index];
		item.Target.SetActive(true);
		item.Target.GetComponent<UILabel>().text = rank.rank + " " + rank.nick_name + " " + rank.score;
	}

	private void UpdateTrophyRow(UIListItem item, int index)
	{
		item.Target.GetComponent<WorldBossLeaderBoardTrophyItem>().SetData(TrophyTableManager.GetData(WorldBossRaidManager.instance.trophies[index]));
	}
}
