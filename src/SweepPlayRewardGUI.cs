/*
 * Shows what the last sweep gave, filled each time it opens: OpenWindow reads the lord's stored
 * dungeon reward and SweepPlayManager's sweep count, so it must open only after the sweep's answer
 * has been applied, as OnSweepComplete does.
 */
using UnityEngine;

/// <summary>
/// What the sweep gave (LordUserManager.dungeonServerReward once its answer is applied): the runs
/// swept, the gold, the lord's exp and the coocoo boxes.
/// </summary>
public class SweepPlayRewardGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UILabel uiGoldLabel;
	[SerializeField]
	private UILabel uiLordExpLabel;
	[SerializeField]
	private UILabel uiCoocooBoxLabel;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		// The title is fixed, so it is set once here rather than at each opening.
		uiTitleLabel.text = StringTableManager.GetString(UIText.SweepTitle);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		DungeonServerReward serverReward = LordUserManager.instance.dungeonServerReward;
		uiCountLabel.text = SweepPlayManager.instance.sweepCount.ToString();
		uiGoldLabel.text = serverReward.GetRewardCount(RewardType.Gold).ToString();
		uiLordExpLabel.text = serverReward.GetRewardCount(RewardType.LordEXP).ToString();
		// Coocoo boxes are shown as the number of reward entries, not a summed amount.
		uiCoocooBoxLabel.text = serverReward.coocooBoxRewardList.Count.ToString();
		return base.OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
