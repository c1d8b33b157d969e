using UnityEngine;

/// <summary>
/// The flying ship's parts (the expedition part table's rows), each an icon with its level; the icon tapped is picked and
/// the level up raises that part (SendFlyingShipPartLevelUp); its answer (WorldBossEvent.FlyingShipPartLevelUp) shows the
/// new levels. The close button closes it.
/// </summary>
public class FlyingShipPartsGradeUPGUI : WorldBossPopupWindow
{
	[SerializeField]
	private UIScrollView2 uiPartsScroll;

	[SerializeField]
	private UIButton uiLevelUpButton;

	private int selectedPart;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiLevelUpButton.gameObject).onClick += OnLevelUpButtonPressed;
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
		icon.OnButtonPressedEvent -= OnPartButtonPressed;
		icon.OnButtonPressedEvent += OnPartButtonPressed;
	}

	private void OnPartButtonPressed(int partIdx)
	{
		selectedPart = partIdx;
		uiPartsScroll.UpdateItemCallback();
	}

	private void OnLevelUpButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendFlyingShipPartLevelUp(selectedPart);
	}

	protected override void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		if (worldBossEvent == WorldBossEvent.FlyingShipPartLevelUp)
			uiPartsScroll.UpdateItemCallback();
	}
}
