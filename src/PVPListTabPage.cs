using UnityEngine;

/// <summary>
/// A tab page of the PVP window that lists its rows in a scroll: the scroll takes its row prefab when the window sets
/// the page up, and shows the rows again on each enable and refresh.
/// </summary>
public abstract class PVPListTabPage : PVPSubTabPage
{
	[SerializeField]
	private UIScrollView2 uiListScroll;

	protected bool _isScrollInit = false;

	/// <summary>The row prefab among the widget prefabs.</summary>
	protected abstract MonoBehaviour GetListItemPrefab(WidgetGUIPrefabs prefabs);

	/// <summary>The number of rows to show.</summary>
	protected abstract int listCount { get; }

	protected abstract void OnScrollViewChanged(UIListItem item, int index);

	public override void InitUI()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiListScroll.Init(0, OnScrollViewChanged, GetListItemPrefab(prefabs).gameObject);
		_isScrollInit = true;
		base.InitUI();
	}

	protected override void OnEnable()
	{
		RefreshUI();
	}

	public override void RefreshUI()
	{
		if (!_isScrollInit)
			return;

		uiListScroll.UpdateTotalCount(listCount);
		if (!uiListScroll.ResetPosition())
			uiListScroll.UpdateItemCallback();
	}
}
