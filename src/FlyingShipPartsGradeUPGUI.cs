using UnityEngine;

/// <summary>
/// The flying ship's parts (the expedition part table's rows), each an icon with its level; the icon tapped is picked and
/// the level up raises that part (SendFlyingShipPartLevelUp); its answer (WorldBossEvent.FlyingShipPartLevelUp) shows the
/// new levels. The close button closes it.
/// </summary>
public class FlyingShipPartsGradeUPGUI : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiPartsScroll;

	[SerializeField]
	private UIButton uiLevelUpButton;

	[SerializeField]
	private UIButton uiCloseButton;

	private int selectedPart;

	protected override void Awake()
	{
		UIEventListener.Get(uiLevelUpButton.gameObject).onClick += OnLevelUpButton;
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBoss;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBoss;
	}

	public override bool OpenWindow()
	{
		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiPartsScroll.Init(ExpeditionPartTableManager.instance.data.Length, UpdatePartIcon, widgets.flyingShipExpPartsIconPrefab.gameObject, -1);
		uiPartsScroll.UpdateItemCallback();
		return base.OpenWindow();
	}

	private void UpdatePartIcon(UIListItem item, int index)
	{
		FlyingShipExpPartsIcon icon = item.Target.GetComponent<FlyingShipExpPartsIcon>();
		icon.UpdateByIndex(index);
		icon.OnIconSelect(icon.iconIdx == selectedPart);
		icon.OnButtonPressedEvent -= OnPartPressed;
		icon.OnButtonPressedEvent += OnPartPressed;
	}

	private void OnPartPressed(int partIdx)
	{
		selectedPart = partIdx;
		uiPartsScroll.UpdateItemCallback();
	}

	private void OnLevelUpButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendFlyingShipPartLevelUp(selectedPart);
	}

	private void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.FlyingShipPartLevelUp)
			uiPartsScroll.UpdateItemCallback();
	}

	private void OnCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
