using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup over the achievement window: how many of the tab's achievements are reached with their
/// reward waiting, and the button that takes all those rewards at once. It closes when the
/// rewards are taken.
/// </summary>
public class AchievementAllRewardGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UIButton uiRewardButton;
	[SerializeField]
	private UIButton uiCloseButton;

	private readonly List<string> achievementIDList = new List<string>();

	protected override void Awake()
	{
		UIEventListener.Get(uiRewardButton.gameObject).onClick += OnRewardButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnAchievementRewardEvent += OnAchievementRewardEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnAchievementRewardEvent -= OnAchievementRewardEvent;
	}

	public void SetAchievements(List<Achievement> achievements)
	{
		achievementIDList.Clear();
		foreach (Achievement achievement in achievements)
		{
			if (achievement.isSubjected && !achievement.isRewarded)
				achievementIDList.Add(achievement.managedAchievementId.ToString("X6"));
		}
		uiCountLabel.text = achievementIDList.Count.ToString();
		uiRewardButton.gameObject.SetActive(achievementIDList.Count > 0);
		OpenWindow();
	}

	private void OnRewardButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReqAchievementReward(new List<string>(achievementIDList));
	}

	private void OnAchievementRewardEvent(int managedAchievementId)
	{
		if (managedAchievementId == -1)
			CloseWindow();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
