/*
 * Dialogue panel that shows a creature icon beside the text, taking both the atlas lookup and the
 * sprite from the entry's sprite name.
 */
using UnityEngine;

public class DialogBattleGUI : DialogBaseGUI
{	
	[SerializeField]
	private UISprite _uiCreatureIcon;

	#region Field & Property
	private UISprite uiCreatureIcon
	{
		get { return _uiCreatureIcon; }
	}
	#endregion
	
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
		// An empty sprite name or "-1" hides the icon and returns without touching the atlas or
		// sprite.
		if (string.IsNullOrEmpty(data.spriteName) || data.spriteName.Equals("-1"))
		{
			uiCreatureIcon.gameObject.SetActive(false);
			return;
		}

		string iconName = null;

		// A lord table id takes its icon name from the lord's data. Otherwise the name comes from
		// an owned creature matching the id, and failing that from the entry's sprite name.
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

		uiCreatureIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.spriteName);
		uiCreatureIcon.spriteName = data.spriteName;
		uiCreatureIcon.gameObject.SetActive(true);
	}
}
