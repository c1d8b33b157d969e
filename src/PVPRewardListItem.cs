using UnityEngine;

/// <summary>
/// One PvP reward of the reward table: its title, description and gold.
/// </summary>
public class PVPRewardListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiTitle;
	[SerializeField]
	private UILabel uiDescription;
	[SerializeField]
	private UILabel uiGold;

	/// <summary>
	/// Shows the reward; a row with none hides.
	/// </summary>
	public void SetItemData(PvpReward reward)
	{
		gameObject.SetActive(reward != null);
		if (reward == null)
			return;

		uiTitle.text = reward.title;
		uiDescription.text = reward.description;
		uiGold.text = reward.gold.ToString();
	}
}
