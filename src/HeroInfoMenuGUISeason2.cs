using UnityEngine;

/// <summary>
/// The hero menu: the chosen hero (owned, or from the tables when not owned) with its portrait,
/// name and level, and its detail page; the soul gear button opens the hero's soul gear window, the
/// board button the hero's board, the exit button leads back where the menu was entered from.
/// </summary>
public class HeroInfoMenuGUISeason2 : WindowGUI
{
	[SerializeField]
	private HeroInfoDetailInfoGUISeason2 _uiMenuDetailInfo;
	[SerializeField]
	private PortraitIconAsPlayer uiPortrait;
	[SerializeField]
	private UILabel uiNameLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private UIButton uiExitButton;
	[SerializeField]
	private UIButton uiSoulGearButton;
	[SerializeField]
	private UIButton uiBoardButton;
	/// <summary>
	/// The menu's buttons and the tutorial phases that point at them, pair by pair.
	/// </summary>
	[SerializeField]
	private TutorialUIBtnPhase[] buttonPhases;
	[SerializeField]
	private UIButton[] phaseButtons;

	private HeroInfoMenuTrasnferType backMenu = HeroInfoMenuTrasnferType.HeroInfoMenuToLobby;

	/// <summary>
	/// The owned hero shown (null for a hero of the tables).
	/// </summary>
	private InventoryCreatureData creature;

	/// <summary>
	/// The code of the hero shown (owned or of the tables), which names its board.
	/// </summary>
	private int creatureDataID;

	public HeroInfoDetailInfoGUISeason2 uiMenuDetailInfo
	{
		get { return _uiMenuDetailInfo; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;
		UIEventListener.Get(uiSoulGearButton.gameObject).onClick += OnSoulGearButtonPressed;
		UIEventListener.Get(uiBoardButton.gameObject).onClick += OnBoardButtonPressed;
	}

	/// <summary>
	/// The board of the hero shown, named by the hero's code: its posts read, liked, reported, written
	/// and deleted.
	/// </summary>
	private void OnBoardButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.GetWindow<HeroBoardGUI>(WindowType.HeroBoard).OpenBoard(creatureDataID.ToString("X"));
	}

	/// <summary>
	/// The soul gear window of the owned hero shown.
	/// </summary>
	private void OnSoulGearButtonPressed(GameObject go)
	{
		if (creature == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SoulGearGUI);
		SoulGearGUI window = GUIManager.instance.GetWindow(WindowType.SoulGearGUI) as SoulGearGUI;
		window.OpenSoulGear(creature);
	}

	/// <summary>
	/// While shown, the hero's level follows its updates (compose, rebirth, skills, potentials).
	/// </summary>
	protected override void OnEnable()
	{
		EventGenerator.instance.OnInventoryCreature += OnInventoryCreature;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnInventoryCreature -= OnInventoryCreature;
	}

	private void OnInventoryCreature(CreatureInventoryEventType invenEvent, long creatureInstanceID, bool isSuccess)
	{
		if (creature != null && creatureInstanceID == creature.instanceId && InventoryCreatureManager.instance.GetItem(creatureInstanceID) != null)
			uiLevelLabel.text = creature.level.ToString();
	}

	public void SetBackMenu(HeroInfoMenuTrasnferType type)
	{
		backMenu = type;
	}

	/// <summary>
	/// None shows the hero alone; the stat and potential menus open its detail page.
	/// </summary>
	public void OpenMenu(HeroMenuType type)
	{
		if (type == HeroMenuType.None)
			_uiMenuDetailInfo.CloseWindow();
		else
			_uiMenuDetailInfo.OpenWindow();
	}

	public void OnSelectItemAtInvenData(InventoryCreatureData creature, HeroMenuType type)
	{
		CreatureData data = CreatureDataManager.GetData(creature.dataId);
		if (data != null)
			uiPortrait.UpdateDisplayAtNameGroup(data);
		this.creature = creature;
		creatureDataID = creature.dataId;
		uiNameLabel.text = creature.name;
		uiLevelLabel.text = creature.level.ToString();
		_uiMenuDetailInfo.SetCreature(creature);
		OpenMenu(type);
	}

	/// <summary>
	/// A hero from the tables: the owned copy is shown when there is one, otherwise the table's
	/// hero at level 1.
	/// </summary>
	public void OnSelectItemAtCreatureData(CreatureData data, InventoryCreatureData owned, HeroMenuType type)
	{
		if (owned != null)
		{
			OnSelectItemAtInvenData(owned, type);
			return;
		}

		creature = null;
		creatureDataID = data.creatureId;
		_uiMenuDetailInfo.SetCreature(null);
		uiPortrait.UpdateDisplayAtNameGroup(data);
		uiNameLabel.text = data.name;
		uiLevelLabel.text = "1";
		OpenMenu(type);
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		switch (backMenu)
		{
			case HeroInfoMenuTrasnferType.HeroInfoMenuToAttendanceMissionHeroSelect:
				GUIManager.instance.OpenWindow(WindowType.HeroSelectPopupGUI);
				break;
			case HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory:
				// The list made again: heroes composed away meanwhile are gone from it.
				(GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryBaseGUI).OpenInventory();
				break;
			default:
				GUIManager.instance.OpenWindow(WindowType.MainLobby);
				break;
		}
	}

	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		for (int i = 0; i < buttonPhases.Length && i < phaseButtons.Length; ++i)
		{
			if (buttonPhases[i] == uiType && phaseButtons[i].gameObject.activeSelf)
			{
				eventBtn.SetEventGameObject(phaseButtons[i].gameObject, phaseButtons[i].transform.parent, -1, true, true);
				return;
			}
		}
	}
}
