using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Guild window for a lord without a guild: the recommended guilds (or those found by name) to ask
/// to join or visit, the guilds inviting the lord to answer, and founding a guild. First tab,
/// search and first join buttons are the tutorial's targets. Once the lord is in a guild (founded
/// or an invitation taken) the guild lobby opens. Founding takes the guild's mark from the mark
/// editor first; the first join button asks to join the first guild listed.
/// </summary>
public class GuildNoMemberGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiFirstTabButton;

	[SerializeField]
	private UIButton uiInviteTabButton;

	[SerializeField]
	private UIInput uiSearchInput;

	[SerializeField]
	private UIButton uiSearchButton;

	[SerializeField]
	private UIInput uiCreateInput;

	[SerializeField]
	private UIButton uiCreateButton;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UIScrollView2 uiGuildScroll;

	[SerializeField]
	private UIButton uiFirstItemJoinButton;

	/// <summary>
	/// The mark of the guild being founded, as the mark editor gave it.
	/// </summary>
	[SerializeField]
	private PortraitIconAsGuildFlagSmall uiFlagIcon;

	private GuildNoMemberTabType tabType = GuildNoMemberTabType.Recommend;
	private List<GuildCustomInfo> guildList = new List<GuildCustomInfo>();
	private long requestedGuildIdx = -1;
	private bool isFounding = false;

	protected override WindowType windowType
	{
		get { return WindowType.GuildNoMemberGUI; }
	}

	protected override void Awake()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiGuildScroll.Init(0, UpdateItemsAsDraggable, widgets.guildNoMemberListItem.gameObject, -1);

		UIEventListener.Get(uiFirstTabButton.gameObject).onClick += OnRecommendTabButtonPressed;
		UIEventListener.Get(uiInviteTabButton.gameObject).onClick += OnInviteTabButtonPressed;
		UIEventListener.Get(uiSearchButton.gameObject).onClick += OnSearchButtonPressed;
		UIEventListener.Get(uiCreateButton.gameObject).onClick += OnCreateButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiFirstItemJoinButton.gameObject).onClick += OnFirstItemJoinButtonPressed;
		UpdateFirstItemJoinButton();
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnJoinMenuRecommendGuild += OnRecommendGuild;
		EventGenerator.instance.OnRequestInviteNewMark += OnInvitedGuild;
		EventGenerator.instance.OnGuildNoMemberEvent += OnGuildEvent;
		EventGenerator.instance.OnGuildOpenLobbyEvent += OnGuildInfo;
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnGuildInfoAfterAnswer;
		EventGenerator.instance.OnCompleteChangeMark += OnMarkEdited;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnJoinMenuRecommendGuild -= OnRecommendGuild;
		EventGenerator.instance.OnRequestInviteNewMark -= OnInvitedGuild;
		EventGenerator.instance.OnGuildNoMemberEvent -= OnGuildEvent;
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildInfo;
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnGuildInfoAfterAnswer;
		EventGenerator.instance.OnCompleteChangeMark -= OnMarkEdited;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		if (GuildSystemManager.instance.hasLeftGuild)
		{
			// Opened after leaving (or disbanding) a guild: the list after leaving is asked.
			GuildSystemManager.instance.hasLeftGuild = false;
			tabType = GuildNoMemberTabType.Recommend;
			NetworkManager.instance.SendGetRecommendGuildListAfterLeaveGuild();
		}
		else
			OnRecommendTabButtonPressed(uiFirstTabButton.gameObject);
		return isOpened;
	}

	private void OnRecommendTabButtonPressed(GameObject go)
	{
		tabType = GuildNoMemberTabType.Recommend;
		NetworkManager.instance.SendNoMemberGetRecommnedGuildList();
	}

	private void OnInviteTabButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		tabType = GuildNoMemberTabType.Invitation;
		NetworkManager.instance.SendInviteGuildList();
	}

	private void OnSearchButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		tabType = GuildNoMemberTabType.Recommend;
		NetworkManager.instance.SendNoMemberGetRecommnedGuildList(uiSearchInput.value);
	}

	/// <summary>
	/// Founding a guild of the typed name opens the mark editor on a new mark.
	/// </summary>
	private void OnCreateButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		isFounding = true;
		GuildSystemManager.instance.GetImaginalMarkData(true);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildMarkPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildMarkPopupGUI);
	}

	/// <summary>
	/// The mark editor completed the mark of the guild being founded: the guild is founded with it.
	/// </summary>
	private void OnMarkEdited(string[] data)
	{
		if (!isFounding)
			return;
		isFounding = false;
		uiFlagIcon.UpdateGuildMark(data);
		short[] mark = uiFlagIcon.GetMarkdServerData();
		if (mark == null)
			mark = new short[] { (short)Global.InvalidValue, (short)Global.InvalidValue };
		NetworkManager.instance.SendNoMemberBuildGuild(uiCreateInput.value, mark[0], mark[1]);
	}

	/// <summary>
	/// The tutorial's join button: asks to join the first guild listed.
	/// </summary>
	private void OnFirstItemJoinButtonPressed(GameObject go)
	{
		if (guildList.Count == 0)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		RequestJoin(guildList[0]);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		WindowType back = GuildSystemManager.instance.PopWindowType();
		GUIManager.instance.OpenWindow(back == WindowType.Home ? WindowType.MainLobby : back);
	}

	/// <summary>
	/// A list item asks to join its guild; the answer marks it asked.
	/// </summary>
	public void RequestJoin(GuildCustomInfo info)
	{
		requestedGuildIdx = info.guild_idx;
		NetworkManager.instance.SendNoMemberGuildJoin(info.guild_idx);
	}

	private void OnRecommendGuild()
	{
		if (tabType == GuildNoMemberTabType.Recommend)
			UpdateGuildList(GuildSystemManager.instance.guildrecommnedlist);
	}

	private void OnInvitedGuild(bool isNew)
	{
		if (tabType == GuildNoMemberTabType.Invitation)
			UpdateGuildList(GuildSystemManager.instance.invitedGuildList);
	}

	private void OnGuildEvent(GuildEventType eventType)
	{
		if (eventType == GuildEventType.RequestJoin)
		{
			GuildCustomInfo asked = guildList.Find(info => info.guild_idx == requestedGuildIdx);
			if (asked != null)
				asked.IsJoinRequest = true;
			UpdateFirstItemJoinButton();
			uiGuildScroll.UpdateItemCallback();
		}
		else if (eventType == GuildEventType.VisitGuild)
		{
			// The visited guild's lobby comes back here when closed.
			CloseWindow();
			GuildSystemManager.instance.PushVisitMode(WindowType.GuildNoMemberGUI);
			GuildSystemManager.instance.OpenGuildMenuType();
		}
	}

	private void OnGuildInfo(GuildUserType userType)
	{
		if (userType != GuildUserType.Master && userType != GuildUserType.Member)
			return;
		CloseWindow();
		GuildSystemManager.instance.OpenGuildMenuType();
	}

	/// <summary>
	/// An invitation was answered: taken, the guild opens; refused, the invitations are listed again.
	/// </summary>
	private void OnGuildInfoAfterAnswer()
	{
		OnGuildInfo(GuildSystemManager.instance.guildUserType);
		if (isOpened && tabType == GuildNoMemberTabType.Invitation)
			NetworkManager.instance.SendInviteGuildList();
	}

	private void UpdateGuildList(List<GuildInfo> guilds)
	{
		guildList.Clear();
		if (guilds != null)
		{
			for (int i = 0; i < guilds.Count; ++i)
				guildList.Add(new GuildCustomInfo(guilds[i], GuildVisitType.None));
		}
		UpdateFirstItemJoinButton();
		uiGuildScroll.UpdateTotalCount(guildList.Count);
		if (uiGuildScroll.ResetPosition() == false)
			uiGuildScroll.UpdateItemCallback();
	}

	/// <summary>Shown while the first recommended guild can be asked.</summary>
	private void UpdateFirstItemJoinButton()
	{
		uiFirstItemJoinButton.gameObject.SetActive(tabType == GuildNoMemberTabType.Recommend && guildList.Count > 0 && !guildList[0].IsJoinRequest);
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildNoMemberListItem itemUI = item.Target.GetComponent<GuildNoMemberListItem>();
		if (index >= guildList.Count)
		{
			itemUI.gameObject.SetActive(false);
			return;
		}
		itemUI.UpdateDisplay(this, guildList[index], tabType == GuildNoMemberTabType.Invitation);
		itemUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.GuildTab1:
				target = uiFirstTabButton;
				break;
			case TutorialUIBtnPhase.GuildSearchMenu:
				target = uiSearchButton;
				break;
			case TutorialUIBtnPhase.GuildFirstItemAddButton:
				target = uiFirstItemJoinButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
