using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lord menu: its battle mastery page (an icon per battle mastery; learn reserves a level of the
/// tapped one, decide sends the reserved levels, reset offers the paid reset of the tree) and the
/// home button back to the lobby; the tutorial points at these by name.
/// </summary>
public class LordMenuGUI : WindowGUI
{
	[SerializeField]
	private GameObject _uiBattleMasteryGo;
	[SerializeField]
	private GameObject uiBattleMasteryPage;
	[SerializeField]
	private Transform uiBattleMasteryGrid;
	[SerializeField]
	private GameObject _learnButtonGo;
	[SerializeField]
	private GameObject _decideButtonGo;
	[SerializeField]
	private GameObject _homeButtonGo;
	[SerializeField]
	private GameObject uiResetButtonGo;

	private readonly List<LordMasteryIcon> masteryIcons = new List<LordMasteryIcon>();

	/// <summary>
	/// The icon tapped last (null: none).
	/// </summary>
	private LordMasteryIcon selectedIcon;

	/// <summary>
	/// The battle mastery tab button.
	/// </summary>
	public GameObject uiBattleMasteryGo { get { return _uiBattleMasteryGo; } }
	public GameObject learnButtonGo { get { return _learnButtonGo; } }
	public GameObject decideButtonGo { get { return _decideButtonGo; } }
	public GameObject homeButtonGo { get { return _homeButtonGo; } }

	/// <summary>
	/// The first icon of the battle mastery page; null while the page has none.
	/// </summary>
	public GameObject firstBattleMasteryIconGo
	{
		get { return uiBattleMasteryGrid.childCount > 0 ? uiBattleMasteryGrid.GetChild(0).gameObject : null; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(_uiBattleMasteryGo).onClick += OnBattleMasteryButtonsPressed;
		UIEventListener.Get(_homeButtonGo).onClick += OnHomeButtonPressed;
		UIEventListener.Get(_learnButtonGo).onClick += OnLearnButtonPressed;
		UIEventListener.Get(_decideButtonGo).onClick += OnDecideButtonPressed;
		UIEventListener.Get(uiResetButtonGo).onClick += OnResetButtonPressed;
	}

	/// <summary>
	/// While shown, the icons follow the reservations, the learned levels and the resets.
	/// </summary>
	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateMasteryController += OnUpdateMasteryController;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdateMasteryController -= OnUpdateMasteryController;
	}

	/// <summary>
	/// Shows the battle mastery page; a null button means the page is opened from elsewhere, without
	/// the touch sound.
	/// </summary>
	public void OnBattleMasteryButtonsPressed(GameObject go)
	{
		if (go != null)
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiBattleMasteryPage.SetActive(true);

		LordMasteryUpgradeController controller = LordMasteryUpgradeController.instance;
		controller.currentMasteryType = LordMasteryType.BattleMastery;
		controller.Init();

		UtilFunc.DestroyChild(uiBattleMasteryGrid);
		masteryIcons.Clear();
		selectedIcon = null;
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		LordMasteryIcon prefab = prefabs.lordMasteryIconPrefab;
		foreach (LordMasteryUpgrade mastery in controller.masteryUpContainer)
		{
			if ((LordMasteryType)mastery.originalMastery.masteryData.category != LordMasteryType.BattleMastery)
				continue;
			LordMasteryIcon icon = Instantiate(prefab) as LordMasteryIcon;
			UtilFunc.SetTransform(icon.gameObject, uiBattleMasteryGrid, prefab.transform);
			icon.UpdateMastery(mastery);
			icon.OnIconSelect(false);
			icon.OnButtonPressedEvent += OnMasteryIcon;
			masteryIcons.Add(icon);
		}
	}

	private void OnMasteryIcon(LordMasteryIcon icon)
	{
		if (selectedIcon != null)
			selectedIcon.OnIconSelect(false);
		selectedIcon = icon;
		selectedIcon.OnIconSelect(true);
	}

	/// <summary>
	/// A level of the tapped mastery is reserved, or the player is told why it can't be.
	/// </summary>
	private void OnLearnButtonPressed(GameObject go)
	{
		if (selectedIcon == null || !LordMasteryUpgradeController.instance.IsLearnableMaster(selectedIcon.data, true))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		LordMasteryUpgradeController.instance.ReserveUpMasteryPoint(selectedIcon.data);
	}

	private void OnDecideButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		LordMasteryUpgradeController.instance.RequestUpgrade();
	}

	private void OnResetButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		LordMasteryUpgradeController.instance.RequestInitMastery();
	}

	private void OnUpdateMasteryController(LordSkillMsteryEventType type)
	{
		foreach (LordMasteryIcon icon in masteryIcons)
			icon.UpdateMastery(icon.data);
	}

	private void OnHomeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
