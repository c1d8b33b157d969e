/*
 * Binds a soul gear to a portrait icon from either an owned inventory entry or a table row,
 * setting the icon sprite and the enchant label and hiding the set-off marker. Each bind calls the
 * base UpdateDisplay first, then fills the gear fields and the visuals derived from them; the
 * empty reset clears both fields.
 */
using System;
using UnityEngine;

public class PortraitIconAsSoulGear : PortraitIconBase
{
	private enum EnchantLabelType
	{
		Normal = 0,
		Max = 1
	}

	[SerializeField]
	private UILabel[] uiEnchant;

	[SerializeField]
	private GameObject setIconOff;

	/// <summary>
	/// Null for table-only binds, which then show +0.
	/// </summary>
	public InventorySoulGearData invenSoulGear;

	private SoulGearTable soulGearTable;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		if (base.gameObject != null)
		{
			UIEventListener uIEventListener = UIEventListener.Get(base.gameObject);
			// Added here and removed in OnDisable with matching delegates, so each enable cycle
			// leaves exactly one handler pair.
			uIEventListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(uIEventListener.onClick, new UIEventListener.VoidDelegate(OnSelectIcon));
			UIEventListener uIEventListener2 = UIEventListener.Get(base.gameObject);
			uIEventListener2.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(uIEventListener2.onPress, new UIEventListener.BoolDelegate(OnSelectLongTab));
		}
	}

	private void OnDisable()
	{
		if (base.gameObject != null)
		{
			UIEventListener uIEventListener = UIEventListener.Get(base.gameObject);
			uIEventListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(uIEventListener.onClick, new UIEventListener.VoidDelegate(OnSelectIcon));
			UIEventListener uIEventListener2 = UIEventListener.Get(base.gameObject);
			uIEventListener2.onPress = (UIEventListener.BoolDelegate)Delegate.Remove(uIEventListener2.onPress, new UIEventListener.BoolDelegate(OnSelectLongTab));
		}
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	public override void UpdateDisplay()
	{
		base.UpdateDisplay();
		invenSoulGear = null;
		soulGearTable = null;
		UpdateDisplayAtSetOffIcon(false);
	}

	public override void UpdateDisplay(InventoryDataBase item)
	{
		if (item == null)
		{
			UpdateDisplay();
			return;
		}
		base.UpdateDisplay(item);
		// The item must be an InventorySoulGearData; other types leave the field null, and the
		// next line then throws.
		invenSoulGear = (item as InventorySoulGearData);
		soulGearTable = invenSoulGear.data;
		dataID = soulGearTable.soulgearId;
		UpdateDisplayAtSoulGearData();
		UpdateDisplayAtEnchantCount();
		UpdateDisplayAtSetOffIcon(false);
	}

	public override void UpdateDisplay(SoulGearTable data)
	{
		if (data == null)
		{
			UpdateDisplay();
			return;
		}
		base.UpdateDisplay(data);
		invenSoulGear = null;
		soulGearTable = data;
		dataID = soulGearTable.soulgearId;
		UpdateDisplayAtSoulGearData();
		UpdateDisplayAtEnchantCount();
		UpdateDisplayAtSetOffIcon(false);
	}

	private void UpdateDisplayAtSoulGearData()
	{
		// The atlas is found by icon folder and icon name, and the icon name then picks the
		// sprite.
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsSoulGearIcon(soulGearTable.iconFolder, soulGearTable.icon);
		uiCreatureIlust.spriteName = soulGearTable.icon;
	}

	/// <summary>
	/// Picks one of two labels. Table-only binds show +0 on label 0. Counts of 10 or more go on
	/// label 1, so 12 shows +12 there; lower counts go on label 0, so 7 shows +7. At least two
	/// labels are needed.
	/// </summary>
	private void UpdateDisplayAtEnchantCount()
	{
		if (soulGearTable == null || invenSoulGear == null)
		{
			uiEnchant[0].text = "+0";
			((Component)uiEnchant[0]).gameObject.SetActive(true);
			((Component)uiEnchant[1]).gameObject.SetActive(false);
		}
		else if (invenSoulGear.enchantCount >= 10)
		{
			uiEnchant[1].text = string.Format("+{0}", invenSoulGear.enchantCount.ToString());
			((Component)uiEnchant[0]).gameObject.SetActive(false);
			((Component)uiEnchant[1]).gameObject.SetActive(true);
		}
		else
		{
			uiEnchant[0].text = string.Format("+{0}", invenSoulGear.enchantCount.ToString());
			((Component)uiEnchant[0]).gameObject.SetActive(true);
			((Component)uiEnchant[1]).gameObject.SetActive(false);
		}
	}

	public void UpdateDisplayAtSetOffIcon(bool isActive)
	{
		setIconOff.SetActive(isActive);
	}

	public override void HideStatOnOff(bool isActive)
	{
		VisibleEnchant(isActive);
	}

	/// <summary>
	/// Toggles each label's parent so the group hides together without changing which label is
	/// active.
	/// </summary>
	public void VisibleEnchant(bool isShow)
	{
		for (int i = 0; i < uiEnchant.Length; i++)
		{
			((Component)((Component)uiEnchant[i]).transform.parent).gameObject.SetActive(isShow);
		}
	}
}
