using UnityEngine;

/// <summary>
/// The guild raid ranking popup: on open it asks for the ranking of the lord's guild members, and
/// shows them in rank order (name and score) when the answer comes; the close button closes it.
/// </summary>
public class GuildRaidRankingPopupGUI : WindowGUI
{
	/// The members' rows in rank order.
	[SerializeField]
	private UILabel[] uiMemberLabels;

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
		for (int i = 0; i < uiMemberLabels.Length; i++)
		{
			GuildRaidGuildMemberRankInfo member = GuildRaidRankManager.instance.GetGuildMemberRankInfo(i);
			uiMemberLabels[i].gameObject.SetActive(member != null);
			uiMemberLabels[i].text = member == null ? string.Empty : string.Format("{0} {1}", member.friend_nick, member.rank_score);
		}
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
