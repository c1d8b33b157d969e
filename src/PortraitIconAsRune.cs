/*
 * Binds a rune to a portrait icon, from either an owned inventory entry or a bare rune table row,
 * and keeps the icon's overlays in step: enchant and grade labels, selection marks, the impossible
 * mark, silhouettes, the arrow tween and the disassembly lock. Each bind first runs the matching
 * base UpdateDisplay, which stores the item and sets the added state, then resets its overlays to
 * their defaults. Selection screens call the UpdateDisplayAt methods afterwards.
 * UpdateDisplayAtImpssibleFlag reads curItem and the isDifferent flag, so it must follow an
 * inventory bind and any UpdateDisplayAtDifferent call.
 */
using System;
using UnityEngine;

public class PortraitIconAsRune : PortraitIconBase
{
	/// <summary>
	/// The values double as indexes into uiEnchant and uiRuneSetGrade: slot 0 holds the normal
	/// label, and slot 1 holds the label shown at maximum enchant.
	/// </summary>
	private enum EnchantLabelType
	{
		Normal = 0,
		Max = 1
	}

	[SerializeField]
	private UILabel[] uiEnchant;

	[SerializeField]
	private GameObject uiSelectIcon;

	[SerializeField]
	private GameObject uiSelectWithNumber;

	[SerializeField]
	private UILabel uiSelectNumber;

	[SerializeField]
	private UISprite uiArrowEffect;

	[SerializeField]
	private UISprite uiBackgroundQuality;

	/// <summary>
	/// Indexed by rune category minus one in UpdateDisplayAtSilhouettet.
	/// </summary>
	[SerializeField]
	private GameObject[] uiSilhouettets;

	[SerializeField]
	private GameObject uiSilhouettetsLock;

	[SerializeField]
	private GameObject uiImpossibleIcon;

	[SerializeField]
	private GameObject uiRuneSet;

	[SerializeField]
	private UISprite uiRuneSetSprite;

	[SerializeField]
	private GameObject uiRuneSetEffect;

	[SerializeField]
	private GameObject uiRuneSetIconOff;

	[SerializeField]
	private GameObject uiRuneUnKnown;

	[SerializeField]
	private GradesGroupGUI[] uiRuneSetGrade;

	[SerializeField]
	private GameObject uiAssemblyLock;

	[SerializeField]
	private SpriteOnOff uiAssemblyLockAnimation;

	/// <summary>
	/// Set only by an inventory bind and null for table-only binds and after a reset; the
	/// impossible and max-enchant checks use this to tell the two cases apart.
	/// </summary>
	public InventoryRuneData RuneInvenData;

	private RuneTable RuneData;

	/// <summary>
	/// Set by UpdateDisplayAtDifferent and read by the upgrade-ingredient check, where true marks
	/// the rune impossible.
	/// </summary>
	private bool isDifferent;

	/// <summary>
	/// Kept across binds: each bind replays the last arrow state, so an arrow shown on one rune
	/// stays on after the icon is rebound.
	/// </summary>
	private bool isArrowEffect;

	private bool _isUnKnown;

	public bool isUnKnown
	{
		get
		{
			return _isUnKnown;
		}
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
		if (base.gameObject != null)
		{
			UIEventListener clickListener = UIEventListener.Get(base.gameObject);
			// Each enable adds one click handler and one press handler, and OnDisable removes the
			// same pair, so the counts stay balanced through repeated enable cycles.
			clickListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(clickListener.onClick, new UIEventListener.VoidDelegate(OnSelectIcon));
			UIEventListener pressListener = UIEventListener.Get(base.gameObject);
			pressListener.onPress = (UIEventListener.BoolDelegate)Delegate.Combine(pressListener.onPress, new UIEventListener.BoolDelegate(OnSelectLongTab));
		}
	}

	private void OnDisable()
	{
		if (base.gameObject != null)
		{
			UIEventListener clickListener = UIEventListener.Get(base.gameObject);
			// Delegate.Remove matches a freshly created delegate because delegate equality
			// compares target and method, so this undoes the Combine from OnEnable.
			clickListener.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(clickListener.onClick, new UIEventListener.VoidDelegate(OnSelectIcon));
			UIEventListener pressListener = UIEventListener.Get(base.gameObject);
			pressListener.onPress = (UIEventListener.BoolDelegate)Delegate.Remove(pressListener.onPress, new UIEventListener.BoolDelegate(OnSelectLongTab));
		}
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Resets to an empty slot: the base clears curItem and shows the not-added state, then every
	/// category silhouette and the lock silhouette are hidden.
	/// </summary>
	public override void UpdateDisplay()
	{
		base.UpdateDisplay();
		RuneInvenData = null;
		for (int i = 0; i < uiSilhouettets.Length; i++)
		{
			uiSilhouettets[i].SetActive(false);
		}
		uiSilhouettetsLock.SetActive(false);
	}

	public override void UpdateDisplay(InventoryDataBase item)
	{
		if (item == null)
		{
			UpdateDisplay();
			return;
		}
		base.UpdateDisplay(item);
		// The item must be an InventoryRuneData; any other type leaves RuneInvenData null, and the
		// next line then throws.
		RuneInvenData = item as InventoryRuneData;
		RuneData = RuneInvenData.data;
		dataID = RuneData.runeId;
		HideStatOnOff(true);
		UpdateDisplayAtRuneData();
		// Inventory binds pass the owned enchant count so the max-enchant label can be chosen;
		// table binds pass 0.
		UpdateDisplayAtGradeWithEnchant(RuneInvenData.data.runeGrade, RuneInvenData.enchantCount);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtImpossible(false);
		UpdateDisplayAtUnKnown(false);
		UpdateDisplayAtDifferent(false);
		UpdateDisplayAtWeared(false);
		UpdateDisplayAtRuneSetOffIcon(false);
		// Replays the stored arrow state rather than clearing it.
		UpdateDisplayAtArrowEffect(isArrowEffect);
		((Component)uiAssemblyLockAnimation).gameObject.SetActive(false);
		// The lock icon follows the item's disassembly lock; with the default isAlreay the
		// animation object stays hidden.
		UpdateDisplayAtAssemblyLock(RuneInvenData.IsDisAssemblyLock());
	}

	/// <summary>
	/// Shows a rune from its table row alone: RuneInvenData is cleared, the enchant shows +0 and
	/// the assembly lock is off.
	/// </summary>
	public void UpdateDisplay(RuneTable data)
	{
		if (data == null)
		{
			UpdateDisplay();
			return;
		}
		base.UpdateDisplay(data);
		RuneInvenData = null;
		RuneData = data;
		dataID = RuneData.runeId;
		HideStatOnOff(true);
		UpdateDisplayAtRuneData();
		UpdateDisplayAtGradeWithEnchant(RuneData.runeGrade, 0);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtImpossible(false);
		UpdateDisplayAtUnKnown(false);
		UpdateDisplayAtWeared(false);
		UpdateDisplayAtDifferent(false);
		UpdateDisplayAtRuneSetOffIcon(false);
		UpdateDisplayAtArrowEffect(isArrowEffect);
		UpdateDisplayAtAssemblyLock(false);
		((Component)uiAssemblyLockAnimation).gameObject.SetActive(false);
	}

	private void UpdateDisplayAtRuneData()
	{
		// The atlas is looked up by the image name, and the same name then picks the sprite inside
		// it; the background sprite is picked by the rune slot.
		uiCreatureIlust.atlas = AtlasManager.GetAtlasAsRuneIcon(RuneData.runeImage);
		uiCreatureIlust.spriteName = RuneData.runeImage;
		RuneQuality quality = (RuneQuality)RuneData.runeQuality;
		if (RuneData == null)
		{
			quality = RuneQuality.Normal;
		}
		if (uiBackgroundQuality != null)
		{
			uiBackgroundQuality.spriteName = SpriteManager.GetRuneBackgroundAsSlot(RuneData.runeSlot);
		}
		UpdateDisplayAtQuality(quality);
	}

	public void UpdateDisplayAtQuality(RuneQuality quality, bool isForceTranscend = false)
	{
		bool isTranscend = (RuneInvenData != null) ? RuneInvenData.IsTranscend() : false;
		if (isForceTranscend)
		{
			isTranscend = isForceTranscend;
		}
	}

	/// <summary>
	/// Writes the enchant text into every label, then activates only the label and grade group
	/// whose index matches the label type and hides the rest. Example: a max enchant of 15 and an
	/// enchant of 15 select Max, so index 1 shows its text and grade while index 0 is hidden; an
	/// enchant of 9 selects Normal and shows index 0 as +9. uiRuneSetGrade needs at least as many
	/// entries as uiEnchant.
	/// </summary>
	public void UpdateDisplayAtGradeWithEnchant(int grade, int enchant)
	{
		EnchantLabelType enchantLabelType = EnchantLabelType.Normal;
		// Table-only binds have no inventory data, so they always use the normal label.
		if (RuneInvenData != null && RuneInvenData.GetMaxEncahntWithTrancend() == enchant)
		{
			enchantLabelType = EnchantLabelType.Max;
		}
		for (int i = 0; i < uiEnchant.Length; i++)
		{
			if (i == 1)
			{
				uiEnchant[i].text = string.Format("W{0}", enchant);
			}
			else
			{
				uiEnchant[i].text = string.Format("+{0}", enchant);
			}
			if (i == (int)enchantLabelType)
			{
				((Component)uiEnchant[i]).gameObject.SetActive(true);
				((Component)uiRuneSetGrade[i]).gameObject.SetActive(true);
				uiRuneSetGrade[i].UpdateDisplay(grade);
			}
			else
			{
				((Component)uiEnchant[i]).gameObject.SetActive(false);
				((Component)uiRuneSetGrade[i]).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reapplies when the requested state differs from the flag or when the mark's active state has
	/// drifted from it; otherwise nothing is touched.
	/// </summary>
	public override void UpdateDisplayAtSelect(bool selected)
	{
		if (isSelected != selected || isSelected != uiSelectIcon.activeSelf)
		{
			isSelected = selected;
			uiSelectIcon.SetActive(isSelected);
		}
	}

	public override void UpdateDisplayAtSelectWithNumber(bool selected, int number = 0)
	{
		// The first branch covers a change of selection or a drift of the mark. The second
		// rewrites the mark when only the number changed, for example selected 2 becoming selected
		// 3. That check parses the label, so it relies on the label holding the last integer
		// written here.
		if (isSelected != selected || isSelected != uiSelectWithNumber.activeSelf)
		{
			isSelected = selected;
			uiSelectWithNumber.SetActive(isSelected);
			uiSelectNumber.text = string.Format("{0}", number);
		}
		else if (int.Parse(uiSelectNumber.text) != number)
		{
			isSelected = selected;
			uiSelectWithNumber.SetActive(isSelected);
			uiSelectNumber.text = string.Format("{0}", number);
		}
	}

	/// <summary>
	/// Without inventory data (a table-only or empty icon), true resets the icon to empty and shows
	/// the lock silhouette, and false does nothing. With inventory data, the impossible mark is
	/// toggled and the flag is also copied onto the inventory entry.
	/// </summary>
	public override void UpdateDisplayAtImpossible(bool impossible)
	{
		if (RuneInvenData == null)
		{
			if (impossible)
			{
				UpdateDisplay();
				uiSilhouettetsLock.SetActive(true);
			}
		}
		else if (isImpossibleSelected != impossible || isImpossibleSelected != uiImpossibleIcon.activeSelf)
		{
			isImpossibleSelected = impossible;
			uiImpossibleIcon.SetActive(isImpossibleSelected);
			if (RuneInvenData != null)
			{
				RuneInvenData.isImpossible = impossible;
			}
		}
	}

	public void UpdateDisplayAtWeared(bool weared)
	{
		if (!isImpossibleSelected)
		{
		}
	}

	public void UpdateDisplayAtDifferent(bool differ)
	{
		isDifferent = differ;
		// A differing rune that is not already impossible is shown as not worn.
		if (!isImpossibleSelected && differ)
		{
			UpdateDisplayAtWeared(false);
		}
	}

	/// <summary>
	/// Shows the empty-slot silhouette for a category. Categories start at 1: the category with
	/// value 1 lights index 0 and value 3 lights index 2. UpdateDisplay runs first, so only one
	/// silhouette is on.
	/// </summary>
	public void UpdateDisplayAtSilhouettet(RuneCategory category)
	{
		UpdateDisplay();
		int silhouetteIndex = (int)(category - 1);
		uiSilhouettets[silhouetteIndex].SetActive(true);
		uiSilhouettetsLock.SetActive(false);
	}

	public override void HideStatOnOff(bool isActive)
	{
		VisibleEnchant(isActive);
	}

	/// <summary>
	/// Toggles each label's parent rather than the label, so the whole enchant group hides together
	/// and the per-label choice made in UpdateDisplayAtGradeWithEnchant is kept underneath.
	/// </summary>
	public void VisibleEnchant(bool isShow)
	{
		for (int i = 0; i < uiEnchant.Length; i++)
		{
			((Component)((Component)uiEnchant[i]).transform.parent).gameObject.SetActive(isShow);
		}
	}

	public void VisibleGrade(bool isShow)
	{
	}

	/// <summary>
	/// True plays the tween on the arrow's parent from the start, and false hides that parent. The
	/// sprite name is set either way, falling back to a fixed default sprite when no valid name is
	/// given.
	/// </summary>
	public void UpdateDisplayAtArrowEffect(bool show, string arrowSpriteName = "")
	{
		isArrowEffect = show;
		if (isArrowEffect)
		{
			AnimationUtil.PlayTweenWithChild(((Component)((Component)uiArrowEffect).transform.parent).gameObject, true, 0);
		}
		else
		{
			((Component)((Component)uiArrowEffect).transform.parent).gameObject.SetActive(false);
		}
		uiArrowEffect.spriteName = (Global.IsValidValue(arrowSpriteName) ? arrowSpriteName : "UI_ArrowIcon_04");
	}

	/// <summary>
	/// With isAlreay true only the static lock icon is shown and the animation is hidden; with
	/// false the animation object is also shown and set On or Off to match isLock.
	/// </summary>
	public void UpdateDisplayAtAssemblyLock(bool isLock, bool isAlreay = true)
	{
		uiAssemblyLock.SetActive(isLock);
		if (!isAlreay)
		{
			((Component)uiAssemblyLockAnimation).gameObject.SetActive(true);
			if (isLock)
			{
				uiAssemblyLockAnimation.state = ButtonState.On;
			}
			else
			{
				uiAssemblyLockAnimation.state = ButtonState.Off;
			}
		}
		else
		{
			((Component)uiAssemblyLockAnimation).gameObject.SetActive(false);
		}
	}

	public void UpdateDisplayAtRuneSetOffIcon(bool isActive)
	{
	}

	public void UpdateDisplayAtUnKnown(bool unKnown)
	{
	}

	/// <summary>
	/// Shows an added-looking slot with no rune: the base reset sets the not-added state and clears
	/// curItem, then AddedItem switches the state back On, and the enchant labels, arrow and lock
	/// are turned off.
	/// </summary>
	public void UpdateDisplayRuneLock(bool isActive)
	{
		base.UpdateDisplay();
		AddedItem();
		HideStatOnOff(false);
		UpdateDisplayAtSelect(false);
		UpdateDisplayAtImpossible(false);
		UpdateDisplayAtUnKnown(false);
		UpdateDisplayAtDifferent(false);
		UpdateDisplayAtWeared(false);
		UpdateDisplayAtRuneSetOffIcon(false);
		UpdateDisplayAtArrowEffect(false);
		((Component)uiAssemblyLockAnimation).gameObject.SetActive(false);
		UpdateDisplayAtAssemblyLock(isLock: false);
	}

	/// <summary>
	/// The two flags are tested separately, so a value carrying both runs both checks.
	/// </summary>
	public override void UpdateDisplayAtImpssibleFlag(ImpossibleSelectFlag flag)
	{
		if (UtilFunc.HasFlag(flag, ImpossibleSelectFlag.EquipUpgradeIngredient))
		{
			ImpossibleSelectedRuneUpgradeIngrdient();
		}
		if (UtilFunc.HasFlag(flag, ImpossibleSelectFlag.EquipSmeltIngredient))
		{
			ImpossibleSelectedRuneSmeltIngredient();
		}
	}

	/// <summary>
	/// A rune already at its maximum enchant is marked impossible; curItem must be an
	/// InventoryRuneData.
	/// </summary>
	private void ImpossibleSelectedRuneSmeltIngredient()
	{
		InventoryRuneData inventoryRuneData = curItem as InventoryRuneData;
		if (inventoryRuneData.maxEnchantCount == inventoryRuneData.enchantCount)
		{
			UpdateDisplayAtImpossible(true);
		}
	}

	/// <summary>
	/// Worn runes and runes flagged as different are marked impossible, and the inventory entry's
	/// flag is set as well.
	/// </summary>
	private void ImpossibleSelectedRuneUpgradeIngrdient()
	{
		InventoryRuneData inventoryRuneData = curItem as InventoryRuneData;
		if (inventoryRuneData.isWeared())
		{
			UpdateDisplayAtImpossible(true);
			inventoryRuneData.isImpossible = true;
		}
		if (isDifferent)
		{
			UpdateDisplayAtImpossible(true);
			inventoryRuneData.isImpossible = true;
		}
	}

	/// <summary>
	/// Shows the worn state when the inventory entry reports the rune as worn.
	/// </summary>
	private void ImpossibleSelectedUsedCreature()
	{
		InventoryRuneData inventoryRuneData = curItem as InventoryRuneData;
		if (inventoryRuneData.isWeared())
		{
			UpdateDisplayAtWeared(true);
		}
	}
}
