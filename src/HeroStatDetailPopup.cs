/*
 * The caller fills the popup by running UpdateDisplay with the hero's data. For each stat it takes
 * a total string and a plus string from StatStringManager. It writes them into two parallel label
 * arrays at the stat's enum number. Each stat touches only its own index, so the order of the
 * SetStat calls does not matter.
 */
using UnityEngine;

/// <summary>
/// A hero's stats in detail: for each stat (indexed by HeroStatType, HP to CADR) its total and the
/// part above the level's base (from equipment, runes and bonuses).
/// </summary>
public class HeroStatDetailPopup : WindowGUI
{
	/// <summary>
	/// Both arrays are indexed by (int)HeroStatType, so their element order must follow the enum's
	/// order.
	/// </summary>
	[SerializeField]
	private UILabel[] uiStatValueLabels;
	[SerializeField]
	private UILabel[] uiStatPlusLabels;
	[SerializeField]
	private GameObject uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton).onClick += OnCloseButton;
	}

	public void UpdateDisplay(InventoryCreatureData data)
	{
		SetStat(HeroStatType.HP, StatStringManager.MaxHPString(data), StatStringManager.PlusHPString(data));
		SetStat(HeroStatType.MP, StatStringManager.MaxMPString(data), StatStringManager.PlusMPString(data));
		SetStat(HeroStatType.AP, StatStringManager.MaxAPString(data), StatStringManager.PlusAPString(data));
		SetStat(HeroStatType.Mastery, StatStringManager.MaxMasteryString(data), StatStringManager.PlusMasteryString(data));
		SetStat(HeroStatType.CR, StatStringManager.MaxCRString(data), StatStringManager.PlusCRString(data));
		SetStat(HeroStatType.DR, StatStringManager.MaxDRString(data), StatStringManager.PlusDRString(data));
		SetStat(HeroStatType.DGR, StatStringManager.MaxDGRString(data), StatStringManager.PlusDGRString(data));
		SetStat(HeroStatType.HR, StatStringManager.MaxHrString(data), StatStringManager.PlusHrString(data));
		SetStat(HeroStatType.CAR, StatStringManager.MaxCarString(data), StatStringManager.PlusCarString(data));
		SetStat(HeroStatType.CADR, StatStringManager.MaxCadrString(data), StatStringManager.PlusCadrString(data));
	}

	private void SetStat(HeroStatType type, string value, string plus)
	{
		// The enum value becomes the array slot, so the same stat lands at the same position in
		// both arrays.
		int index = (int)type;
		// A short array skips the stat instead of throwing; for example, if uiStatPlusLabels has 3
		// entries, any stat numbered 3 or more gets no plus text.
		if (index < uiStatValueLabels.Length)
			uiStatValueLabels[index].text = value;
		if (index < uiStatPlusLabels.Length)
			uiStatPlusLabels[index].text = plus;
	}

	private void OnCloseButton(GameObject go)
	{
		// Closing plays the cancel sound, not the OK sound.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
