using UnityEngine;

/// <summary>
/// The guild raid ranking popup: on open it asks for the ranking of the lord's guild members, and
/// shows them in rank order (name and score) when the answer comes; the close button closes it.
/// </summary>
public class GuildRaidRankingPopupGUI : WindowGUI
{
	/// The members' rows in rank order.
	[SerializeField]
	private UIScrollView2 uiMemberScroll;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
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
		ShowMembers();
		NetworkManager.instance.SendGetGuildRaidMemberRanking();
		return base.OpenWindow();
	}

	private void OnGuildRaidRank(GuildRaidRankEventType eventType)
	{
		if (eventType == GuildRaidRankEventType.MemberRanking)
		{
			ShowMembers();
		}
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

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
