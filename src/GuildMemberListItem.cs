using UnityEngine;

/// <summary>
/// One guild member in the guild master's list: the member's hero, name, level, last play time
/// and master mark. On the eliminate tab the button removes the member from the guild (the master
/// and the player's own row have none).
/// </summary>
public class GuildMemberListItem : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private Transform uiPortraitParent;
	[SerializeField] private UILabel uiNameLabel;
	[SerializeField] private UILabel uiLevelLabel;
	[SerializeField] private UILabel uiLastPlayLabel;
	[SerializeField] private GameObject uiMasterMark;
	[SerializeField] private GameObject uiEliminateButton;
#pragma warning restore 649

	private PortraitIconAsPlayer portrait;
	private GuildCustomMember member;

	private void Awake()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		portrait = Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
		UtilFunc.SetTransform(portrait.gameObject, uiPortraitParent, widgets.playerIconPrefab.transform);
		portrait.transform.localPosition = Vector3.zero;
		UIEventListener.Get(uiEliminateButton).onClick += OnEliminateButton;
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
		uiEliminateButton.SetActive(tabType == GuildManagerTabType.Eliment && !isMaster && !isMe);
	}

	private void OnEliminateButton(GameObject go)
	{
		if (member == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Eliminate, member.guild_lord_idx);
	}
}
