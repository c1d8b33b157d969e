using UnityEngine;

/// <summary>
/// The master writes the guild's notice (opened from the guild lobby): the input starts with the
/// notice, OK sends it (manage_idx 0 is the notice) and the popup closes once the guild has it.
/// </summary>
public class GuildNoticeWritePopupGUI : WindowGUI
{
	[SerializeField]
	private UIInput uiNoticeInput;
	[SerializeField]
	private UIButton uiOkButton;
	[SerializeField]
	private UIButton uiCloseButton;

	protected override WindowType windowType
	{
		get { return WindowType.GuildWritePopupGUI; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiOkButton.gameObject).onClick += OnOk;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClose;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnChangeGuildNoticeEvent += OnNoticeChanged;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnChangeGuildNoticeEvent -= OnNoticeChanged;
	}

	public override bool OpenWindow()
	{
		GuildInfo info = GuildSystemManager.instance.guilduserinfo.guildInfo;
		uiNoticeInput.value = info == null ? string.Empty : info.guild_notice;
		return base.OpenWindow();
	}

	private void OnOk(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendModifyMessageGuild(LordUserManager.instance.myLordData.lordID, 0, uiNoticeInput.value);
	}

	private void OnClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	private void OnNoticeChanged(byte type, string message)
	{
		CloseWindow();
	}
}
