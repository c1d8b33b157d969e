using UnityEngine;

/// <summary>
/// A row of the infinity dungeon's ranking: the lord's rank and name.
/// </summary>
public class DungeonInfinityRankingElement : MonoBehaviour
{
	[SerializeField]
	private UILabel uiRankLabel;

	[SerializeField]
	private UILabel uiNickNameLabel;

	public void SetData(DungeonInfinityRankInfo rankInfo)
	{
		uiRankLabel.text = rankInfo == null ? string.Empty : rankInfo.rank.ToString();
		uiNickNameLabel.text = rankInfo == null ? string.Empty : rankInfo.nickName;
	}
}
