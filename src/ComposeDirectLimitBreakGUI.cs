using UnityEngine;

/// <summary>
/// The direction of a hero's limit break: the hero's portrait and name with its new limit level
/// out of the most it can reach.
/// </summary>
public class ComposeDirectLimitBreakGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UISprite uiPortrait;
	[SerializeField]
	private UILabel uiLevelLabel;

	public void SetDirect(long instanceID, int currentLevel, int maxLevel)
	{
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceID);
		uiNameLabel.text = creature == null ? string.Empty : creature.name;
		if (creature != null)
			ComposeDirectPortrait.Show(uiPortrait, creature.dataId);
		uiLevelLabel.text = string.Format("{0}/{1}", currentLevel, maxLevel);
	}
}
