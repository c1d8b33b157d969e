/*
 * Shows one board's posts in a list whose rows are filled from the owner board GUI's content
 * manager for the board code given to SetTabPageData; until that call, enabling the page loads
 * nothing. The list length is the loaded post count plus one trailing "read more" row whenever the
 * manager reports a next content id other than -1. The Send methods forward paging, like, report
 * and delete requests to the owner together with the board code. Results come back through the
 * shared board network event, and each handler ignores event types that are not its own before
 * refreshing rows or showing an alarm.
 */
using UnityEngine;

public class BoardTabPage : WindowGUI
{
	#region Enumeration

	#endregion

	#region Field & Property

	/// <summary>
	/// List whose rows are filled by OnScrollViewChanged; assigned in the inspector.
	/// </summary>
	[SerializeField]
	private UIScrollView2 uiBoardScroll = null;

	private BoardBaseGUI _ownerBoardGUI = null;
	/// <summary>
	/// Post count cached from the manager. It is refreshed on enable and after a successful read or
	/// delete, and OnScrollViewChanged uses it to choose between a post row and the read-more row.
	/// </summary>
	private int _boardContentsCount = 0;
	private string _boardCode = string.Empty;

	/// <summary>
	/// Index to scroll to on the next successful read; -1 means none.
	/// UpdateNewRegisteredBoardContents sets it and the read handler clears it once used.
	/// </summary>
	private int _newTopItemIndex = -1;

	public string boardCode
	{
		get { return _boardCode; }
	}

	#endregion

	#region System

	/// <summary>
	/// Binds the list to the shared board list item prefab with a starting count of 0; the real
	/// count is applied after the first read.
	/// </summary>
	protected override void Awake()
	{
		WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		uiBoardScroll.Init(0, OnScrollViewChanged, widgetPrefabs.boardListItem.gameObject, -1);
	}

	protected override void OnEnable()
	{
		// All four handlers listen to the same event, so each one is added here and removed in
		// OnDisable to avoid stacking subscriptions across enable cycles.
		EventGenerator.instance.OnBoardNetworkEvent += OnEventReadBoardContents;
		EventGenerator.instance.OnBoardNetworkEvent += OnEventLikeBoardContent;
		EventGenerator.instance.OnBoardNetworkEvent += OnEventReportBoardContent;
		EventGenerator.instance.OnBoardNetworkEvent += OnEventDeleteBoardContent;

		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_boardContentsCount = _ownerBoardGUI.boardContentManager.GetCount(_boardCode);

		// With nothing cached, the list is cleared and a first page is requested with -1 as the
		// next id. If posts are already cached, the list keeps its previous rows.
		if (_boardContentsCount == 0)
		{
			uiBoardScroll.UpdateTotalCount(0);
			uiBoardScroll.UpdateCurrentPosition();
			uiBoardScroll.UpdateItemCallback();

			SendReadBoardContents(-1);
		}
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnBoardNetworkEvent -= OnEventReadBoardContents;
		EventGenerator.instance.OnBoardNetworkEvent -= OnEventLikeBoardContent;
		EventGenerator.instance.OnBoardNetworkEvent -= OnEventReportBoardContent;
		EventGenerator.instance.OnBoardNetworkEvent -= OnEventDeleteBoardContent;
	}

	protected override void OnDestroy()
	{

	}

	#endregion

	public void SetTabPageData(BoardBaseGUI ownerBoardGUI, string boardCode)
	{
		_ownerBoardGUI = ownerBoardGUI;
		_boardCode = boardCode;
	}

	/// <summary>
	/// Scrolls so that topItemIndex becomes the first visible row. Does nothing while the list is
	/// inactive in the hierarchy.
	/// </summary>
	public void SelectTopItem(int topItemIndex)
	{
		if (false == uiBoardScroll.gameObject.activeInHierarchy)
			return;

		//when not moved, update current in screen.
		if (false == uiBoardScroll.ScrollMoveFirstAtIndex(topItemIndex))
			uiBoardScroll.UpdateItemCallback();
	}

	/// <summary>
	/// Sends no request. It sets the pending top index to the best-content count and replays the
	/// read-success handler, so the list recounts and scrolls there; for example, 3 best posts puts
	/// row 3 at the top.
	/// </summary>
	public void UpdateNewRegisteredBoardContents()
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_newTopItemIndex = _ownerBoardGUI.boardContentManager.GetBestContentCount(_boardCode);
		OnEventReadBoardContents(BoardNetworkEventType.ReadBoardContentsSucceeded, ErrorCodes.SUCCESS);
	}

	/// <summary>
	/// Fills the row at index. Example: 10 posts loaded and a next id present gives rows 0–9 as
	/// posts, row 10 as read more, and index 11 or above (or an invalid index) hidden.
	/// </summary>
	private void OnScrollViewChanged(UIListItem item, int index)
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		BoardListItem slotGUI = item.Target.GetComponent<BoardListItem>();

		bool existReadMore = _ownerBoardGUI.boardContentManager.GetNextBoardContentId(_boardCode) != -1;

		//can't set more data. disable item renderder.
		if (Global.IsInvalidValue(index) || index >= _boardContentsCount + (existReadMore ? 1 : 0))
		{
			slotGUI.gameObject.SetActive(false);
			return;
		}

		slotGUI.gameObject.SetActive(true);

		//update with 'index'.
		if (index < _boardContentsCount)
		{
			BoardBaseContent content = _ownerBoardGUI.boardContentManager.GetBoardContentAt(_boardCode, index);

			slotGUI.SetItemData(this, content);
		}
		else //(boardcontent excute count == index) : that Read More.
		{
			slotGUI.SetItemDataAsReadMore(this);
		}
	}

	/// <summary>
	/// A nextBoardContentId of -1 asks for the first page; any other value continues paging from
	/// that id.
	/// </summary>
	public void SendReadBoardContents(long nextBoardContentId)
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_ownerBoardGUI.SendReadBoardContents(_boardCode, nextBoardContentId);
	}

	public void SendLikeBoardContent(long boardContentId)
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_ownerBoardGUI.SendLikeBoardContent(_boardCode, boardContentId);
	}

	public void SendReportBoardContent(long boardContentId, BoardLike reportType)
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_ownerBoardGUI.SendReportBoardContent(_boardCode, boardContentId, reportType);
	}

	public void SendDeleteBoardContent(long boardContentId)
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		_ownerBoardGUI.SendDeleteBoardContent(_boardCode, boardContentId);
	}

	/// <summary>
	/// Returns without sending when the manager has no next id (-1), so the read-more row cannot
	/// request past the last page.
	/// </summary>
	public void SendReadMore()
	{
		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		long nextBoardContentId = _ownerBoardGUI.boardContentManager.GetNextBoardContentId(_boardCode);
		if (nextBoardContentId == -1)
			return;

		SendReadBoardContents(nextBoardContentId);
	}

	/// <summary>
	/// On success the total is recomputed from the manager rather than incremented, since the event
	/// can arrive more than once. A pending top index takes precedence over keeping the current
	/// scroll position.
	/// </summary>
	private void OnEventReadBoardContents(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != BoardNetworkEventType.ReadBoardContentsSucceeded &&
			eventType != BoardNetworkEventType.ReadBoardContentsFailed)
			return;

		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		if (eventType == BoardNetworkEventType.ReadBoardContentsSucceeded)
		{
			_boardContentsCount = _ownerBoardGUI.boardContentManager.GetCount(_boardCode);

			bool existReadMore = _ownerBoardGUI.boardContentManager.GetNextBoardContentId(_boardCode) != -1;

			//NOTICE : There are repeating events, so you logicall check and update.
			uiBoardScroll.UpdateTotalCount(_boardContentsCount + (existReadMore ? 1 : 0));

			if (_newTopItemIndex >= 0)
			{
				SelectTopItem(_newTopItemIndex);
				_newTopItemIndex = -1;
			}
			else
			{
				uiBoardScroll.UpdateCurrentPosition();
				uiBoardScroll.UpdateItemCallback();
			}
		}
		else
		{
			// A failure shows a server message under the read key and leaves the list unchanged.
			AlarmManager.instance.AlarmServerMessage("READ_DUNGEON_BOARD", errorCode, string.Empty, null);
		}
	}

	private void OnEventLikeBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != BoardNetworkEventType.LikeBoardContentSucceeded &&
			eventType != BoardNetworkEventType.LikeBoardContentFailed)
			return;

		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		// A like changes only row contents, so the visible rows are refreshed and the count is
		// left alone.
		if (eventType == BoardNetworkEventType.LikeBoardContentSucceeded)
		{
			//NOTICE : There are repeating events, so you logicall check and update.
			uiBoardScroll.UpdateItemCallback();
		}
		else
		{
			// Already-liked and cannot-like errors show a client-side message; every other error
			// shows the server message.
			if (errorCode == ErrorCodes.ERROR_BOARD_ALREADY_LIKEIT || errorCode == ErrorCodes.ERROR_BOARD_CANNOT_LIKEIT)
			{
				AlarmManager.instance.AlarmClientMessage(errorCode, null);
			}
			else
				AlarmManager.instance.AlarmServerMessage("LIKEIT_DUNGEON_BOARD", errorCode, string.Empty, null);
		}
	}

	private void OnEventReportBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != BoardNetworkEventType.ReportBoardContentSucceeded &&
			eventType != BoardNetworkEventType.ReportBoardContentFailed)
			return;

		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		// A failed report shows no message here.
		if (eventType == BoardNetworkEventType.ReportBoardContentSucceeded)
		{
			uiBoardScroll.UpdateItemCallback();
		}
	}

	private void OnEventDeleteBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType != BoardNetworkEventType.DeleteBoardContentSucceeded &&
			eventType != BoardNetworkEventType.DeleteBoardContentFailed)
			return;

		if (_ownerBoardGUI == null || string.IsNullOrEmpty(_boardCode))
			return;

		// A delete lowers the count, so the count, the read-more row and the scroll position are
		// all recomputed before the rows are refreshed.
		if (eventType == BoardNetworkEventType.DeleteBoardContentSucceeded)
		{
			_boardContentsCount = _ownerBoardGUI.boardContentManager.GetCount(_boardCode);

			bool existReadMore = _ownerBoardGUI.boardContentManager.GetNextBoardContentId(_boardCode) != -1;

			//NOTICE : There are repeating events, so you logicall check and update.
			uiBoardScroll.UpdateTotalCount(_boardContentsCount + (existReadMore ? 1 : 0));
			uiBoardScroll.UpdateCurrentPosition();
			uiBoardScroll.UpdateItemCallback();
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("DEL_DUNGEON_BOARD", errorCode, string.Empty, null);
		}
	}
}
