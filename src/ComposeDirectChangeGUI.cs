using UnityEngine;

/// <summary>
/// The direction of a change of a hero (awakening, rebirth): the hero's name with its portraits
/// before and after.
/// </summary>
public abstract class ComposeDirectChangeGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UISprite uiBeforePortrait;
	[SerializeField]
	private UISprite uiAfterPortrait;

	public void SetDirect(long instanceID, int beforeID, int afterID)
	{
		InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceID);
		uiNameLabel.text = creature == null ? string.Empty : creature.name;
		ComposeDirectPortrait.Show(uiBeforePortrait, beforeID);
		ComposeDirectPortrait.Show(uiAfterPortrait, afterID);
	}
}
