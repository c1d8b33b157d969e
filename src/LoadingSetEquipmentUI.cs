/*
 * Fills a loading-screen panel with a randomly chosen three-piece equipment set. UpdateDisplay
 * first builds three icons once. It then picks a set group, limited by the highest creature grade
 * the player owns, and shows its name, precondition text and icon, its two- and three-piece
 * bonuses, and its weapon, shield and accessory. If no set qualifies, the labels are blanked and
 * the icons hidden. The icons belong to this component and are destroyed with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingSetEquipmentUI : MonoBehaviour
{
	[SerializeField]
	GameObject		uiEquipSetIconParent = null;
	[SerializeField]
	UILabel			uiEquipSetTitle = null;
	[SerializeField]
	UILabel[]		uiEquipSetEffectTitle = null;
	[SerializeField]
	UILabel[]		uiEquipSetEffectDesc = null;
	[SerializeField]
	UILabel			uiEquipSetCondition = null;
	[SerializeField]
	UISprite		uiEquipCondeitionJobType = null;
	[SerializeField]
	UILabel			uiTitle = null;

	/// <summary>
	/// Filled once by CreateIcons with exactly three icons: index 0 shows the weapon, 1 the shield
	/// and 2 the accessory.
	/// </summary>
	List<PortraitIconAsEquip>	uiEquipSetIcons = new List<PortraitIconAsEquip>();
	/// <summary>
	/// Only the x spacing is used. At 125 the icons sit at local x 0, 125 and 250 under
	/// uiEquipSetIconParent.
	/// </summary>
	public	Vector3		gapPositionEquipSetIcon = new Vector3(125.0f, 0, 0);

	void Awake()
	{
		this.uiTitle.text = StringTableManager.GetString(UIText.LoadingSetEquipmentTitle);

		// Every effect title gets the same text. Only the descriptions differ per bonus.
		for(int	i = 0;i < uiEquipSetEffectTitle.Length; ++i)
		{
			uiEquipSetEffectTitle[i].text = StringTableManager.GetString(UIText.EquipSetEffect);
		}
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	// Use this for initialization
	void Start()
	{
	}
	void OnDestroy()
	{
		// An icon already destroyed along with its parent compares equal to null under Unity's
		// overloaded operator, so it is skipped.
		for(int i = 0;i < uiEquipSetIcons.Count; ++i)
		{
			if(uiEquipSetIcons[i] != null)
				UtilFunc.Destroy(uiEquipSetIcons[i].gameObject);
		}
	}
	public void UpdateDisplay()
	{
		// The order matters because RandomSetEquipment indexes uiEquipSetIcons[0..2] directly and
		// needs the icons to exist.
		CreateIcons();

		RandomSetEquipment();
	}
	void CreateIcons()
	{
		// Repeated UpdateDisplay calls reuse the existing icons and only refresh their content.
		if(this.uiEquipSetIcons.Count != 0)
			return;

		WidgetGUIPrefabs		prefabsWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsEquip		iconPrefab = prefabsWindow.equipIconPrefab;
		Vector3					pos = Vector3.zero;

		for(int i = 0;i < 3; ++i)
		{
			PortraitIconAsEquip		icon = UnityEngine.Object.Instantiate(iconPrefab) as PortraitIconAsEquip;
			UtilFunc.SetTransform(icon.gameObject, uiEquipSetIconParent.transform, iconPrefab.transform);

			// For i = 2 with the default gap, pos.x = 125 * 2 = 250.
			pos.x = gapPositionEquipSetIcon.x * i;
			icon.transform.localPosition = pos;
			icon.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			icon.gameObject.SetActive(true);

			this.uiEquipSetIcons.Add(icon);
		}
	}

	int		SelectSetGroupID()
	{
		///일단 갖고 있는 가장 강한 증폭이의 등급을 검출한다.
		///등급이랑 세트 갯수가 3인것 중에서 램덤하게 가져온다. 

		int		maxGrade = 0;

		// With an empty inventory maxGrade stays 0, so only sets whose itemGrade is 0 or lower can
		// qualify.
		for(int i = 0;i < InventoryCreatureManager.instance.count; ++i)
		{
			InventoryCreatureData		invenData = InventoryCreatureManager.instance.GetItem(i);
			if(maxGrade < invenData.grade)
				maxGrade = invenData.grade;
		}

		List<int>		lstSetGroupID = new List<int>();
		for(int i = 0;i < SetItemTableManager.instance.data.Length; ++i)
		{
			SetItemTable		setItemTable = SetItemTableManager.instance.data[i];
			if(setItemTable.equipType != (byte)EquipType.Set)
				continue;
			if(GameRule.isLoadingHideEquipmentSet(setItemTable.setgroupid) == true)
				continue;

			// A set qualifies when it is a Set-type entry, is not hidden on loading, is no higher
			// in grade than the strongest owned creature, and has exactly three pieces.
			if(setItemTable.itemGrade <= maxGrade && setItemTable.setitemNum == 3)
				lstSetGroupID.Add(setItemTable.setgroupid);
		}

		// The -1 is passed on to GetDataByIdAndCount. The blanking branch in RandomSetEquipment
		// runs only when that lookup returns null.
		if(lstSetGroupID.Count == 0)
			return -1;

		// With three candidates, the arguments passed are 0 and 2.
		int		index = UtilFunc.RandomRange(0, lstSetGroupID.Count - 1);
		int		selectedSetGroupID = lstSetGroupID[index];

		lstSetGroupID.Clear();

		return selectedSetGroupID;
	}

	void RandomSetEquipment()
	{
		int		selectSetGroupID = SelectSetGroupID();
		// The count 3 selects the table row for the full three-piece set of the chosen group.
		SetItemTable		setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(selectSetGroupID, 3);
		if(setItemTable == null)
		{
			this.uiEquipSetTitle.text = string.Empty;
			this.uiEquipSetCondition.text = string.Empty;
			this.uiEquipCondeitionJobType.gameObject.SetActive(false);
			this.uiEquipSetEffectDesc[0].text = string.Empty;
			this.uiEquipSetEffectDesc[1].text = string.Empty;
			uiEquipSetIcons[0].gameObject.SetActive(false);
			uiEquipSetIcons[1].gameObject.SetActive(false);
			uiEquipSetIcons[2].gameObject.SetActive(false);

			return;
		}

		this.uiEquipSetTitle.text = setItemTable.setName;

		// setPreconditionid is read as an EffectConditionType, so the switch below decides which
		// combat-type sprite accompanies the condition text.
		EffectConditionType		effectConditionType = (EffectConditionType)setItemTable.setPreconditionid;

		this.uiEquipSetCondition.text = Global.IsValidValue(setItemTable.setPreconditionText) ? setItemTable.setPreconditionText : string.Empty;
		// The sprite is hidden first, so any condition not handled in the switch leaves no stale
		// sprite from an earlier call.
		this.uiEquipCondeitionJobType.gameObject.SetActive(false);
		switch(effectConditionType)
		{
		case EffectConditionType.CasterCombatTypeIsBalance:
			this.uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Balance);
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;
		case EffectConditionType.CasterCombatTypeIsOffense:
			this.uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Offense);
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;
		case EffectConditionType.CasterCombatTypeIsDefense:
			this.uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Defense);
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;
		case EffectConditionType.CasterCombatTypeIsScope:
			this.uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Scope);
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;
		case EffectConditionType.CasterCombatTypeIsSupport:
			this.uiEquipCondeitionJobType.spriteName = SpriteManager.GetCombatType(CombatType.Support);
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;
		case EffectConditionType.CasterCreature:
			this.uiEquipCondeitionJobType.spriteName = "UI_Battle_02_0106";
			this.uiEquipCondeitionJobType.gameObject.SetActive(true);
			break;

		}

		// Two calls give the bonus text for wearing two pieces and for wearing all three of the
		// same group.
		this.uiEquipSetEffectDesc[0].text = SetItemTableManager.instance.GetSetBonusString(selectSetGroupID, 2, 0);
		this.uiEquipSetEffectDesc[1].text = SetItemTableManager.instance.GetSetBonusString(selectSetGroupID, 3, 0);

		/// 모양 순서대로 Weapon, Sheild, Accessory
		EquipTable		equiptable = EquipTableManager.GetSetItem(selectSetGroupID, EquipCategory.Weapon, 5);
		// The slot order must match the icon positions: weapon left, shield middle, accessory
		// right. The enchant display is turned off for each slot.
		uiEquipSetIcons[0].UpdateDisplay(equiptable);
		uiEquipSetIcons[0].VisibleEnchant(false);
		equiptable = EquipTableManager.GetSetItem(selectSetGroupID, EquipCategory.Shield, 5);
		uiEquipSetIcons[1].UpdateDisplay(equiptable);
		uiEquipSetIcons[1].VisibleEnchant(false);
		equiptable = EquipTableManager.GetSetItem(selectSetGroupID, EquipCategory.Accessory, 5);
		uiEquipSetIcons[2].UpdateDisplay(equiptable);
		uiEquipSetIcons[2].VisibleEnchant(false);
	}
};
