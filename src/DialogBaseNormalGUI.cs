/*
 * Text-only dialogue panel. For each entry it resolves an icon name: from the lord's data when the
 * id is a lord table id, otherwise from an owned creature matching the id, and otherwise from the
 * entry's sprite name.
 */
using UnityEngine;

public class DialogBaseNormalGUI : DialogBaseGUI
{	
	#region System

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}
	#endregion System

	public override void ShowTextAsContentData(DialogContentData data)
	{
		string iconName = null;

		if (GameRule.instance.IsLordTableID(data.CreatureID) == true)
		{
			iconName = LordUserManager.instance.lordData.iconName;
		}
		else
		{
			InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(data.CreatureID);
			if (creatureData == null)
				iconName = data.spriteName;
			else
				iconName = creatureData.iconName;
		}
	}
}
