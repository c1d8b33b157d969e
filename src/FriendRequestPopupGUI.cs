using UnityEngine;

/// <summary>
/// Popup about another lord met in the chat: the lord's nickname and level, its representative
/// hero, a GM mark, and the button that asks to be friends. The lobby reads the nickname and level
/// while visiting that lord.
/// </summary>
public class FriendRequestPopupGUI : WindowGUI
{
	[SerializeField]
	private PortraitIconAsPlayer uiCreatureIcon;
	[SerializeField]
	private UILabel uiNickLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private GameObject uiGMMark;
	[SerializeField]
	private UIButton uiRequestButton;
	[SerializeField]
	private UIButton uiCloseButton;

	private long friendLordID = -1;

	public string friendNick { get; private set; }
	public int friendLevel { get; private set; }

	protected override void Awake()
	{
		UIEventListener.Get(uiRequestButton.gameObject).onClick += OnRequestButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	public void UpdateDisplay(InventoryCreatureData creature, long lordID, string nick, int level, bool isGM)
	{
		friendLordID = lordID;
		friendNick = nick;
		friendLevel = level;

		uiCreatureIcon.gameObject.SetActive(creature != null);
		if (creature != null)
			uiCreatureIcon.UpdateDisplay(creature);
		uiNickLabel.text = nick;
		uiLevelLabel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
		uiGMMark.SetActive(isGM);
		// A GM takes no friend requests.
		uiRequestButton.gameObject.SetActive(!isGM);
		OpenWindow();
	}

	private void OnRequestButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		FriendManager.instance.RequestAddFriend(friendLordID, friendNick);
		CloseWindow();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
