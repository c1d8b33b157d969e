/*
 * Shows one FriendInfo as a row: the nickname, the lord level, and the buttons its friendType
 * allows. Each button sends its request with this row's user id, plus the list index for remove,
 * accept and refuse. SetFriend must run before any click, because every handler reads the stored
 * friendInfo. The row changes no local data itself; the friend window redraws rows from its
 * manager when friend events arrive.
 */
using UnityEngine;

/// <summary>
/// One lord of the friend window's list: a game friend (visit, friendship point, friendly PvP,
/// remove), a lord who asked to be friends (accept, refuse) or a searched lord (ask to be friends).
/// Only the buttons of its kind of row are shown.
/// </summary>
public class FriendListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNickLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private UIButton uiVisitButton;
	[SerializeField]
	private UIButton uiPointButton;
	[SerializeField]
	private UIButton uiPVPButton;
	[SerializeField]
	private UIButton uiRemoveButton;
	[SerializeField]
	private UIButton uiAcceptButton;
	[SerializeField]
	private UIButton uiRefuseButton;
	[SerializeField]
	private UIButton uiAddButton;

	/// <summary>
	/// Null until SetFriend stores the row's lord.
	/// </summary>
	private FriendInfo friendInfo;

	private void Awake()
	{
		UIEventListener.Get(uiVisitButton.gameObject).onClick += OnVisitButton;
		UIEventListener.Get(uiPointButton.gameObject).onClick += OnPointButton;
		UIEventListener.Get(uiPVPButton.gameObject).onClick += OnPVPButton;
		UIEventListener.Get(uiRemoveButton.gameObject).onClick += OnRemoveButton;
		UIEventListener.Get(uiAcceptButton.gameObject).onClick += OnAcceptButton;
		UIEventListener.Get(uiRefuseButton.gameObject).onClick += OnRefuseButton;
		UIEventListener.Get(uiAddButton.gameObject).onClick += OnAddButton;
	}

	public void SetFriend(FriendInfo friendInfo)
	{
		this.friendInfo = friendInfo;
		uiNickLabel.text = friendInfo.nickName;
		// The lord level fills the LvPlusValue format string; for example, level 30 is placed in
		// its placeholder.
		uiLevelLabel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), friendInfo.lordLevel);

		// Exactly one group of buttons shows for each type: Game gets visit, points, PvP and
		// remove; MakeFriend gets accept and refuse; Search gets add.
		bool isGame = friendInfo.friendType == FriendType.Game;
		uiVisitButton.gameObject.SetActive(isGame);
		// Friendship points go once a day to each friend.
		uiPointButton.gameObject.SetActive(isGame && !friendInfo.isSendPoint);
		uiPVPButton.gameObject.SetActive(isGame);
		uiRemoveButton.gameObject.SetActive(isGame);
		uiAcceptButton.gameObject.SetActive(friendInfo.friendType == FriendType.MakeFriend);
		uiRefuseButton.gameObject.SetActive(friendInfo.friendType == FriendType.MakeFriend);
		uiAddButton.gameObject.SetActive(friendInfo.friendType == FriendType.Search);
	}

	private void OnVisitButton(GameObject go)
	{
		// Plays no sound and sends nothing itself; it hands VisitManager the window type, the
		// visit mode and the user id.
		VisitManager.instance.VisitUnknownUser(WindowType.FriendInfo, VisitMode.Friend, friendInfo.userId);
	}

	private void OnPointButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Wraps the row's single user id in a list, as the request expects.
		NetworkManager.instance.SendPointToFriend(new System.Collections.Generic.List<long> { friendInfo.userId });
	}

	private void OnPVPButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		PVPManager.instance.StartFriendlyGame(friendInfo.userId);
	}

	private void OnRemoveButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendRemoveFriend(friendInfo.listIndex, friendInfo.userId);
	}

	private void OnAcceptButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Accept and refuse send the same request, and only the last argument tells them apart.
		NetworkManager.instance.SendAcceptFriend(friendInfo.listIndex, friendInfo.userId, true);
	}

	private void OnRefuseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		NetworkManager.instance.SendAcceptFriend(friendInfo.listIndex, friendInfo.userId, false);
	}

	private void OnAddButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Goes through FriendManager, which also receives the nickname, rather than straight to
		// NetworkManager.
		FriendManager.instance.RequestAddFriend(friendInfo.userId, friendInfo.nickName);
	}
}
