using UnityEngine;

/// <summary>
/// The repeat play's totals (RepeatPlayManager): the runs cleared, the stamina they cost, the gold,
/// the lord's exp and the coocoo boxes earned. While the repeat runs it asks whether to go on: Stop
/// ends it; it is shown again when the repeat stops.
/// </summary>
public class RepeatPlayRewardGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiMessageLabel;
	[SerializeField]
	private UILabel uiClearCountLabel;
	[SerializeField]
	private UILabel uiStaminaLabel;
	[SerializeField]
	private UILabel uiGoldLabel;
	[SerializeField]
	private UILabel uiLordExpLabel;
	[SerializeField]
	private UILabel uiCoocooBoxLabel;
	[SerializeField]
	private UIButton uiStopButton;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayRewardTitle);
		UIEventListener.Get(uiStopButton.gameObject).onClick += OnStopButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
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

	private void OnStopButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.UserRequest);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
