using UnityEngine;

/// <summary>
/// Soul gear detail: the owned piece or its table entry with icon and name; the force page button
/// (the tutorial's target) opens the owned piece's grade-up popup.
/// </summary>
public class SoulGearDetailPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiForcePageButton;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private PortraitIconAsSoulGear uiSoulGearIcon;

	[SerializeField]
	private UILabel uiNameLabel;

	[SerializeField]
	private UILabel uiEnchantLabel;

	/// <summary>
	/// The owned piece shown (null: a table entry).
	/// </summary>
	private InventorySoulGearData soulGear;

	protected override void Awake()
	{
		UIEventListener.Get(uiForcePageButton.gameObject).onClick += OnForcePageButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnSoulGear += OnSoulGear;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnSoulGear -= OnSoulGear;
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	/// <summary>
	/// The shown piece graded up: shown again as it now is.
	/// </summary>
	private void OnSoulGear(SoulGearEvent soulGearEvent, int tableID, long InstanceID)
	{
		if (soulGearEvent == SoulGearEvent.SuccessGradeUp && soulGear != null && soulGear.instanceId == InstanceID)
			SetSoulGear(InventorySoulGearManager.instance.GetItem(InstanceID));
	}

	private void OnForcePageButtonPressed(GameObject go)
	{
		if (soulGear == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SoulGearGradeUpPopup popup = GUIManager.instance.OpenAndReturnWindow(WindowType.SoulGearGradeUp) as SoulGearGradeUpPopup;
		popup.SetSoulGear(soulGear);
	}

	/// <summary>
	/// A piece the lord does not own: no enchant and no force page.
	/// </summary>
	public void SetSoulGear(SoulGearTable table)
	{
		soulGear = null;
		uiSoulGearIcon.UpdateDisplay(table);
		uiNameLabel.text = table.name;
		uiEnchantLabel.text = string.Empty;
		uiForcePageButton.gameObject.SetActive(false);
	}

	public void SetSoulGear(InventorySoulGearData soulGear)
	{
		this.soulGear = soulGear;
		uiSoulGearIcon.UpdateDisplay(soulGear);
		uiNameLabel.text = soulGear.name;
		uiEnchantLabel.text = string.Format("+{0}", soulGear.enchantCount);
		uiForcePageButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SoulGearForcePageButton:
				target = uiForcePageButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
