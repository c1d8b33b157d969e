using UnityEngine;

/// <summary>
/// Sweep of the current dungeon (DungeonManager.curDungeon), opened from its detail: the runs to
/// sweep, from one up to what the lord's stamina pays for, and the stamina they cost; Sweep sends
/// them (the answer shows the sweep's rewards).
/// </summary>
public class SweepPlayStartGUI : WindowGUI
{
	[SerializeField]
	UILabel uiTitleLabel;
	[SerializeField]
	UILabel uiExplainLabel;
	[SerializeField]
	UILabel uiDungeonNameLabel;
	[SerializeField]
	UILabel uiCountTitleLabel;
	[SerializeField]
	UILabel uiCountLabel;
	[SerializeField]
	UILabel uiStaminaLabel;
	[SerializeField]
	UIButton uiMinusButton;
	[SerializeField]
	UIButton uiPlusButton;
	[SerializeField]
	UIButton uiSweepButton;
	[SerializeField]
	UIButton uiCloseButton;

	int sweepCount = 1;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.SweepTitle);
		uiExplainLabel.text = StringTableManager.GetString(UIText.SweepExplain);
		uiCountTitleLabel.text = StringTableManager.GetString(UIText.SweepCountTitle);

		UIEventListener.Get(uiMinusButton.gameObject).onClick += OnClickMinusButton;
		UIEventListener.Get(uiPlusButton.gameObject).onClick += OnClickPlusButton;
		UIEventListener.Get(uiSweepButton.gameObject).onClick += OnClickSweepButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickCloseButton;
	}

	public override bool OpenWindow()
	{
		uiDungeonNameLabel.text = DungeonManager.instance.curDungeon.dgName;
		sweepCount = 1;
		UpdateCount();
		return base.OpenWindow();
	}

	private void UpdateCount()
	{
		uiCountLabel.text = sweepCount.ToString();
		uiStaminaLabel.text = (GameRule.GetDungeonCost(DungeonManager.instance.curDungeon) * sweepCount).ToString();
	}

	private void OnClickMinusButton(GameObject go)
	{
		sweepCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, sweepCount, -1);
		UpdateCount();
	}

	private void OnClickPlusButton(GameObject go)
	{
		sweepCount = SweepPlayManager.instance.StepRunCount(DungeonManager.instance.curDungeon, sweepCount, 1);
		UpdateCount();
	}

	private void OnClickSweepButton(GameObject go)
	{
		if (!SweepPlayManager.instance.StartSweep(DungeonManager.instance.curDungeon, sweepCount))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(ClientMessage.SweepPlayCannotSweep);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
