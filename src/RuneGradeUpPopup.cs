using UnityEngine;

/// <summary>
/// The rune's grade up, opened by the rune detail popup's grade-up button: the rune's name and
/// enchant, the enchant count a decided grade up goes to (stepped by the up and down buttons) with
/// the gold the decided-enchant table expects for it; grade up enchants one count, decide enchants
/// up to the count chosen. A rune at its top enchant is refused.
/// </summary>
public class RuneGradeUpPopup : WindowGUI
{
	[SerializeField]
	private UILabel uiRuneNameLabel;
	[SerializeField]
	private UILabel uiEnchantLabel;
	[SerializeField]
	private UILabel uiExpectedGoldLabel;
	[SerializeField]
	private UIButton uiTargetUpButton;
	[SerializeField]
	private UIButton uiTargetDownButton;
	[SerializeField]
	private UIButton uiGradeUpButton;
	[SerializeField]
	private UIButton uiDecideGradeUpButton;
	[SerializeField]
	private UIButton uiCloseButton;

	private InventoryRuneData invenRuneData;
	private int targetEnchantCount;

	protected override void Awake()
	{
		UIEventListener.Get(uiTargetUpButton.gameObject).onClick += OnTargetUpButtonPressed;
		UIEventListener.Get(uiTargetDownButton.gameObject).onClick += OnTargetDownButtonPressed;
		UIEventListener.Get(uiGradeUpButton.gameObject).onClick += OnGradeUpButtonPressed;
		UIEventListener.Get(uiDecideGradeUpButton.gameObject).onClick += OnDecideGradeUpButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnRuneInventory += OnRuneInventory;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnRuneInventory -= OnRuneInventory;
	}

	public void UpdateDisplay(InventoryRuneData item)
	{
		invenRuneData = item;
		targetEnchantCount = Mathf.Min(item.enchantCount + 1, MaxEnchantCount);
		UpdateRuneInfo();
	}

	/// <summary>
	/// The top enchant: the rune's own (isGradeUP's cap when the answer gave none).
	/// </summary>
	private int MaxEnchantCount
	{
		get { return invenRuneData.maxEnchantCount > 0 ? invenRuneData.maxEnchantCount : 15; }
	}

	private void UpdateRuneInfo()
	{
		uiRuneNameLabel.text = RuneStringManager.RuneNameWithGradeState(invenRuneData);
		uiEnchantLabel.text = string.Format("+{0} > +{1}", invenRuneData.enchantCount, targetEnchantCount);
		RuneDecidedEnchant expected = null;
		foreach (RuneDecidedEnchant row in RuneDecidedEnchantManager.instance.data)
		{
			if (row.runeGrade == invenRuneData.data.runeGrade && row.runeEnchant == targetEnchantCount)
				expected = row;
		}
		uiExpectedGoldLabel.text = expected == null ? string.Empty : expected.expectedGold.ToString();
	}

	private void OnTargetUpButtonPressed(GameObject go)
	{
		targetEnchantCount = Mathf.Min(targetEnchantCount + 1, MaxEnchantCount);
		UpdateRuneInfo();
	}

	private void OnTargetDownButtonPressed(GameObject go)
	{
		targetEnchantCount = Mathf.Max(targetEnchantCount - 1, Mathf.Min(invenRuneData.enchantCount + 1, MaxEnchantCount));
		UpdateRuneInfo();
	}

	/// <summary>
	/// A rune at its top enchant is told so and nothing is sent.
	/// </summary>
	private bool CanGradeUp()
	{
		if (invenRuneData.isGradeUP() && invenRuneData.enchantCount < MaxEnchantCount)
			return true;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		AlarmManager.instance.AlarmClientMessage(ClientMessage.MaxEnchantRuneLegend);
		return false;
	}

	private void OnGradeUpButtonPressed(GameObject go)
	{
		if (!CanGradeUp())
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGradeUpRune(invenRuneData.instanceId, false);
	}

	private void OnDecideGradeUpButtonPressed(GameObject go)
	{
		if (!CanGradeUp())
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendDecideGradeUpRune(invenRuneData.instanceId, targetEnchantCount);
	}

	/// <summary>
	/// The answer enchanted the rune shown: its enchant and the next target are shown anew.
	/// </summary>
	private void OnRuneInventory(RuneInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		if (invenEvent != RuneInventoryEventType.Upgrade || invenRuneData == null || instanceID != invenRuneData.instanceId)
			return;
		UpdateDisplay(InventoryRuneManager.instance.GetItem(instanceID));
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
