/*
 * Hosts the offense and defense history lists as two tabs, with a checkbox that narrows the open
 * list to revenge battles. Index 0 of the button and page arrays is offense and index 1 is
 * defense, and the two arrays are indexed in parallel. On enable the page subscribes to PVP
 * network events. If the manager holds no history, it closes both lists and requests the history
 * from the server. When the fetch succeeds, or at once if data already exists, the remembered tab
 * is opened with a view type built from the tab index and the checkbox state. A failure either
 * updates the check time or shows a server alarm.
 */
using UnityEngine;

public class PVPBattleHistoryTabPage : PVPSubTabPage
{
	[SerializeField]
	private SpriteOnOff uiShowOnlyRevengeCheckBox;

	[SerializeField]
	private UILabel uiNoticeLabel;

	[SerializeField]
	private SpriteOnOff[] uiTabButton = new SpriteOnOff[2];

	[SerializeField]
	private PVPBattleHistoryListTabPage[] uiTabPages = new PVPBattleHistoryListTabPage[2];

	/// <summary>
	/// -1 means no tab; Awake sets 0 through InitTabs.
	/// </summary>
	private int _selectedTabIndex = -1;

	public override PVPTabPageType tabPageType
	{
		get
		{
			return PVPTabPageType.BattleHistory;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.InitTabs();
		for (int i = 0; i < this.uiTabButton.Length; i++)
		{
			// All tab buttons share one handler, which finds the pressed tab by comparing game
			// objects.
			UIEventListener.Get(this.uiTabButton[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.OnTabPressed);
		}
		UIEventListener.Get(this.uiShowOnlyRevengeCheckBox.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnShowOnlyRevengeCheckBoxPressed);
		if (this.uiNoticeLabel != null)
		{
			this.uiNoticeLabel.text = StringTableManager.GetString(UIText.PVPBattleHistoryTip);
		}
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnPVPNetworkEvent += new EventGenerator.DelegatePVPNetwork(this.OnEventGetBattleHistory);
		if (PVPBattleHistoryManager.instance.GetCount() == 0)
		{
			// SelectTab(-1) matches no index, so every page closes and every button turns Off. The
			// saved index is then restored so the success event reopens the user's tab instead of
			// staying at -1.
			int previousTabIndex = this._selectedTabIndex;
			this.SelectTab(-1);
			this._selectedTabIndex = previousTabIndex;
			NetworkManager.instance.SendGetPVPBattleHistory();
		}
		else
		{
			// Existing data counts as a successful fetch, so the remembered tab opens without a
			// request.
			this.OnEventGetBattleHistory(PVPNetworkEventType.GetBattleHistorySucceeded, ErrorCodes.SUCCESS);
		}
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPNetworkEvent -= new EventGenerator.DelegatePVPNetwork(this.OnEventGetBattleHistory);
		}
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < this.uiTabButton.Length; i++)
		{
			if (this.uiTabButton[i] != null)
			{
				UIEventListener.Get(this.uiTabButton[i].gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnTabPressed);
			}
		}
		if (this.uiShowOnlyRevengeCheckBox != null)
		{
			UIEventListener.Get(this.uiShowOnlyRevengeCheckBox.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnShowOnlyRevengeCheckBoxPressed);
		}
	}

	protected override void LocalizeDisplayText()
	{
		this.uiTabButton[0].SetLabel(StringTableManager.GetString(UIText.PVPOffense));
		this.uiTabButton[1].SetLabel(StringTableManager.GetString(UIText.PVPDefense));
		this.uiShowOnlyRevengeCheckBox.SetLabel(StringTableManager.GetString(UIText.PVPShowOnlyRevenge));
	}

	public override void DisposeUI()
	{
		for (int i = 0; i < this.uiTabPages.Length; i++)
		{
			if (this.uiTabPages[i] != null)
			{
				this.uiTabPages[i].ClearViewData();
			}
		}
		if (this.uiShowOnlyRevengeCheckBox != null)
		{
			this.uiShowOnlyRevengeCheckBox.state = ButtonState.None;
		}
		// The next showing starts on the offense tab with the checkbox cleared.
		this._selectedTabIndex = 0;
	}

	public override void RefreshUI()
	{
		for (int i = 0; i < this.uiTabPages.Length; i++)
		{
			// Each page resets at once if visible, otherwise on its next enable.
			this.uiTabPages[i].ResetScrollPosition();
		}
	}

	private void InitTabs()
	{
		if (this.uiShowOnlyRevengeCheckBox != null)
		{
			this.uiShowOnlyRevengeCheckBox.state = ButtonState.None;
		}
		this._selectedTabIndex = 0;
	}

	private void SelectTab(int index)
	{
		this._selectedTabIndex = index;
		for (int i = 0; i < this.uiTabButton.Length; i++)
		{
			if (i == this._selectedTabIndex)
			{
				this.uiTabButton[i].state = ButtonState.On;
				// Runs after _selectedTabIndex is updated, because GetTabPageViewType reads it.
				this.uiTabPages[i].OpenWindow(this.GetTabPageViewType());
			}
			else
			{
				this.uiTabButton[i].state = ButtonState.Off;
				this.uiTabPages[i].CloseWindow();
			}
		}
	}

	private PVPBattleType GetTabPageViewType()
	{
		if (this._selectedTabIndex == 0)
		{
			// Any state other than None counts as checked, e.g. tab 0 with On gives
			// OnlyRevengeOffense.
			return (this.uiShowOnlyRevengeCheckBox.state != ButtonState.None) ? PVPBattleType.OnlyRevengeOffense : PVPBattleType.AllOffense;
		}
		if (this._selectedTabIndex == 1)
		{
			return (this.uiShowOnlyRevengeCheckBox.state != ButtonState.None) ? PVPBattleType.OnlyRevengeDefense : PVPBattleType.AllDefense;
		}
		// Reached for -1 or any other index.
		return PVPBattleType.Max;
	}

	private void OnTabPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		for (int i = 0; i < this.uiTabButton.Length; i++)
		{
			if (this.uiTabButton[i].gameObject == go)
			{
				this.SelectTab(i);
				break;
			}
		}
	}

	public void OnShowOnlyRevengeCheckBoxPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		this.uiShowOnlyRevengeCheckBox.state = ((this.uiShowOnlyRevengeCheckBox.state == ButtonState.None) ? ButtonState.On : ButtonState.None);
		if (this._selectedTabIndex >= 0 && this._selectedTabIndex < this.uiTabButton.Length)
		{
			// The open page is closed and reopened so OpenWindow hands it the new filtered view
			// type.
			this.uiTabPages[this._selectedTabIndex].CloseWindow();
			this.uiTabPages[this._selectedTabIndex].OpenWindow(this.GetTabPageViewType());
		}
		// Both pages reset scrolling because the filter changes their content; the hidden page
		// defers the reset to its next enable.
		for (int i = 0; i < this.uiTabPages.Length; i++)
		{
			this.uiTabPages[i].ResetScrollPosition();
		}
	}

	private void OnEventGetBattleHistory(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		// The handler receives every PVP network event, so events unrelated to battle history are
		// ignored.
		if (eventType != PVPNetworkEventType.GetBattleHistorySucceeded && eventType != PVPNetworkEventType.GetBattleHistoryFailed)
		{
			return;
		}
		if (eventType == PVPNetworkEventType.GetBattleHistorySucceeded)
		{
			// After the empty-data path in OnEnable, this is the tab index saved before
			// SelectTab(-1).
			this.SelectTab(this._selectedTabIndex);
		}
		else if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
		{
			// The check-time error is passed to EventGenerator instead of raising an alarm.
			EventGenerator.instance.UpdatePVPCheckTime();
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("GET_MATCHING_HISTORY_PVP", errorCode, string.Empty, (MessageBoxData.DelegateResultHanlder)null, false);
		}
	}
}
