/*
 * Shows the detail popup for platinum equipment, building on the base popup. Awake binds the
 * shared buttons and their localized labels once per object, while the transcend button and the
 * equipment inventory event are attached on enable and detached on disable. UpdateDisplay runs the
 * base display first and, for platinum items only, fills the set-effect labels and sets the
 * transcend button state. A click on that button reads the state back, either showing a message or
 * raising an inventory event carrying the item's instance id.
 */
using UnityEngine;

public class EquipmentDetailWithPlatinumPopup : EquipmentDetailPopup
{	
	[SerializeField] private UILabel uiEquipSetEffectTitle;
	[SerializeField] private UILabel uiEquipSetEffectDesc;
	/// <summary>
	/// On/off button whose state is written by UpdateTranscendButton and read again in
	/// OnClickTranscendButton to decide whether transcending may proceed.
	/// </summary>
	[SerializeField] private SpriteOnOff uiTranscendButton;
	
	private PortraitIconAsEquip uiEquipSetIcons = null;

	/// <summary>
	/// Bound once for the object's lifetime and removed in OnDestroy; the transcend button is
	/// handled separately in OnEnable.
	/// </summary>
	protected override void Awake()
	{
		UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick += OnEquipEnchantUPButtonClick;
		UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick += OnEquipSmeltButtonClick;
		UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick += OnEquipOptionChangeButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiEquipSetButton.gameObject).onClick += OnEquipSetButtonPressed;
		UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick += OnEquipUnSetButtonPressed;
		UIEventListener.Get(uiEquipChangeButton.gameObject).onClick += OnEquipChangeButtonPressed;
		UIEventListener.Get(uiDisassemblyLock.gameObject).onClick += OnDisassemblyLockButtonPressed;

		uiEquipSetButton.SetLabel(StringTableManager.GetString(UIText.CommonWear));
		uiEquipChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipChange));
		uiEquipGradeUPButton.SetLabel(StringTableManager.GetString(UIText.CommonGradeUP));
		uiEquipUnSetButton.SetLabel(StringTableManager.GetString(UIText.CommonUnset));
		uiEquipSmeltButton.SetLabel(StringTableManager.GetString(UIText.CommonSmelt));
		uiEquipOptionChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipOptionChangeTitle));
		uiDisassemblyLock.SetOnLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOn));
		uiDisassemblyLock.SetOffLabel(StringTableManager.GetString(UIText.EquipDisAssemblyLockButtonOff));
		uiTranscendButton.SetLabel(StringTableManager.GetString(UIText.EquipTranscend));
	}

	protected override void OnEnable()
	{
		// Paired with the removals in OnDisable, so repeated enable and disable cycles do not
		// stack duplicate handlers.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
		
		UIEventListener.Get(uiTranscendButton.gameObject).onClick += OnClickTranscendButton;
	}

	protected override void OnDisable()
	{				
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
		
		// Guarded because Unity's overloaded equality reports a destroyed object as null during
		// teardown.
		if(uiTranscendButton != null)
			UIEventListener.Get(uiTranscendButton.gameObject).onClick -= OnClickTranscendButton;
	}

	protected override void OnDestroy( )
	{
		if( uiEquipGradeUPButton != null)			UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick -= OnEquipEnchantUPButtonClick;
		if (uiEquipSmeltButton != null)             UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick -= OnEquipSmeltButtonClick;
		if (uiEquipOptionChangeButton != null)      UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick -= OnEquipOptionChangeButtonPressed;
		if( uiBackButton != null)					UIEventListener.Get(uiBackButton.gameObject).onClick -= OnCloseButtonPressed;
		if( uiEquipSetButton != null)				UIEventListener.Get(uiEquipSetButton.gameObject).onClick -= OnEquipSetButtonPressed;
		if( uiEquipUnSetButton != null)				UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick -= OnEquipUnSetButtonPressed;
		if( uiEquipChangeButton != null)			UIEventListener.Get(uiEquipChangeButton.gameObject).onClick -= OnEquipChangeButtonPressed;
		if (uiDisassemblyLock != null)              UIEventListener.Get(uiDisassemblyLock.gameObject).onClick -= OnDisassemblyLockButtonPressed;
		UtilFunc.Destroy(uiEquipSetIcons);		
	}

	public override void UpdateDisplay(InventoryEquipmentData item, EquipmentDetailPopupType type)
	{
		base.UpdateDisplay(item, type);
		
		// Non-platinum items return here, leaving the set labels and the transcend button as they
		// were before this call.
		if(item.isPlatinumEquip() == false) return;
		
		UpdateEquipSet();
		UpdateTranscendButton();
	}

	private void UpdateEquipSet()
	{
		// Count 1 selects the set entry for wearing a single piece of the item's set group.
		SetItemTable setItemData =  SetItemTableManager.instance.GetDataByIdAndCount(invenEquipData.data.setgroupid, 1);
		
		//세트아이템 타이틀 이름.
		uiEquipSetEffectTitle.text = setItemData.setName;
		
		//세트아이템 1개만 착용시 효과.
		uiEquipSetEffectDesc.text = SetItemTableManager.instance.GetSetBonusString(invenEquipData.data.setgroupid, 1,0);
	}
	
	protected override void UpdateTranscendButton()
	{
		// The state set here is the gate used on click, so the button's look and its behaviour
		// stay in step.
		if(invenEquipData.CanTranscend())
		{
			uiTranscendButton.state = ButtonState.On;
		}
		else
		{
			uiTranscendButton.state = ButtonState.Off;
		}
	}

	void OnTouchedEquipSetIconPressed(GameObject go)
	{		
	}

	void OnClickTranscendButton(GameObject go)
	{
		// A button in state None, or whose state value is 0, counts as unavailable: the cancel
		// sound plays, a message explains whether transcend is already maxed or the conditions are
		// unmet, and no event is raised.
		if(uiTranscendButton.state == ButtonState.None || uiTranscendButton.state == 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			
			if(invenEquipData.IsEnchantWithTrasncedMax())
				AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTrasncendMax);
			else
				AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipmentTrasncendNeedCondition);				
				
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);		
		// Passing the instance id lets the listener open the transcend popup for this exact item,
		// not just for one of the same type.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenTranscendPopup, invenEquipData.instanceId);
	}

 }
