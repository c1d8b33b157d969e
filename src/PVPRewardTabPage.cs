using UnityEngine;

/// <summary>
/// The reward tab of the PVP window: the PvP rewards of the reward table (PvpRewardManager), one
/// PVPRewardListItem each.
/// </summary>
public class PVPRewardTabPage : PVPListTabPage
{
	protected override MonoBehaviour GetListItemPrefab(WidgetGUIPrefabs prefabs)
	{
		return prefabs.pvpRewardListItem;
	}

	protected override int listCount
	{
		get { return PvpRewardManager.instance.data.Length; }
	}

	protected override void OnScrollViewChanged(UIListItem item, int index)
	{
		item.Target.GetComponent<PVPRewardListItem>().SetItemData(PvpRewardManager.GetDataAtIndex(index));
	}
}
