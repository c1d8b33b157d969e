using UnityEngine;

/// <summary>
/// A row of the guild raid's mercenary window: a creature of the lord's, and whether it is the day's mercenary.
/// </summary>
public class GuildRaidMercenaryListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiNameLabel;

	[SerializeField]
	private GameObject uiSetMark;

	public void SetData(InventoryCreatureData creature, bool isSet)
	{
		uiNameLabel.text = creature.name;
		uiSetMark.SetActive(isSet);
	}
}
