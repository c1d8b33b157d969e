/*
 * Shows a popup listing world boss preset slots in Save, Load, PVPLoad or PVPDefenseLoad mode. The
 * caller runs SetData to set the mode, the attack team manager, the target team index and the
 * members to save, and then opens the window; attackTeamManager and newPresetMembers are only set
 * there. OpenWindow fills the scroll view with one WorldBossPresetListItem per slot. Tapping a row
 * toggles selectedIndex, redraws the rows and switches the equipment, rename and OK buttons. OK
 * checks the chosen slot for the current mode and sends a network request. The reply arrives
 * through EventGenerator.OnUpdatePresetInfo, which closes the popup, refreshes it, or raises
 * OnLoadPresetEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossPresetListPopup : WindowGUI
{
    //---------------------------------------------------------------------------
    // Delegate
    //---------------------------------------------------------------------------
    public delegate void OnLoadPresetHandler();
    /// <summary>
    /// Raised when a PresetLoad reply arrives, just before the popup closes.
    /// </summary>
    public event OnLoadPresetHandler OnLoadPresetEvent;

    //---------------------------------------------------------------------------
    // Field method
    //---------------------------------------------------------------------------

    [SerializeField]
	private UILabel titleLabel = null;
	[SerializeField]
	private SpriteOnOff showEquipmentButton = null;
	[SerializeField]
	private SpriteOnOff changeNameButton = null;
	[SerializeField]
	private UIScrollView2 presetSlotScrollView = null;
    [SerializeField]
    private UIButton cancelButton = null;
    [SerializeField]
    private SpriteOnOff okButton = null;
	[SerializeField]
	private UISprite uiBackground = null;


	/// <summary>
	/// Supplies maxTeamMemberCount, the number of member positions checked in a preset.
	/// </summary>
	private TeamManager attackTeamManager = null;

	/// <summary>
	/// Members to store for Save mode; the other modes read the preset from
	/// WorldBossPresetTeamManager.
	/// </summary>
	private long[] newPresetMembers;


	/// <summary>
	/// Each item passed to UpdateItemsAsDraggable is recorded once, because of the Contains check.
	/// </summary>
	private List<UIListItem> scrollItems = new List<UIListItem>();

	private PresetListPopupType currentPopupType = PresetListPopupType.None;

	/// <summary>
	/// -1 means no slot is selected; it is tested with Global.IsInvalidValue throughout.
	/// </summary>
	private int selectedIndex = -1;
	/// <summary>
	/// Target team for a Load request.
	/// </summary>
	private int teamIndex = -1;

    //---------------------------------------------------------------------------
    // Property
    //---------------------------------------------------------------------------

    //---------------------------------------------------------------------------
    // Unity Event Method
    //---------------------------------------------------------------------------

    //---------------------------------------------------------------------------
    // Inherited Method
    //---------------------------------------------------------------------------
    protected override void OnEnable()
    {
        // Each click listener added here is removed in OnDisable, which null-checks the buttons
        // first.
        UIEventListener.Get(cancelButton.gameObject).onClick += OnCloseButtonPressed;
        UIEventListener.Get(okButton.gameObject).onClick += OnOkButtonPressed;
		UIEventListener.Get(showEquipmentButton.gameObject).onClick += OnEquipmentButtonPressed;
		UIEventListener.Get(changeNameButton.gameObject).onClick += OnChangeNameButtonPressed;
        
        cancelButton.titleText = StringTableManager.GetString(UIText.Cancel);

		// The popup listens for preset replies only while it is enabled; OnDisable unsubscribes.
		EventGenerator.instance.OnUpdatePresetInfo += OnEventUpdatePresetInfo;
    }

    protected override void OnDisable()
    {
        if (cancelButton != null)
        {
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnCloseButtonPressed;
        }

		if (okButton != null)
		{
			UIEventListener.Get(okButton.gameObject).onClick -= OnOkButtonPressed;
		}

		if (showEquipmentButton != null)
		{
			UIEventListener.Get(showEquipmentButton.gameObject).onClick -= OnEquipmentButtonPressed;
		}

		if (changeNameButton != null)
		{
			UIEventListener.Get(changeNameButton.gameObject).onClick -= OnChangeNameButtonPressed;
		}

		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnUpdatePresetInfo -= OnEventUpdatePresetInfo;
		}
    }
	
	public override bool OpenWindow()
	{ 
		// Registers the close handler with InputController's popup stack; CloseWindow removes the
		// same handler.
		InputController.instance.PushPopup(OnCloseButtonPressed);

		if (uiBackground != null)
		{
			// A tap on the background closes the popup; CloseWindow removes this handler, so
			// repeated opens do not stack handlers.
			UIEventListener.Get(uiBackground.gameObject).onClick += OnCloseButtonPressed;
		}

		bool ret = base.OpenWindow();

		// The list is built after base.OpenWindow, using the state set by SetData.
		UpdateDisplay();

		return ret;
	}
	
	public override bool CloseWindow()
	{

		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		if (uiBackground != null)
		{
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
		}

		bool ret =  base.CloseWindow();

		// Raises a Destory GUI event for this window type after the base close.
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PresetListPopup);

		return ret;
	}

    //---------------------------------------------------------------------------
    // Public Method
    //---------------------------------------------------------------------------
	public void SetData(PresetListPopupType presetListPopupType, TeamManager attackTeamManager, int teamIndex, long[] newPresetMembers)
	{
		// Each SetData starts with nothing selected, so the OK, rename and equipment buttons begin
		// Off.
		selectedIndex = -1;

		currentPopupType = presetListPopupType;
		this.attackTeamManager = attackTeamManager;
		this.teamIndex = teamIndex;
		this.newPresetMembers = newPresetMembers;

		if (showEquipmentButton != null)
		{
			showEquipmentButton.SetLabel(StringTableManager.GetString(UIText.EquipmentViewButtonTitle));
		}

		// Only Save gets the save title and button text; every other mode uses the load texts.
		if (currentPopupType == PresetListPopupType.Save)
		{
			titleLabel.text = StringTableManager.GetString(UIText.PresetListPopupSaveTitle);
			okButton.SetLabel(StringTableManager.GetString(UIText.PresetListPopupSaveButton));
		}
		else
		{
			titleLabel.text = StringTableManager.GetString(UIText.PresetListPopupLoadTitle);
			okButton.SetLabel(StringTableManager.GetString(UIText.PresetListPopupLoadButton));
		}



		SetShowEquipmentButton();
		SetChangeNameButton();
		SetOkButton();
	}

    //---------------------------------------------------------------------------
    // Protected, Private Method
    //---------------------------------------------------------------------------
	void UpdateDisplay()
	{
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		WorldBossPresetListItem prefab = widgetGUIPrefabs.worldBossPresetListItem;

		// Sets one item per slot; UpdateItemsAsDraggable fills each visible item.
		presetSlotScrollView.Init(WorldBossPresetTeamManager.instance.slotCount, UpdateItemsAsDraggable, prefab.gameObject, -1);

		bool ret = presetSlotScrollView.ResetPosition();

		// When ResetPosition returns false, the items are refreshed directly so the rows still
		// show current data.
		if (ret == false)
		{
			presetSlotScrollView.UpdateItemCallback();
		}

		SetShowEquipmentButton();
		SetChangeNameButton();
		SetOkButton();
	}

	private void SetShowEquipmentButton()
	{
		if (Global.IsInvalidValue(selectedIndex))
		{
			showEquipmentButton.state = ButtonState.Off;
		}
		else
		{
			bool hasAnyMember = false;

			// The equipment view is enabled only when at least one of the first maxTeamMemberCount
			// positions in the selected slot holds a valid member.
			for (int i = 0; i < attackTeamManager.maxTeamMemberCount; i++)
			{
				if (Global.IsValidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, i)))
				{
					hasAnyMember = true;
					break;
				}
			}

			if (hasAnyMember)
			{
				showEquipmentButton.state = ButtonState.On;
			}
			else
			{
				showEquipmentButton.state = ButtonState.Off;
			}
		}		 
	}
	private void SetChangeNameButton()
	{
		// Rename, like OK, is enabled whenever a slot is selected, even when the slot is empty.
		if (Global.IsInvalidValue(selectedIndex))
		{
			changeNameButton.state = ButtonState.Off;
		}
		else
		{
			changeNameButton.state = ButtonState.On;
		}
	}

	private void SetOkButton()
	{
		if (Global.IsInvalidValue(selectedIndex))
		{
			okButton.state = ButtonState.Off;
		}
		else
		{
			okButton.state = ButtonState.On;
		}
	}

	/// <summary>
	/// Called by the scroll view for each item. It hides items with an invalid index or an index
	/// past slotCount; otherwise it binds the row and marks it selected when the index equals
	/// selectedIndex.
	/// </summary>
	protected void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		WorldBossPresetListItem itemCompo = item.Target.GetComponent<WorldBossPresetListItem>();

		if (Global.IsInvalidValue(index))
		{
			itemCompo.gameObject.SetActive(false);
			return;
		}

		if (index >= WorldBossPresetTeamManager.instance.slotCount)
		{
			itemCompo.gameObject.SetActive(false);
			return;
		}

		itemCompo.SetData(index, false, selectedIndex == index);
		itemCompo.gameObject.SetActive(true);

		// Removing before adding leaves a recycled item, bound many times, with exactly one
		// subscription.
		itemCompo.OnSelectPresetSlotEvent -= OnSelectPresetSlotListItem;
		itemCompo.OnSelectPresetSlotEvent += OnSelectPresetSlotListItem;

		if (scrollItems.Contains(item) == false)
		{
			scrollItems.Add(item);
		}
	}

    //---------------------------------------------------------------------------
    // PacketHandler Method
    //---------------------------------------------------------------------------



    //---------------------------------------------------------------------------
    // PointerEvent Method
    //---------------------------------------------------------------------------
    protected void OnCloseButtonPressed(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }

	protected void OnOkButtonPressed(GameObject go)
	{
		// Both checks must pass, so a click on a disabled OK button does nothing.
		if (Global.IsInvalidValue(selectedIndex) || okButton.state != ButtonState.On)
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Save needs at least one valid entry in newPresetMembers; it then sends the selected slot
		// and the whole array.
		if (currentPopupType == PresetListPopupType.Save)
		{
			bool hasAnyMember = false;
			for (int i = 0; i < newPresetMembers.Length; i++)
			{
				if (Global.IsValidValue(newPresetMembers[i]))
				{
					hasAnyMember = true;
					break;
				}
			}

			if (hasAnyMember == true)
			{
				NetworkManager.instance.SendSetWorldBossPresetInfo(selectedIndex, newPresetMembers);
			}
			else
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);
			}
		}
		else if (currentPopupType == PresetListPopupType.Load)
		{
			// Load needs at least one member in the selected slot and asks for confirmation before
			// applying the slot to teamIndex.
			bool hasAnyMember = false;
			for (int i = 0; i < attackTeamManager.maxTeamMemberCount; i++)
			{
				if (Global.IsValidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, i)))
				{
					hasAnyMember = true;
					break;
				}
			}
			if (hasAnyMember == true)
			{
				string title = StringTableManager.GetString(UIText.PresetListPopupApply);
				AlarmManager.instance.AlarmClientMessage(title,			// 작성되어있는 프리셋을 적용합니다.
						delegate (MessageBoxResult messageBoxResult) {
							NetworkManager.instance.SendApplyWorldBossPresetInfo(selectedIndex, teamIndex);
						});
			}
			else
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupNotApply));
			}
		}
		else if (currentPopupType == PresetListPopupType.PVPLoad)
		{
			// The PVP modes need every position from 0 to maxTeamMemberCount-1 to be valid; with 5
			// positions and position 3 empty, the not-apply message appears.
			bool hasAnyMember = true;
			for (int i = 0; i < attackTeamManager.maxTeamMemberCount; i++)
			{
				if (Global.IsInvalidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, i)))
				{
					hasAnyMember = false;
					break;
				}
			}
			if (hasAnyMember == true)
			{
				string title = StringTableManager.GetString(UIText.PresetListPopupApply);
				// Position maxTeamMemberCount, one past the team positions, switches the title to
				// the PVP text when it holds a valid value.
				if (Global.IsValidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, attackTeamManager.maxTeamMemberCount)))
				{
					title = StringTableManager.GetString(UIText.PresetListPopupApplyPVP);
				}
				AlarmManager.instance.AlarmClientMessage(title,           // 작성되어있는 프리셋을 적용합니다.
						delegate (MessageBoxResult messageBoxResult) {
							// Combat power is read for selectedIndex, the slot being applied.
							NetworkManager.instance.SendApplyPresetInfoPVP(selectedIndex, WorldBossPresetTeamManager.instance.GetTeamCP(selectedIndex));
						});
			}
			else
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupNotApplyPVP));
			}
		}
		else if (currentPopupType == PresetListPopupType.PVPDefenseLoad)
		{
			// Uses the same full-team rule as PVPLoad; the defense request carries only the slot
			// index.
			bool hasAnyMember = true;
			for (int i = 0; i < attackTeamManager.maxTeamMemberCount; i++)
			{
				if (Global.IsInvalidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, i)))
				{
					hasAnyMember = false;
					break;
				}
			}
			if (hasAnyMember == true)
			{
				string title = StringTableManager.GetString(UIText.PresetListPopupApply);
				if (Global.IsValidValue(WorldBossPresetTeamManager.instance.GetMember(selectedIndex, attackTeamManager.maxTeamMemberCount)))
				{
					title = StringTableManager.GetString(UIText.PresetListPopupApplyPVPDefense);
				}
				AlarmManager.instance.AlarmClientMessage(title,           // 작성되어있는 프리셋을 적용합니다.
						delegate (MessageBoxResult messageBoxResult) {
							NetworkManager.instance.SendApplyPresetInfoPVPDefense(selectedIndex);
						});
			}
			else
			{
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupNotApplyPVPDefense));
			}
		}
	}

	protected void OnEquipmentButtonPressed(GameObject go)
	{
		// Ignored while the button is Off, meaning nothing is selected or the slot has no members.
		if (showEquipmentButton.state != ButtonState.On)
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		// The selected slot is stored on the manager before the equipment view is created and set
		// to WorldBossPreset data.
		WorldBossPresetTeamManager.instance.selectedPresetIndex = this.selectedIndex;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentViewPopup);
		EquipmentViewPopup equipmentViewPopup = GUIManager.instance.GetWindow(WindowType.EquipmentViewPopup) as EquipmentViewPopup;
		equipmentViewPopup.SetData(EquipmentViewPopupDataType.WorldBossPreset);
		GUIManager.instance.OpenWindow(WindowType.EquipmentViewPopup);
    }

	protected void OnChangeNameButtonPressed(GameObject go)
	{
		if (changeNameButton.state != ButtonState.On)
		{
			return;
		}

		if (Global.IsInvalidValue(selectedIndex))
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The popup is created, fetched, given the slot, then opened; SetData needs the window to
		// exist.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PresetNamePopup);
		PresetNamePopup presetNamePopup = GUIManager.instance.GetWindow(WindowType.PresetNamePopup) as PresetNamePopup;
		presetNamePopup.SetData(selectedIndex, true);
		GUIManager.instance.OpenWindow(WindowType.PresetNamePopup);
	}

	protected void OnSelectPresetSlotListItem(int index)
	{
		// Tapping the selected row again clears the selection; tapping another row moves it there.
		if (selectedIndex != index)
		{
			selectedIndex = index;
		}
		else
		{
			selectedIndex = -1;
		}

		// Every row is redrawn so only the new selection shows the mark, then the three buttons
		// are updated.
		presetSlotScrollView.UpdateItemCallback();
		SetShowEquipmentButton();
		SetChangeNameButton();
		SetOkButton();
	}

	private void OnEventUpdatePresetInfo(PresetListPopupEventType presetListPopupEventType)
	{
		// After a save reply, a message is shown and the popup closes when it is dismissed.
		if (presetListPopupEventType == PresetListPopupEventType.PresetSave)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupSave),
				delegate (MessageBoxResult messageBoxResult) {
					CloseWindow();
				});
		}
		else if (presetListPopupEventType == PresetListPopupEventType.PresetLoad)
		{
			// After a load reply, listeners are told before the popup closes.
			if (this.OnLoadPresetEvent != null)
			{
				this.OnLoadPresetEvent();
			}

			CloseWindow();
		}
		else if (presetListPopupEventType == PresetListPopupEventType.PresetExtend)
		{
			// After an extend reply, the list is rebuilt with the current slotCount.
			UpdateDisplay();
		}
		else if (presetListPopupEventType == PresetListPopupEventType.MoveShop)
		{
			CloseWindow();
		}
		else if (presetListPopupEventType == PresetListPopupEventType.ChangePresetName)
		{
			// After a rename reply, only the rows are redrawn so the new name shows; the selection
			// stays.
			presetSlotScrollView.UpdateItemCallback();
		}
	}
}
