using UnityEngine;

/// <summary>
/// The guild raid ranking popup: on open it asks for the ranking of the lord's guild members, and
/// shows them in rank order (name and score) when the answer comes; the guild tab asks for this
/// week's first page of the guilds' ranking and shows it, the member tab the members again; the
/// close button closes it.
/// </summary>
public class GuildRaidRankingPopupGUI : WindowGUI
{
	/// <summary>
	/// The members' rows in rank order.
	/// </summary>
	[SerializeField]
	private UIScrollView2 uiMemberScroll;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UIButton uiMemberTabButton;

	[SerializeField]
	private UIButton uiGuildTabButton;

	private bool isGuildTab = false;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiMemberTabButton.gameObject).onClick += OnMemberTabButtonPressed;
		UIEventListener.Get(uiGuildTabButton.gameObject).onClick += OnGuildTabButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnGuildRaidRank += OnGuildRaidRank;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildRaidRank -= OnGuildRaidRank;
	}

	public override bool OpenWindow()
	{
		isGuildTab = false;
		ShowMembers();
		NetworkManager.instance.SendGetGuildRaidMemberRanking();
		return base.OpenWindow();
	}

	private void OnGuildRaidRank(GuildRaidRankEventType eventType)
	{
		if (eventType == GuildRaidRankEventType.MemberRanking && !isGuildTab)
		{
			ShowMembers();
		}
		else if (eventType == GuildRaidRankEventType.GuildRanking && isGuildTab)
		{
			WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			uiMemberScroll.Init(GuildRaidManager.instance.guildRankList.Count, UpdateGuildItem, widgets.guildRaidRankingListElemet.gameObject, -1);
			uiMemberScroll.UpdateItemCallback();
		}
	}

	private void UpdateGuildItem(UIListItem item, int index)
	{
		bool isShown = index >= 0 && index < GuildRaidManager.instance.guildRankList.Count;
		item.Target.SetActive(isShown);
		if (isShown)
			item.Target.GetComponent<GuildRaidRankingListElement>().SetData(GuildRaidManager.instance.guildRankList[index]);
	}

	private void OnMemberTabButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		isGuildTab = false;
		ShowMembers();
	}

	private void OnGuildTabButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		isGuildTab = true;
		NetworkManager.instance.SendGetGuidlRaidGuildRanking(1, GuildRaidGuildRankType.ThisWeek);
	}

	private void ShowMembers()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiMemberScroll.Init(GuildRaidRankManager.instance.myGuildAttendence, UpdateMemberItem, widgets.guildRaidRankingListElemet.gameObject, -1);
		uiMemberScroll.UpdateItemCallback();
	}

	private void UpdateMemberItem(UIListItem item, int index)
	{
		GuildRaidGuildMemberRankInfo member = GuildRaidRankManager.instance.GetGuildMemberRankInfo(index);
		item.Target.SetActive(member != null);
		if (member != null)
			item.Target.GetComponent<GuildRaidRankingListElement>().SetData(member);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
