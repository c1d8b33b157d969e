using UnityEngine;

/// <summary>
/// A row of the infinity dungeon's ranking: the lord's rank and name. A tap on the row visits the lord, and the visit
/// comes back to the ranking.
/// </summary>
public class DungeonInfinityRankingElement : MonoBehaviour
{
	[SerializeField]
	private UILabel uiRankLabel;

	[SerializeField]
	private UILabel uiNickNameLabel;

	private DungeonInfinityRankInfo rankInfo;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnVisitButtonPressed;
	}

	public void SetData(DungeonInfinityRankInfo rankInfo)
	{
		this.rankInfo = rankInfo;
		uiRankLabel.text = rankInfo == null ? string.Empty : rankInfo.rank.ToString();
		uiNickNameLabel.text = rankInfo == null ? string.Empty : rankInfo.nickName;
	}

	private void OnVisitButtonPressed(GameObject go)
	{
		if (rankInfo != null)
		{
			VisitManager.instance.VisitUnknownUser(WindowType.DungeonInfinityRankingPopup, VisitMode.InfinityRanking, rankInfo.userId);
		}
	}
}
