using UnityEngine;

/// <summary>
/// The reward tab of the PVP window: the PvP rewards of the reward table (PvpRewardManager), one
/// PVPRewardListItem each.
/// </summary>
public class PVPRewardTabPage : PVPSubTabPage
{
	[SerializeField]
	private UIScrollView2 uiRewardScroll;

	private bool _isScrollInit = false;

	public override void InitUI()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiRewardScroll.Init(0, OnScrollViewChanged, prefabs.pvpRewardListItem.gameObject);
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

		uiRewardScroll.UpdateTotalCount(PvpRewardManager.instance.data.Length);
		if (!uiRewardScroll.ResetPosition())
			uiRewardScroll.UpdateItemCallback();
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		item.Target.GetComponent<PVPRewardListItem>().SetItemData(PvpRewardManager.GetDataAtIndex(index));
	}
}
