/*
 * Shows one scrolling list of PVP battle history entries for a single view type, drawn from
 * PVPBattleHistoryManager. OpenWindow stores the view type before the base window opens. On each
 * enable, the count for that type sets the empty-state label and the scroll view's total, and the
 * scroll view calls back once per visible row to fill it. Filled rows are queued and a coroutine
 * refreshes their creature icons one per frame. ResetScrollPosition and ClearViewData raise a flag
 * so the list returns to its start on the next enable if it cannot be done at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPBattleHistoryListTabPage : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiBattleHistoryScroll;

	[SerializeField]
	private UILabel uiBattleHistoryEmpty;

	private int _battleHistoryItemCount;

	/// <summary>
	/// Stays Max until OpenWindow supplies a real type.
	/// </summary>
	private PVPBattleType _viewType = PVPBattleType.Max;

	private List<PVPBattleHistoryListItem> _battleHistoryListItems = new List<PVPBattleHistoryListItem>();

	/// <summary>
	/// Starts true so the first enable scrolls to the start; cleared once a reset has been applied.
	/// </summary>
	private bool _isNeedToResetScrollPosition = true;

	public PVPBattleType viewType
	{
		get
		{
			return this._viewType;
		}
	}

	protected override void Awake()
	{
		WidgetGUIPrefabs wIndow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// Registers OnScrollViewChanged as the row-filling callback, using the list item prefab
		// held by the shared prefab window; the total count starts at zero and is set on every
		// enable.
		this.uiBattleHistoryScroll.Init(0, new UIScrollView2.ChangeIndexDelegate(this.OnScrollViewChanged), wIndow.pvpBattleHistoryListItem.gameObject, -1);
	}

	protected override void OnEnable()
	{
		// Read on every enable so history fetched since the last showing is counted; the icon
		// queue is emptied because it refers to the previous content.
		this._battleHistoryItemCount = PVPBattleHistoryManager.instance.GetCount(this._viewType);
		this._battleHistoryListItems.Clear();
		if (this._battleHistoryItemCount == 0)
		{
			this.uiBattleHistoryEmpty.gameObject.SetActive(true);
			// Only the two offense types get offense wording; every other type, Max included, gets
			// the defense text.
			if (this._viewType == PVPBattleType.AllOffense || this._viewType == PVPBattleType.OnlyRevengeOffense)
			{
				this.uiBattleHistoryEmpty.text = StringTableManager.GetString(UIText.PVPOffenseHistoryEmpty);
			}
			else
			{
				this.uiBattleHistoryEmpty.text = StringTableManager.GetString(UIText.PVPDefenseHistoryEmpty);
			}
		}
		else
		{
			this.uiBattleHistoryEmpty.gameObject.SetActive(false);
		}
		this.uiBattleHistoryScroll.UpdateTotalCount(this._battleHistoryItemCount);
		bool needsItemUpdate = true;
		if (this._isNeedToResetScrollPosition)
		{
			// When ResetPosition returns true, the explicit row refresh below is skipped;
			// otherwise the rows are refreshed directly.
			needsItemUpdate = !this.uiBattleHistoryScroll.ResetPosition();
			this._isNeedToResetScrollPosition = false;
		}
		if (needsItemUpdate)
		{
			this.uiBattleHistoryScroll.UpdateItemCallback();
		}
		this.uiBattleHistoryScroll.UpdateScrollbars();
	}

	protected override void OnDisable()
	{
	}

	protected override void OnDestroy()
	{
	}

	public void OpenWindow(PVPBattleType type)
	{
		this._viewType = type;
		base.OpenWindow();
	}

	public void ResetScrollPosition()
	{
		this._isNeedToResetScrollPosition = true;
		// The reset is applied now only while the list is visible; otherwise the flag defers it to
		// OnEnable.
		if (this.uiBattleHistoryScroll.gameObject.activeInHierarchy)
		{
			if (!this.uiBattleHistoryScroll.ResetPosition())
			{
				this.uiBattleHistoryScroll.UpdateItemCallback();
			}
			this._isNeedToResetScrollPosition = false;
		}
	}

	public void ClearViewData()
	{
		// Clears data from every pooled row so none keeps showing old history.
		foreach (UIListItem current in this.uiBattleHistoryScroll.listItems)
		{
			PVPBattleHistoryListItem component = current.Target.GetComponent<PVPBattleHistoryListItem>();
			if (component != null)
			{
				component.UnsetItemData();
			}
		}
		this._isNeedToResetScrollPosition = true;
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		PVPBattleHistoryListItem component = item.Target.GetComponent<PVPBattleHistoryListItem>();
		// Rows past the data are hidden, e.g. with a count of 3, index 3 hides its row.
		if (Global.IsInvalidValue(index) || index >= this._battleHistoryItemCount)
		{
			component.gameObject.SetActive(false);
			return;
		}
		component.gameObject.SetActive(true);
		component.SetItemData(this._viewType, index, false);
		// Remove followed by Add moves a reused row to the end of the queue without duplicating
		// it, so its icons update once.
		this._battleHistoryListItems.Remove(component);
		this._battleHistoryListItems.Add(component);
		// Restarting lets a burst of callbacks in one frame share a single run, which waits one
		// frame before starting.
		base.StopCoroutine("CoScrollViewChanged");
		base.StartCoroutine("CoScrollViewChanged");
	}

	private IEnumerator CoScrollViewChanged()
	{
		yield return null;
		while (this._battleHistoryListItems.Count > 0)
		{
			// One row per frame spreads the icon work over several frames.
			this._battleHistoryListItems[0].UpdateCreatureIcons();
			this._battleHistoryListItems.RemoveAt(0);
			yield return null;
		}
		yield break;
	}
}
