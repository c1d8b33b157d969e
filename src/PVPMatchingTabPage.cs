using UnityEngine;

/// <summary>
/// The matching tab of the PVP window: the rivals the last matching gave (PVPManager.myMatchingPVPTeams), one row
/// each with its start button. The window refreshes the page when the matching's answer comes.
/// </summary>
public class PVPMatchingTabPage : PVPSubTabPage
{
	[SerializeField]
	private UIScrollView2 uiMatchingScroll;
	[SerializeField]
	private UILabel uiMatchingEmpty;

	private bool _isScrollInit = false;

	public override void InitUI()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiMatchingScroll.Init(0, OnScrollViewChanged, prefabs.pvpMatchingListItem.gameObject);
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

		int count = PVPManager.instance.myMatchingPVPTeams.Count;
		uiMatchingEmpty.gameObject.SetActive(count == 0);
		uiMatchingScroll.UpdateTotalCount(count);
		if (!uiMatchingScroll.ResetPosition())
			uiMatchingScroll.UpdateItemCallback();
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		item.Target.GetComponent<PVPMatchingListItem>().SetItemData(index);
	}
}
