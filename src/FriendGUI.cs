/*
 * Keeps one list of FriendListItems on screen, which ShowList rebuilds from FriendManager's list
 * of the shown kind. Opening shows the game friends at once from the data already held, then asks
 * the server for the friend list and the request list. While the window is enabled, every friend
 * event rebuilds the shown list from whatever FriendManager now holds, which is how answers,
 * search results included, reach the screen. A visit event instead closes the window and opens the
 * lobby. The back menu is stored until the back button passes it on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Friend window: the game friends, the lords who asked to be friends and the lords found by
/// nickname, one list at a time (its tab), each lord a FriendListItem. On open the friend and
/// request lists are asked. Friendship points go to every friend not sent them today, the mercenary
/// the friends borrow is set, and a visit that the server answered shows the friend's lobby. The
/// back button hands the menu named by SetBackMenu to UpdateFriendBack.
/// </summary>
public class FriendGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiBackButton;
	[SerializeField]
	private UIButton uiGameTabButton;
	[SerializeField]
	private UIButton uiRequestTabButton;
	[SerializeField]
	private UIButton uiSearchTabButton;
	[SerializeField]
	private UIInput uiSearchInput;
	[SerializeField]
	private UIButton uiSearchButton;
	[SerializeField]
	private UIButton uiPointAllButton;
	[SerializeField]
	private UIButton uiMercenaryButton;
	[SerializeField]
	private GameObject uiListRoot;

	/// <summary>
	/// If SetBackMenu is never called before the back button is pressed, this keeps the enum's
	/// default value.
	/// </summary>
	private FriendMenuTransferType backMenu;

	/// <summary>
	/// The list that friend events rebuild, which is not always the game list.
	/// </summary>
	private FriendType shownType = FriendType.Game;

	/// <summary>
	/// The rows now on screen. ShowList destroys them all before it makes new ones, so rows never
	/// pile up.
	/// </summary>
	private readonly List<FriendListItem> listItems = new List<FriendListItem>();

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
		UIEventListener.Get(uiGameTabButton.gameObject).onClick += OnGameTabButton;
		UIEventListener.Get(uiRequestTabButton.gameObject).onClick += OnRequestTabButton;
		UIEventListener.Get(uiSearchTabButton.gameObject).onClick += OnSearchTabButton;
		UIEventListener.Get(uiSearchButton.gameObject).onClick += OnSearchButton;
		UIEventListener.Get(uiPointAllButton.gameObject).onClick += OnPointAllButton;
		UIEventListener.Get(uiMercenaryButton.gameObject).onClick += OnMercenaryButton;
	}

	protected override void OnEnable()
	{
		// Subscribed only while the window is enabled, so a hidden window neither rebuilds its
		// rows nor reacts to visits.
		EventGenerator.instance.OnFriend += OnFriendEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnFriend -= OnFriendEvent;
	}

	public override bool OpenWindow()
	{
		if (!base.OpenWindow())
			return false;
		// The list is drawn before the requests, so the window is not empty while it waits, and
		// the answers arrive as friend events.
		ShowList(FriendType.Game);
		NetworkManager.instance.SendGetFriendList();
		NetworkManager.instance.SendGetFriendReqList();
		return true;
	}

	public void SetBackMenu(FriendMenuTransferType menuType)
	{
		backMenu = menuType;
	}

	private void ShowList(FriendType friendType)
	{
		shownType = friendType;
		// The search input and button appear only on the search tab, and point-all and mercenary
		// only on the game tab. The request tab shows none of them.
		uiSearchInput.gameObject.SetActive(friendType == FriendType.Search);
		uiSearchButton.gameObject.SetActive(friendType == FriendType.Search);
		uiPointAllButton.gameObject.SetActive(friendType == FriendType.Game);
		uiMercenaryButton.gameObject.SetActive(friendType == FriendType.Game);

		foreach (FriendListItem item in listItems)
			Destroy(item.gameObject);
		listItems.Clear();

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		foreach (FriendInfo friendInfo in FriendManager.instance.GetFriendList(friendType))
		{
			FriendListItem item = Instantiate(widgetPrefab.friendListItem) as FriendListItem;
			UtilFunc.SetTransform(item.gameObject, uiListRoot.transform, widgetPrefab.friendListItem.transform);
			item.SetFriend(friendInfo);
			listItems.Add(item);
		}
	}

	private void OnFriendEvent(FriendEventType friendEventType, long instanceID)
	{
		if (friendEventType == FriendEventType.VisitFriend)
		{
			// The visit is set (GUIManager.SetVisitMode): the lobby opens as the friend's.
			CloseWindow();
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			return;
		}
		// Every other event, whatever its kind, redraws the list of the tab that is now shown.
		ShowList(shownType);
	}

	private void OnGameTabButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShowList(FriendType.Game);
	}

	private void OnRequestTabButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShowList(FriendType.MakeFriend);
	}

	private void OnSearchTabButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ShowList(FriendType.Search);
	}

	private void OnSearchButton(GameObject go)
	{
		// The input is trimmed so that a name made only of spaces counts as empty. In that case
		// only the cancel sound plays and nothing is sent.
		string nickName = uiSearchInput.value.Trim();
		if (string.IsNullOrEmpty(nickName))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSearchFriend(nickName);
	}

	private void OnPointAllButton(GameObject go)
	{
		// Collects only the friends not yet sent points. For example, five friends with two
		// already sent gives three ids, and if there are none, nothing is sent.
		List<long> userIDList = new List<long>();
		foreach (FriendInfo friendInfo in FriendManager.instance.GetFriendList(FriendType.Game))
		{
			if (!friendInfo.isSendPoint)
				userIDList.Add(friendInfo.userId);
		}
		if (userIDList.Count == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendPointToAllFriend(userIDList);
	}

	private void OnMercenaryButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendUpdateFriendMercenary();
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		// The stored menu goes to UpdateFriendBack after the window closes, and this window opens
		// nothing itself.
		EventGenerator.instance.UpdateFriendBack(backMenu);
	}
}
