using UnityEngine;

/// <summary>
/// A row of the leader board's trophy tab: the trophy's name and what it is won for.
/// </summary>
public class WorldBossLeaderBoardTrophyItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNameLabel;

	[SerializeField]
	private UILabel uiDescLabel;

	public void SetData(TrophyTable trophy)
	{
		uiNameLabel.text = trophy == null ? string.Empty : trophy.trophyName;
		uiDescLabel.text = trophy == null ? string.Empty : trophy.trophyDesc;
	}
}
