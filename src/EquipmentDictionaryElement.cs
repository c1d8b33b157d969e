using UnityEngine;

/// <summary>
/// One equipment of the equipment dictionary: its name, and the mark of equipment the player has
/// ever owned.
/// </summary>
public class EquipmentDictionaryElement : MonoBehaviour
{
	[SerializeField]
	private UILabel uiName;
	[SerializeField]
	private GameObject uiOwnedMark;

	public void UpdateElement(EquipTable equipTable)
	{
		uiName.text = equipTable.equipName;
		uiOwnedMark.SetActive(EquipmentDictionaryManager.instance.isContain(equipTable.equipId));
	}
}
