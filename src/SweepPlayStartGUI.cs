using UnityEngine;

/// <summary>
/// Sweep of the current dungeon (DungeonManager.curDungeon), opened from its detail: the runs to
/// sweep, from one up to what the lord's stamina pays for, and the stamina they cost; Sweep sends
/// them (the answer shows the sweep's rewards).
/// </summary>
public class SweepPlayStartGUI : DungeonRunCountGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiExplainLabel;
	[SerializeField]
	private UILabel uiDungeonNameLabel;
	[SerializeField]
	private UILabel uiCountTitleLabel;
	[SerializeField]
	private UIButton uiSweepButton;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		base.Awake();
		uiTitleLabel.text = StringTableManager.GetString(UIText.SweepTitle);
		uiExplainLabel.text = StringTableManager.GetString(UIText.SweepExplain);
		uiCountTitleLabel.text = StringTableManager.GetString(UIText.SweepCountTitle);

		UIEventListener.Get(uiSweepButton.gameObject).onClick += OnSweepButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	public override bool OpenWindow()
	{
		uiDungeonNameLabel.text = DungeonManager.instance.curDungeon.dgName;
		return base.OpenWindow();
	}

	private void OnSweepButtonPressed(GameObject go)
	{
		if (!SweepPlayManager.instance.StartSweep(DungeonManager.instance.curDungeon, runCount))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(ClientMessage.SweepPlayCannotSweep);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
