using UnityEngine;

/// <summary>
/// The matching tab of the PVP window: the rivals the last matching gave (PVPManager.myMatchingPVPTeams), one row
/// each with its start button. The window refreshes the page when the matching's answer comes.
/// </summary>
public class PVPMatchingTabPage : PVPListTabPage
{
	[SerializeField]
	private UILabel uiMatchingEmpty;

	protected override MonoBehaviour GetListItemPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.pvpMatchingListItem;
	}

	protected override int listCount
	{
		get { return PVPManager.instance.myMatchingPVPTeams.Count; }
	}

	public override void RefreshUI()
	{
		if (_isScrollInit)
			uiMatchingEmpty.gameObject.SetActive(listCount == 0);
		base.RefreshUI();
	}

	protected override void OnScrollViewChanged(UIListItem item, int index)
	{
		item.Target.GetComponent<PVPMatchingListItem>().SetItemData(index);
	}
}
