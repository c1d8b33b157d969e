using UnityEngine;

/// <summary>
/// The ranking tab of the PVP window. Its view buttons (one per PVPRankType, in that order) pick
/// the whole, friend or past ranking; the page's notice follows the view shown. A view's list is
/// asked of the server when the page holds none (the PVP window clears them to refresh), and shown
/// when the answer comes.
/// </summary>
public class PVPRankingTabPage : PVPSubTabPage
{
	[SerializeField]
	private UILabel uiNotice;
	[SerializeField]
	private SpriteOnOff[] uiViewButtons;
	[SerializeField]
	private UIScrollView2 uiRankingScroll;

	private PVPRankType viewType = PVPRankType.WholeRanking;
	private bool _isScrollInit = false;

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < uiViewButtons.Length; i++)
			UIEventListener.Get(uiViewButtons[i].gameObject).onClick += OnViewButton;
	}

	public override void InitUI()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiRankingScroll.Init(0, OnScrollViewChanged, prefabs.pvpRankingListItem.gameObject);
		_isScrollInit = true;
		base.InitUI();
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetRanking;
		ShowView();
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetRanking;
	}

	public void SetNoticeTextByViewType()
	{
		uiNotice.text = StringTableManager.GetString(viewType == PVPRankType.PastRanking ? UIText.PVPPastRankingNotice : UIText.PVPNotice);
	}

	public override void RefreshUI()
	{
		if (!_isScrollInit)
			return;

		uiRankingScroll.UpdateTotalCount(PVPUserRankManager.instance.GetCount(viewType));
		if (!uiRankingScroll.ResetPosition())
			uiRankingScroll.UpdateItemCallback();
	}

	/// <summary>
	/// Shows the view's list, asking for its first page when none is held.
	/// </summary>
	private void ShowView()
	{
		RefreshUI();
		if (PVPUserRankManager.instance.GetCount(viewType) > 0)
			return;

		switch (viewType)
		{
		case PVPRankType.WholeRanking:
			NetworkManager.instance.SendGetPVPWholeRanking(0);
			break;
		case PVPRankType.FriendRanking:
			NetworkManager.instance.SendGetPVPFriendRanking();
			break;
		case PVPRankType.PastRanking:
			NetworkManager.instance.SendGetPVPPastRanking(0);
			break;
		}
	}

	private void OnViewButton(GameObject go)
	{
		int index = System.Array.FindIndex(uiViewButtons, button => button.gameObject == go);
		if (index < 0)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		viewType = (PVPRankType)index;
		for (int i = 0; i < uiViewButtons.Length; i++)
			uiViewButtons[i].state = i == index ? ButtonState.On : ButtonState.Off;
		SetNoticeTextByViewType();
		ShowView();
	}

	private void OnEventGetRanking(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		if (eventType == PVPNetworkEventType.GetRankingSucceeded)
		{
			RefreshUI();
		}
		else if (eventType == PVPNetworkEventType.GetRankingFailed)
		{
			if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
				EventGenerator.instance.UpdatePVPCheckTime();
			else
				AlarmManager.instance.AlarmServerMessage(viewType == PVPRankType.WholeRanking ? "GET_WHOLE_RANKING_PVP" :
					viewType == PVPRankType.FriendRanking ? "GET_FRIEND_RANKING_INFO_PVP" : "GET_PREVIOUS_RANKING_PVP", errorCode);
		}
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		item.Target.GetComponent<PVPRankingListItem>().SetItemData(viewType, index);
	}
}
