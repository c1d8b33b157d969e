/*
 * Fills the shared compose check popup for a transcend. Either Set method first lets the base
 * class record its arguments. ShowBase then shows the piece as both input and result, along with
 * the shared texts. Finally, the Set method shows only its own kind of material icon.
 */
using UnityEngine;

/// <summary>
/// The transcend check popup's logic: the piece transcended and its material, another piece or the
/// transcend item of its grade, and the piece again as the result.
/// </summary>
public class EquipmentTranscendCheckPopup : EquipmentComposeCheckLogicBase
{
	void Awake()
	{
		// The popup GUI sits on the same GameObject, and every Set call writes its labels.
		checkPopupGUI = GetComponent<EquipmentComposeCheckPopupGUI>();
	}

	public override void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData)
	{
		base.SetEquipMaterial(baseEquipData, materialEquipData);
		ShowBase(baseEquipData);
		// Each Set method hides the other material icon, so a reused popup never shows both kinds
		// at once.
		materialItemIcon.gameObject.SetActive(false);
		materialEquipIcon.gameObject.SetActive(true);
		materialEquipIcon.UpdateDisplay(materialEquipData);
		checkPopupGUI.meterialLabel.text = EquipmentStringManager.EquipmentNameWithGradeState(materialEquipData);
	}

	public override void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData)
	{
		base.SetItemMaterial(baseEquipData, materialItemData);
		ShowBase(baseEquipData);
		materialEquipIcon.gameObject.SetActive(false);
		materialItemIcon.gameObject.SetActive(true);
		materialItemIcon.UpdateDisplay(materialItemData);
		checkPopupGUI.meterialLabel.text = StringTableManager.GetString(UIText.EquipTranscendMaterialTitle);
	}

	private void ShowBase(InventoryEquipmentData baseEquipData)
	{
		baseEquipIcon.UpdateDisplay(baseEquipData);
		// The result icon reuses the base piece, and only the result label shows what changes.
		resultEquipIcon.UpdateDisplay(baseEquipData);
		checkPopupGUI.titleLabel.text = StringTableManager.GetString(UIText.EquipTranscendPopupTitle);
		checkPopupGUI.explainLabel.text = StringTableManager.GetString(UIText.EquipTranscendCheckDesc);
		// Shows the enchant ceiling before and after: a maxEnchantCount of 10 reads as 10 and 11.
		checkPopupGUI.resultLabel.text = string.Format(StringTableManager.GetString(UIText.EquipTranscendBeforeEnchantMax), baseEquipData.maxEnchantCount, baseEquipData.maxEnchantCount + 1);
	}
}
