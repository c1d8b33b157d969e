using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team preset list: one row per preset slot, one of them selected. In Save mode OK keeps the
/// given members as the selected preset; in Load mode OK applies the selected preset to the given
/// attack team. The name button renames the selected preset. The server's answers come back
/// through OnUpdatePresetInfo.
/// </summary>
public class PresetListPopup : WindowGUI
{
	public delegate void OnLoadPresetHandler();
	public event OnLoadPresetHandler OnLoadPresetEvent;

	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private SpriteOnOff changeNameButton;
	[SerializeField]
	private Transform uiSlotRoot;
	[SerializeField]
	private UIButton cancelButton;
	[SerializeField]
	private SpriteOnOff okButton;

	private readonly List<PresetListItem> slotItems = new List<PresetListItem>();

	private PresetListPopupType currentPopupType = PresetListPopupType.None;

	/// <summary>
	/// The members a save keeps (Save mode).
	/// </summary>
	private long[] newPresetMembers;

	/// <summary>
	/// The attack team a load fills (Load mode).
	/// </summary>
	private int teamIndex = -1;

	/// <summary>
	/// -1: nothing selected.
	/// </summary>
	private int selectedIndex = -1;

	protected override void Awake()
	{
		UIEventListener.Get(cancelButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(okButton.gameObject).onClick += OnOkButtonPressed;
		UIEventListener.Get(changeNameButton.gameObject).onClick += OnChangeNameButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdatePresetInfo += OnEventUpdatePresetInfo;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnUpdatePresetInfo -= OnEventUpdatePresetInfo;
	}

	public override bool OpenWindow()
	{
		bool ret = base.OpenWindow();
		UpdateDisplay();
		return ret;
	}

	public void SetData(PresetListPopupType presetListPopupType, int teamIndex, long[] newPresetMembers)
	{
		selectedIndex = -1;
		currentPopupType = presetListPopupType;
		this.teamIndex = teamIndex;
		this.newPresetMembers = newPresetMembers;
		titleLabel.text = StringTableManager.GetString(currentPopupType == PresetListPopupType.Save ? UIText.PresetListPopupSaveTitle : UIText.PresetListPopupLoadTitle);
		okButton.SetLabel(StringTableManager.GetString(currentPopupType == PresetListPopupType.Save ? UIText.PresetListPopupSaveButton : UIText.PresetListPopupLoadButton));
	}

	/// <summary>
	/// One row per preset slot the lord has, the selected one marked; the buttons need a selection.
	/// </summary>
	private void UpdateDisplay()
	{
		UtilFunc.DestroyChild(uiSlotRoot);
		slotItems.Clear();
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PresetListItem prefab = prefabs.presetListItem;
		for (int i = 0; i < PresetTeamManager.instance.slotCount; i++)
		{
			PresetListItem item = Instantiate(prefab) as PresetListItem;
			UtilFunc.SetTransform(item.gameObject, uiSlotRoot, prefab.transform);
			item.SetData(i, i == selectedIndex);
			item.OnSelectPresetSlotEvent += OnSelectPresetSlotListItem;
			slotItems.Add(item);
		}
		ButtonState state = Global.IsInvalidValue(selectedIndex) ? ButtonState.Off : ButtonState.On;
		changeNameButton.state = state;
		okButton.state = state;
	}

	/// <summary>
	/// Whether the preset (or, below 0, the members to save) holds a hero.
	/// </summary>
	private bool HasAnyMember(int presetIndex)
	{
		for (int i = 0; i < PresetTeamManager.instance.maxTeamMemberCount; i++)
		{
			long member = presetIndex < 0 ? (i < newPresetMembers.Length ? newPresetMembers[i] : -1) : PresetTeamManager.instance.GetMember(presetIndex, i);
			if (Global.IsValidValue(member))
				return true;
		}
		return false;
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	private void OnOkButtonPressed(GameObject go)
	{
		if (Global.IsInvalidValue(selectedIndex) || okButton.state != ButtonState.On)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (currentPopupType == PresetListPopupType.Save)
		{
			// A team with no hero is not saved.
			if (HasAnyMember(-1))
				NetworkManager.instance.SendSetPresetInfo(selectedIndex, newPresetMembers);
			else
				AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamNeedOne);
		}
		else if (currentPopupType == PresetListPopupType.Load)
		{
			if (HasAnyMember(selectedIndex))
				NetworkManager.instance.SendApplyPresetInfo(selectedIndex, teamIndex);
			else
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupNotApply));
		}
	}

	private void OnChangeNameButtonPressed(GameObject go)
	{
		if (changeNameButton.state != ButtonState.On || Global.IsInvalidValue(selectedIndex))
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PresetNamePopup);
		PresetNamePopup presetNamePopup = GUIManager.instance.GetWindow(WindowType.PresetNamePopup) as PresetNamePopup;
		presetNamePopup.SetData(selectedIndex, false);
		GUIManager.instance.OpenWindow(WindowType.PresetNamePopup);
	}

	/// <summary>
	/// Tapping the selected slot again clears the selection.
	/// </summary>
	private void OnSelectPresetSlotListItem(int index)
	{
		selectedIndex = selectedIndex != index ? index : -1;
		UpdateDisplay();
	}

	private void OnEventUpdatePresetInfo(PresetListPopupEventType presetListPopupEventType)
	{
		if (presetListPopupEventType == PresetListPopupEventType.PresetSave)
		{
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(UIText.PresetListPopupSave));
			CloseWindow();
		}
		else if (presetListPopupEventType == PresetListPopupEventType.PresetLoad)
		{
			// Listeners hear of it before the close drops the subscription.
			if (OnLoadPresetEvent != null)
				OnLoadPresetEvent();
			CloseWindow();
		}
		else if (presetListPopupEventType == PresetListPopupEventType.PresetExtend || presetListPopupEventType == PresetListPopupEventType.ChangePresetName)
		{
			UpdateDisplay();
		}
	}
}
