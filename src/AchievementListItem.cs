using UnityEngine;

/// <summary>
/// One achievement of the achievement window's tab: its number and progress, and the button that
/// takes its reward once it is reached and not yet taken.
/// </summary>
public class AchievementListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UIButton uiRewardButton;
	[SerializeField]
	private GameObject uiRewardedMark;

	private Achievement achievement;

	private void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButton;
	}

	public void SetAchievement(Achievement achievement)
	{
		this.achievement = achievement;
		uiTitleLabel.text = achievement.managedAchievementId.ToString("X6");
		uiCountLabel.text = achievement.conditionCount.ToString();
		uiRewardButton.gameObject.SetActive(achievement.isSubjected && !achievement.isRewarded);
		uiRewardedMark.SetActive(achievement.isRewarded);
	}

	private void OnRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReqAchievementReward(achievement.managedAchievementId);
	}
}
