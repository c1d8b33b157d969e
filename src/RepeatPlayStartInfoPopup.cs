/*
 * Builds on DungeonRunCountGUI, from which it inherits runCount. Awake fills the labels from the
 * string table, hooks the three buttons, and subscribes to EventGenerator's OnRepeatPlay;
 * OnDestroy removes only that subscription. Pressing the mercenary toggle only flips
 * GameConfig.autoSelectMercenary. The toggle's picture is redrawn from that setting when the
 * window opens or when a ChangeAutoSelectMercenary event arrives. Start closes the window first
 * and then hands runCount to RepeatPlayManager.
 */
using UnityEngine;

/// <summary>
/// Repeat play's start for the current dungeon (DungeonManager.curDungeon), opened from its detail:
/// how many runs, from one up to what the lord's stamina pays for, the stamina they cost, and whether
/// each run hires a helper on its own; Start begins the repeat.
/// </summary>
public class RepeatPlayStartInfoPopup : DungeonRunCountGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiExplainLabel;
	[SerializeField]
	private UILabel uiStaminaExplainLabel;
	[SerializeField]
	private UILabel uiCountTitleLabel;
	[SerializeField]
	private UILabel uiMercenaryLabel;
	[SerializeField]
	private SpriteOnOff uiAutoSelectMercenaryButton;
	[SerializeField]
	private UIButton uiStartButton;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		base.Awake();
		uiTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayGUITitle);
		uiExplainLabel.text = StringTableManager.GetString(UIText.RepeatPlayExplain);
		uiStaminaExplainLabel.text = StringTableManager.GetString(UIText.RepeatPlayStamina);
		uiCountTitleLabel.text = StringTableManager.GetString(UIText.RepeatPlayCountTitle);
		uiMercenaryLabel.text = StringTableManager.GetString(UIText.RepeatPlayExplainMercenary);
		uiAutoSelectMercenaryButton.SetLabel(StringTableManager.GetString(UIText.RepeatPlayAutoSelectMercenary));

		UIEventListener.Get(uiAutoSelectMercenaryButton.gameObject).onClick += OnAutoSelectMercenaryButtonPressed;
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		// This subscription lasts for the popup's whole lifetime, not just while it is open. The
		// singleton's event holds a delegate to this object, so OnDestroy must remove it, or the
		// event would keep calling into a destroyed popup.
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}

	public override bool OpenWindow()
	{
		// Syncs the toggle with the stored GameConfig value before the base opens the window, so
		// the picture is right even if no change event arrived.
		UpdateAutoSelectMercenary();
		return base.OpenWindow();
	}

	private void UpdateAutoSelectMercenary()
	{
		uiAutoSelectMercenaryButton.state = GameConfig.instance.autoSelectMercenary ? ButtonState.On : ButtonState.Off;
	}

	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		// Other RepeatPlayEvent values are ignored here.
		if (repeatPlayEvent == RepeatPlayEvent.ChangeAutoSelectMercenary)
		{
			UpdateAutoSelectMercenary();
		}
	}

	private void OnAutoSelectMercenaryButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Only the stored setting changes here; the button's state follows through the
		// ChangeAutoSelectMercenary branch of OnRepeatPlay or on the next OpenWindow.
		GameConfig.instance.autoSelectMercenary = !GameConfig.instance.autoSelectMercenary;
	}

	private void OnStartButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The window closes before the repeat starts; runCount is the count kept by the
		// DungeonRunCountGUI base.
		CloseWindow();
		RepeatPlayManager.instance.StartRepeat(runCount);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
