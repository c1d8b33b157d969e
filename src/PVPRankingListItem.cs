using UnityEngine;

/// <summary>
/// One lord of a PVP ranking: rank, nickname, level, honour points and grade.
/// </summary>
public class PVPRankingListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiRank;
	[SerializeField]
	private UILabel uiNickName;
	[SerializeField]
	private UILabel uiLordLevel;
	[SerializeField]
	private UILabel uiHonourPoint;
	[SerializeField]
	private UILabel uiGrade;

	/// <summary>
	/// Shows the lord at the index of the ranking; a row past the list hides.
	/// </summary>
	public void SetItemData(PVPRankType rankType, int index)
	{
		PVPUserRankInfo userRankInfo = PVPUserRankManager.instance.GetUserRankInfoAt(rankType, index);
		gameObject.SetActive(userRankInfo != null);
		if (userRankInfo == null)
			return;

		uiRank.text = userRankInfo.rank.ToString();
		uiNickName.text = userRankInfo.nickName;
		uiLordLevel.text = string.Format("Lv.{0}", userRankInfo.lordLevel);
		uiHonourPoint.text = string.Format(StringTableManager.GetString(UIText.ScoreInteger), userRankInfo.honourPoint);
		PvPGradeGuide grade = PvPGradeGuideManager.GetData(userRankInfo.grade);
		uiGrade.text = grade == null ? string.Empty : grade.gradeTitle;
	}
}
