using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The guild's members, opened from the guild lobby: the member page (GuildManagerEliminateGUI,
/// where the master expels; a visitor sees the visited guild's members instead) and, for the
/// master, the invite page: the lords asking to join (let in one by one) and the lords found by
/// name (invited one by one). Closing goes back to the lobby.
/// </summary>
public class GuildManagerGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiMemberTabButton;
	[SerializeField]
	private UIButton uiInviteTabButton;
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private GuildManagerEliminateGUI uiEliminatePage;
	[SerializeField]
	private UIScrollView2 uiVisitScroll;
	[SerializeField]
	private GameObject uiInvitePage;
	[SerializeField]
	private UIScrollView2 uiInviteScroll;
	[SerializeField]
	private UIInput uiSearchInput;
	[SerializeField]
	private UIButton uiSearchButton;

	private List<GuildCustomMember> inviteList = new List<GuildCustomMember>();
	private int requestCount;

	protected override WindowType windowType
	{
		get { return WindowType.GuildManagerGUI; }
	}

	protected override void Awake()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiInviteScroll.Init(0, UpdateItemsAsDraggable, widgets.guildMemberListItem.gameObject, -1);
		uiVisitScroll.Init(0, UpdateVisitItems, widgets.guildMemberListItem.gameObject, -1);

		UIEventListener.Get(uiMemberTabButton.gameObject).onClick += OnMemberTab;
		UIEventListener.Get(uiInviteTabButton.gameObject).onClick += OnInviteTab;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClose;
		UIEventListener.Get(uiSearchButton.gameObject).onClick += OnSearch;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnInvitedMemberList += OnInviteList;
		EventGenerator.instance.OnGuildMasterRequestMember += OnManaged;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnInvitedMemberList -= OnInviteList;
		EventGenerator.instance.OnGuildMasterRequestMember -= OnManaged;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		uiInviteTabButton.gameObject.SetActive(GuildSystemManager.instance.guildUserType == GuildUserType.Master);
		OnMemberTab(uiMemberTabButton.gameObject);
		return isOpened;
	}

	/// <summary>
	/// The members page; the eliminate page asks for the player's own guild, so a visitor is shown
	/// the visited members held by GuildSystemManager.
	/// </summary>
	private void OnMemberTab(GameObject go)
	{
		uiInvitePage.SetActive(false);
		bool isVisit = GuildSystemManager.instance.guildUserType == GuildUserType.VisitMember;
		uiVisitScroll.gameObject.SetActive(isVisit);
		if (isVisit)
		{
			uiVisitScroll.UpdateTotalCount(GuildSystemManager.instance.guilduserinfo.guildMemberList.Count);
			uiVisitScroll.ResetPosition();
		}
		else
			uiEliminatePage.OpenWindow();
	}

	private void OnInviteTab(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiEliminatePage.CloseWindow();
		uiInvitePage.SetActive(true);
		FriendManager.instance.Clear(FriendType.Search);
		NetworkManager.instance.SendRecommedInvitedMemberList();
	}

	private void OnSearch(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSearchInviteMember(uiSearchInput.value);
	}

	/// <summary>
	/// Back to the guild lobby; a visitor's member list leaves the visited guild as its lobby does.
	/// </summary>
	private void OnClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		if (EventGenerator.instance.UpdateOnGuildLobbyCloseVisitWindow())
			return;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildLobbyGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
	}

	/// <summary>
	/// A lord was let in: the lords still asking are listed again.
	/// </summary>
	private void OnManaged(GuildManageType manageType)
	{
		if (manageType == GuildManageType.Accept && uiInvitePage.activeSelf)
			NetworkManager.instance.SendRecommedInvitedMemberList();
	}

	/// <summary>
	/// The lords asking to join first, then those found by name (an invited one marked).
	/// </summary>
	private void OnInviteList()
	{
		List<GuildCustomMember> invited = inviteList.FindAll(member => member.IsInvited);
		inviteList.Clear();
		List<GuildMember> requests = GuildSystemManager.instance.requestMemberList;
		for (int i = 0; requests != null && i < requests.Count; ++i)
			inviteList.Add(new GuildCustomMember(requests[i]));
		requestCount = inviteList.Count;

		List<FriendInfo> found = FriendManager.instance.GetFriendList(FriendType.Search);
		for (int i = 0; found != null && i < found.Count; ++i)
		{
			GuildCustomMember member = new GuildCustomMember(found[i].ConvertFriendInfo());
			member.IsInvited = invited.Exists(m => m.guild_lord_idx == member.guild_lord_idx);
			inviteList.Add(member);
		}

		uiInviteScroll.UpdateTotalCount(inviteList.Count);
		if (uiInviteScroll.ResetPosition() == false)
			uiInviteScroll.UpdateItemCallback();
	}

	private void UpdateVisitItems(UIListItem item, int index)
	{
		GuildMemberListItem itemUI = item.Target.GetComponent<GuildMemberListItem>();
		List<GuildCustomMember> members = GuildSystemManager.instance.guilduserinfo.guildMemberList;
		itemUI.gameObject.SetActive(index < members.Count);
		if (index < members.Count)
			itemUI.UpdateDisplay(GuildManagerTabType.Eliment, index, members[index]);
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildMemberListItem itemUI = item.Target.GetComponent<GuildMemberListItem>();
		if (index >= inviteList.Count)
		{
			itemUI.gameObject.SetActive(false);
			return;
		}
		itemUI.UpdateDisplay(index < requestCount ? GuildManagerTabType.Request : GuildManagerTabType.Invite, index, inviteList[index]);
		itemUI.gameObject.SetActive(true);
	}
}
