using UnityEngine;

/// <summary>
/// The infinity dungeon's ranking of the level running: on open it asks the ranking's first page and the lord's own rank
/// (SendInfinityDungeonRankingRequest, SendInfinityDungeonMyRankingRequest); the rows (DungeonInfinityRankingElement) are
/// listed from DungeonInfinityRankingManager when the ranking's answer comes, the lord's rank when its answer comes. The
/// close button closes it. Once a row's visit is set, the lobby opens as the ranked lord's in place of the ranking and its
/// region's list, to which the visit's leave comes back.
/// </summary>
public class DungeonInfinityRankingPopupUI : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiRankingScroll;

	[SerializeField]
	private UILabel uiMyRankLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent;
		EventGenerator.instance.OnFriend += OnFriendEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
		EventGenerator.instance.OnFriend -= OnFriendEvent;
	}

	public override bool OpenWindow()
	{
		NetworkManager.instance.SendInfinityDungeonRankingRequest();
		NetworkManager.instance.SendInfinityDungeonMyRankingRequest();
		return base.OpenWindow();
	}

	private void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlarm)
	{
		if (dungeonEvent == InfinityDungeonEvent.RankingRequest)
		{
			WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			uiRankingScroll.Init(DungeonInfinityRankingManager.instance.GetCount(DungeonInfinityManager.instance.currentInfinityLevelType), UpdateRankingRow, widgets.dungeonInfinityRakingElement.gameObject, -1);
			uiRankingScroll.UpdateItemCallback();
		}
		else if (dungeonEvent == InfinityDungeonEvent.ReceiveMyRank)
		{
			uiMyRankLabel.text = DungeonInfinityManager.instance.infinityMyRank.ToString();
		}
	}

	private void OnFriendEvent(FriendEventType friendEventType, long instanceID)
	{
		if (friendEventType == FriendEventType.VisitFriend)
		{
			CloseWindow();
			GUIManager.instance.CloseWindow(WindowType.DungeonList);
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
		}
	}

	private void UpdateRankingRow(UIListItem item, int index)
	{
		item.Target.GetComponent<DungeonInfinityRankingElement>().SetData(
			DungeonInfinityRankingManager.instance.GetUserRankInfoAt(DungeonInfinityManager.instance.currentInfinityLevelType, index));
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
