using UnityEngine;

/// <summary>
/// One equipment of the equipment dictionary: its name, and the mark of equipment the player has
/// ever owned.
/// </summary>
public class EquipmentDictionaryElement : MonoBehaviour
{
#pragma warning disable 649
	[SerializeField] private UILabel uiName;
	[SerializeField] private GameObject uiOwnedMark;
#pragma warning restore 649

	public void UpdateElement(EquipTable equipTable)
	{
		uiName.text = equipTable.equipName;
		uiOwnedMark.SetActive(EquipmentDictionaryManager.instance.isContain(equipTable.equipId));
	}
}
