using UnityEngine;

/// <summary>
/// Repeat play's start for the current dungeon (DungeonManager.curDungeon), opened from its detail:
/// how many runs, from one up to what the lord's stamina pays for, the stamina they cost, and whether
/// each run hires a helper on its own; Start begins the repeat.
/// </summary>
public class RepeatPlayStartInfoPopup : WindowGUI
{
	[SerializeField]
	UILabel uiTitleLabel;
	[SerializeField]
	UILabel uiExplainLabel;
	[SerializeField]
	UILabel uiStaminaExplainLabel;
	[SerializeField]
	UILabel uiCountTitleLabel;
	[SerializeField]
	UILabel uiCountLabel;
	[SerializeField]
	UILabel uiStaminaLabel;
	[SerializeField]
	UILabel uiMercenaryLabel;
	[SerializeField]
	UIButton uiMinusButton;
	[SerializeField]
	UIButton uiPlusButton;
	[SerializeField]
	SpriteOnOff uiAutoSelectMercenaryButton;
	[SerializeField]
	UIButton uiStartButton;
	[SerializeField]
	UIButton uiCloseButton;

	int repeatCount = 1;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayGUITitle);
		uiExplainLabel.text = StringTableManager.GetString(UIText.RepeatPlayExplain);
		uiStaminaExplainLabel.text = StringTableManager.GetString(UIText.RepeatPlayStamina);
		uiCountTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayCountTitle);
		uiMercenaryLabel.text = StringTableManager.GetString(UIText.RepeatPlayExplainMercenary);
		uiAutoSelectMercenaryButton.SetLabel(StringTableManager.GetString(UIText.RepeatPlayAutoSelectMercenary));

		UIEventListener.Get(uiMinusButton.gameObject).onClick += OnClickMinusButton;
		UIEventListener.Get(uiPlusButton.gameObject).onClick += OnClickPlusButton;
		UIEventListener.Get(uiAutoSelectMercenaryButton.gameObject).onClick += OnClickAutoSelectMercenaryButton;
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnClickStartButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickCloseButton;
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}

	public override bool OpenWindow()
	{
		repeatCount = 1;
		UpdateCount();
		UpdateAutoSelectMercenary();
		return base.OpenWindow();
	}

	private void UpdateCount()
	{
		uiCountLabel.text = repeatCount.ToString();
		uiStaminaLabel.text = (GameRule.GetDungeonCost(DungeonManager.instance.curDungeon) * repeatCount).ToString();
	}

	private void UpdateAutoSelectMercenary()
	{
		uiAutoSelectMercenaryButton.state = GameConfig.instance.autoSelectMercenary ? ButtonState.On : ButtonState.Off;
	}

	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if (repeatPlayEvent == RepeatPlayEvent.ChangeAutoSelectMercenary)
		{
			UpdateAutoSelectMercenary();
		}
	}

	private void OnClickMinusButton(GameObject go)
	{
		repeatCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, repeatCount, -1);
		UpdateCount();
	}

	private void OnClickPlusButton(GameObject go)
	{
		repeatCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, repeatCount, 1);
		UpdateCount();
	}

	private void OnClickAutoSelectMercenaryButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GameConfig.instance.autoSelectMercenary = !GameConfig.instance.autoSelectMercenary;
	}

	private void OnClickStartButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		RepeatPlayManager.instance.StartRepeat(repeatCount);
	}

	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
