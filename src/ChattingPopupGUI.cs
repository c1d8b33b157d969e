using UnityEngine;

/// <summary>
/// The chat popup: the common tab (the newcomers' channel's while the lord is in it) and the guild
/// tab show their lines from ChattingManager, new lines as they come; the send button sends the
/// input's text to the tab shown; the channel button opens the channel change popup, which closes
/// once the new channel is joined. While it is open on the guild tab, new guild chat counts as read.
/// </summary>
public class ChattingPopupGUI : WindowGUI
{
	[SerializeField]
	private UIToggle uiCommonTab;
	[SerializeField]
	private UIToggle uiGuildTab;
	[SerializeField]
	private UILabel uiChatText;
	[SerializeField]
	private UIInput uiInputText;
	[SerializeField]
	private UIButton uiSendButton;
	[SerializeField]
	private UIButton uiChannelButton;
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private ChattingChannelChangePopupGUI uiChannelChangePopup;

	protected override void Awake()
	{
		EventDelegate.Add(uiGuildTab.onChange, UpdateText);
		UIEventListener.Get(uiSendButton.gameObject).onClick += OnSendButtonPressed;
		UIEventListener.Get(uiChannelButton.gameObject).onClick += OnChannelButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnChattingAdd += OnChattingAdd;
		EventGenerator.instance.OnChattingChanelChange += OnChattingChanelChange;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnChattingAdd -= OnChattingAdd;
			EventGenerator.instance.OnChattingChanelChange -= OnChattingChanelChange;
		}
	}

	public override bool OpenWindow()
	{
		if (uiGuildTab.value == false)
		{
			uiCommonTab.value = true;
		}
		bool opened = base.OpenWindow();
		UpdateText();
		return opened;
	}

	public bool IsReadGuildChat()
	{
		return isOpened && uiGuildTab.value;
	}

	/// <summary>
	/// The tab shown: the guild's, or the common one the lord's channel gives.
	/// </summary>
	private ChatTabType shownTab
	{
		get { return uiGuildTab.value ? ChatTabType.Guild : GameRule.GetChattingCommonTabType(); }
	}

	private void UpdateText()
	{
		uiChatText.text = ChattingManager.instance.GetText(shownTab);
	}

	private void OnChattingAdd(string chat, ChatTabType roomType, bool ignoreAlram, System.DateTime? dateTime)
	{
		UpdateText();
	}

	/// <summary>
	/// A common channel joined: the channel change popup has done its work.
	/// </summary>
	private void OnChattingChanelChange(ChatTabType type)
	{
		if (type == ChatTabType.Common)
		{
			uiChannelChangePopup.CloseWindow();
		}
		UpdateText();
	}

	private void OnSendButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.ChattingSendText(uiInputText.value, uiGuildTab.value ? ChatTabType.Guild : ChatTabType.Common);
		uiInputText.value = string.Empty;
	}

	private void OnChannelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		uiChannelChangePopup.OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
