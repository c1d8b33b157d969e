using UnityEngine;

/// <summary>
/// One guild in the no-guild window: its name, master and members. A recommended guild is asked
/// to join (until asked) or visited; an inviting guild's invitation is taken or refused.
/// </summary>
public class GuildNoMemberListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiMasterLabel;
	[SerializeField]
	private UILabel uiCountLabel;
	[SerializeField]
	private UIButton uiJoinButton;
	[SerializeField]
	private UIButton uiVisitButton;
	[SerializeField]
	private UIButton uiAcceptButton;
	[SerializeField]
	private UIButton uiRefuseButton;

	private GuildNoMemberGUI owner;
	private GuildCustomInfo guild;

	private void Awake()
	{
		UIEventListener.Get(uiJoinButton.gameObject).onClick += OnJoin;
		UIEventListener.Get(uiVisitButton.gameObject).onClick += OnVisit;
		UIEventListener.Get(uiAcceptButton.gameObject).onClick += OnAccept;
		UIEventListener.Get(uiRefuseButton.gameObject).onClick += OnRefuse;
	}

	public void UpdateDisplay(GuildNoMemberGUI window, GuildCustomInfo info, bool isInvitation)
	{
		owner = window;
		guild = info;
		uiNameLabel.text = info.guild_name;
		uiMasterLabel.text = info.guild_master_name;
		uiCountLabel.text = string.Format("{0}/{1}", info.guild_count, info.guild_max_count);
		uiJoinButton.gameObject.SetActive(!isInvitation && !info.IsJoinRequest);
		uiVisitButton.gameObject.SetActive(!isInvitation);
		uiAcceptButton.gameObject.SetActive(isInvitation);
		uiRefuseButton.gameObject.SetActive(isInvitation);
	}

	private void OnJoin(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		owner.RequestJoin(guild);
	}

	private void OnVisit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendNoMemberGuildVisit(guild.guild_idx);
	}

	/// <summary>
	/// REQ_DO_GUILD's do_flag 1 answers the invitation; sub_do_flag 1 takes it, 0 refuses.
	/// </summary>
	private void OnAccept(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGuildDoAction(1, 1, guild.guild_idx);
	}

	private void OnRefuse(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		NetworkManager.instance.SendGuildDoAction(1, 0, guild.guild_idx);
	}
}
