/*
 * Fills the shared compose check popup for a divert. Once the base class has recorded its
 * arguments, SetDivertInfo shows the given piece, the cost item with its count, and the resulting
 * piece, which it looks up by table id.
 */
using UnityEngine;

/// <summary>
/// The divert check popup's logic: the piece given, the cost item with its count and the piece it
/// becomes.
/// </summary>
public class EquipmentDivertCheckPopup : EquipmentComposeCheckLogicBase
{
	void Awake()
	{
		// The popup GUI sits on the same GameObject, and SetDivertInfo writes its labels.
		checkPopupGUI = GetComponent<EquipmentComposeCheckPopupGUI>();
	}

	public override void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID)
	{
		base.SetDivertInfo(baseEquipData, costItemID, costCount, resultEquipTableID);
		EquipTable result = EquipTableManager.GetData(resultEquipTableID);
		baseEquipIcon.UpdateDisplay(baseEquipData);
		// A divert takes no material piece, only the cost item.
		materialEquipIcon.gameObject.SetActive(false);
		materialItemIcon.UpdateDisplay(InventoryItemManager.instance.GetItem(costItemID));
		materialItemIcon.UpdateDisplayAtCount(costCount);
		resultEquipIcon.UpdateDisplay(result);
		checkPopupGUI.titleLabel.text = StringTableManager.GetString(ClientMessage.EquipDivertConfirmTitle);
		checkPopupGUI.explainLabel.text = StringTableManager.GetString(ClientMessage.EquipDivertConfirm);
		// Shows only the number, for example 3.
		checkPopupGUI.meterialLabel.text = costCount.ToString();
		checkPopupGUI.resultLabel.text = EquipmentStringManager.EquipmentNameWithGradeState(result);
	}
}
