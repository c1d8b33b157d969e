using UnityEngine;

/// <summary>
/// The repeat play's totals (RepeatPlayManager): the runs cleared, the stamina they cost, the gold,
/// the lord's exp and the coocoo boxes earned. While the repeat runs it asks whether to go on: Stop
/// ends it; it is shown again when the repeat stops.
/// </summary>
public class RepeatPlayRewardGUI : WindowGUI
{
	[SerializeField]
	UILabel uiTitleLabel;
	[SerializeField]
	UILabel uiMessageLabel;
	[SerializeField]
	UILabel uiClearCountLabel;
	[SerializeField]
	UILabel uiStaminaLabel;
	[SerializeField]
	UILabel uiGoldLabel;
	[SerializeField]
	UILabel uiLordExpLabel;
	[SerializeField]
	UILabel uiCoocooBoxLabel;
	[SerializeField]
	UIButton uiStopButton;
	[SerializeField]
	UIButton uiCloseButton;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayRewardTitle);
		UIEventListener.Get(uiStopButton.gameObject).onClick += OnClickStopButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickCloseButton;
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}

	public override bool OpenWindow()
	{
		UpdateTotals();
		return base.OpenWindow();
	}

	private void UpdateTotals()
	{
		RepeatPlayManager manager = RepeatPlayManager.instance;
		uiMessageLabel.text = manager.isRepeating ? StringTableManager.GetString(UIText.RepeatPlayKeepTry) : string.Empty;
		uiClearCountLabel.text = manager.clearCount.ToString();
		uiStaminaLabel.text = manager.accmulateCostStamina.ToString();
		uiGoldLabel.text = manager.GetRewardCount(RewardType.Gold).ToString();
		uiLordExpLabel.text = manager.GetRewardCount(RewardType.LordEXP).ToString();
		uiCoocooBoxLabel.text = manager.coocooBoxCount.ToString();
		uiStopButton.gameObject.SetActive(manager.isRepeating);
	}

	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if (repeatPlayEvent == RepeatPlayEvent.StopRepeat || repeatPlayEvent == RepeatPlayEvent.ChangeRepeatCount)
		{
			UpdateTotals();
		}
	}

	private void OnClickStopButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.UserRequest);
	}

	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
