using UnityEngine;

/// <summary>
/// One guild member in the guild master's list: the member's hero, name, level, last play time
/// and master mark. On the eliminate tab the master's button removes the member from the guild (the
/// master's and the player's own row have none); on the request tab it lets the lord asking to join
/// in, on the invite tab it invites the lord found (once).
/// </summary>
public class GuildMemberListItem : MonoBehaviour
{
	[SerializeField]
	private Transform uiPortraitParent;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private UILabel uiLastPlayLabel;
	[SerializeField]
	private GameObject uiMasterMark;
	[SerializeField]
	private GameObject uiEliminateButton;
	[SerializeField]
	private GameObject uiAcceptButton;
	[SerializeField]
	private GameObject uiInviteButton;

	private PortraitIconAsPlayer portrait;
	private GuildCustomMember member;

	private void Awake()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		portrait = Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
		UtilFunc.SetTransform(portrait.gameObject, uiPortraitParent, widgets.playerIconPrefab.transform);
		portrait.transform.localPosition = Vector3.zero;
		UIEventListener.Get(uiEliminateButton).onClick += OnEliminateButton;
		UIEventListener.Get(uiAcceptButton).onClick += OnAcceptButton;
		UIEventListener.Get(uiInviteButton).onClick += OnInviteButton;
	}

	public void UpdateDisplay(GuildManagerTabType tabType, int index, GuildCustomMember data)
	{
		member = data;
		member.CreateCreatureData();
		portrait.gameObject.SetActive(member.creatureData != null);
		if (member.creatureData != null)
			portrait.UpdateDisplay(member.creatureData);

		uiNameLabel.text = member.guild_member_nick;
		uiLevelLabel.text = string.Format("Lv.{0}", member.lord_level);
		uiLastPlayLabel.text = GameRule.instance.GetElapsedTimeString(member.last_play_date);

		bool isMaster = member.member_type == (int)GuildMemberType.Master;
		bool isMe = member.guild_lord_idx == LordUserManager.instance.myLordData.lordID;
		uiMasterMark.SetActive(isMaster);
		bool isGuildMaster = GuildSystemManager.instance.guildUserType == GuildUserType.Master;
		uiEliminateButton.SetActive(tabType == GuildManagerTabType.Eliment && isGuildMaster && !isMaster && !isMe);
		uiAcceptButton.SetActive(tabType == GuildManagerTabType.Request);
		uiInviteButton.SetActive(tabType == GuildManagerTabType.Invite && !member.IsInvited);
	}

	private void OnEliminateButton(GameObject go)
	{
		if (member == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Eliminate, member.guild_lord_idx);
	}

	private void OnAcceptButton(GameObject go)
	{
		if (member == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Accept, member.guild_lord_idx);
	}

	private void OnInviteButton(GameObject go)
	{
		if (member == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		member.IsInvited = true;
		NetworkManager.instance.SendInviteMember(member.guild_lord_idx);
	}
}
