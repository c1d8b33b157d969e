/*
 * Shows one equipment item's details and action buttons, and passes each press on either as a C#
 * event to subscribers or as a direct network request. A caller passes an item and an
 * EquipmentDetailPopupType to UpdateDisplay. It resets the popup, stores the item, lazily builds
 * the icon, fills in the name, quality, stats and lock state, sets the buttons for that type, and
 * opens the window with a back-input hook. CloseWindow clears the stored item and type, so
 * handlers rely on the popup being open. While enabled, the popup listens for inventory events so
 * it can redraw the lock state when the server answers a lock toggle. SetPositionOnAlchemy moves
 * the popup's tween target, and OnDisable puts it back.
 */
using UnityEngine;
using System.Collections;

public class EquipmentDetailPopup : WindowGUI
{
	/// <summary>
	/// Every handler except OnEquipSetUnSetHandler receives only the item's instanceId; the
	/// set/unset handler receives the whole data object plus a flag that is true for putting the
	/// item on.
	/// </summary>
	public delegate void OnQualityUPButtonHandler (long instanceID);	
	public delegate void OnSmeltButtonHandler (long instanceID);
	public delegate void OnEquipSetUnSetHandler(InventoryEquipmentData invenEquipData, bool takeOn);
	public delegate void OnEquipChangeHandler(long instanceID);
	public delegate void OnOptionButtonHandler(long instanceID);
	
	/// <summary>
	/// Subscribers perform the actual action. The grade-up and smelt handlers close the popup after
	/// raising their event, while set, change and option leave it open.
	/// </summary>
	public event OnQualityUPButtonHandler OnGradeUPButtonEvent;
	public event OnSmeltButtonHandler OnSmeltButtonEvent;
	public event OnEquipSetUnSetHandler OnEquipSetUnSetEvent;
	public event OnEquipChangeHandler OnEquipChangeEvent;
	public event OnOptionButtonHandler OnOptionButtonEvent;

	/// <summary>
	/// Local Y that SetPositionOnAlchemy writes into the tween's target in place of its own Y.
	/// </summary>
	private const float LeftDetailYPositionOnAlchemy = -325.0f;
	
	[SerializeField]	private GameObject uiEquipIconParent;
	[SerializeField]	protected UILabel uiEquipName;
	[SerializeField]	protected UILabel uiEquipDesc;
	/// <summary>
	/// Rows are filled in order by UpdateEquipSetEach, which checks Length before each write, so
	/// having fewer rows only cuts the list short.
	/// </summary>
	[SerializeField]	protected StatWithUpDownInComposeGUI[] uiEquipStats = new StatWithUpDownInComposeGUI[9 ];
	/// <summary>
	/// One marker per quality value: UpdateEquipInfo activates only the element whose index equals
	/// data.quality, so a quality outside 0..Length-1 leaves every marker hidden.
	/// </summary>
	[SerializeField]	private GameObject[] uiEquipEqualityColor = new GameObject[5 ];
	
	[SerializeField]	protected SpriteOnOff uiEquipGradeUPButton;
	[SerializeField]	protected SpriteOnOff uiEquipSmeltButton;
	[SerializeField]	protected SpriteOnOff uiEquipSetButton;
	[SerializeField]	protected SpriteOnOff uiEquipUnSetButton;
	[SerializeField]	protected SpriteOnOff uiEquipChangeButton;
	[SerializeField]	protected SpriteOnOff uiEquipOptionChangeButton;

	[SerializeField]	protected UIButton uiBackButton;
	[SerializeField]	protected UILabel uiCombatPower;
	[SerializeField]	private GameObject uiPreventTouch;
	[SerializeField]	protected SpriteOnOff uiDisassemblyLock;
	[SerializeField]	protected GameObject uiDisassemblyLockBackground;
	
	[SerializeField]	protected GameObject uiSetAlertParent;
	
	private bool _isLeftPopop = false;	
	public bool isLeftPopop
	{
		get { return _isLeftPopop; }
		set { _isLeftPopop = value; }	
	}
	
	/// <summary>
	/// Zero means the tween target has not been moved. A non-zero value is the Y saved by
	/// SetPositionOnAlchemy; OnDisable restores it and UpdateEquipInfo uses it to decide whether to
	/// show the set alert.
	/// </summary>
	protected float originalYPositionOnAlchemy = 0.0f;
	

	/// <summary>
	/// Set by UpdateDisplay and reset to None by Init on close. ChangeSetToChange and
	/// ReturnChangeToSet check it, and an ingredient type hides the lock toggle.
	/// </summary>
	protected EquipmentDetailPopupType currentPopupType = EquipmentDetailPopupType.None;

	/// <summary>
	/// Null from CloseWindow until the next UpdateDisplay; the click handlers dereference it
	/// without checking.
	/// </summary>
	public InventoryEquipmentData invenEquipData = null;
	protected PortraitIconAsEquip uiEquipIcon = null;

	/// <summary>
	/// Returns None when no item is shown; otherwise casts the table's equipCategory value.
	/// </summary>
	public EquipCategory category
	{
		get
		{
			if (invenEquipData == null)
				return EquipCategory.None;
			
			return (EquipCategory)invenEquipData.data.equipCategory;
		}
	}
	
	/// <summary>
	/// Listeners are attached once for the object's lifetime, and OnDestroy detaches exactly the
	/// same handlers.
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
		base.Awake();
	}

	/// <summary>
	/// The lock toggle gets separate on and off labels, so its text follows its ButtonState rather
	/// than being set here once.
	/// </summary>
	protected override void Start() 
	{
		uiEquipGradeUPButton.SetLabel(StringTableManager.GetString(UIText.CommonGradeUP));
		uiEquipSmeltButton.SetLabel(StringTableManager.GetString(UIText.CommonSmelt));
		uiEquipSetButton.SetLabel(StringTableManager.GetString(UIText.EquipTakeOn));
		uiEquipUnSetButton.SetLabel(StringTableManager.GetString(UIText.EquipTakeOff));
		uiEquipChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipChange));
		uiEquipOptionChangeButton.SetLabel(StringTableManager.GetString(UIText.EquipOptionChangeTitle));
		uiDisassemblyLock.SetOnLabel( StringTableManager.GetString( UIText.EquipDisAssemblyLockButtonOn));
		uiDisassemblyLock.SetOffLabel( StringTableManager.GetString( UIText.EquipDisAssemblyLockButtonOff));
	}
	
	/// <summary>
	/// Paired with the removal in OnDisable, so repeated enable/disable cycles never stack
	/// duplicate subscriptions.
	/// </summary>
	protected override void OnEnable() 
	{
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}
	
	protected override void OnDisable() 
	{
		// Puts the tween target back to its saved Y, then resets the field to zero so the next
		// opening starts unshifted unless SetPositionOnAlchemy runs again.
		if (originalYPositionOnAlchemy != 0.0f)	{
			TweenPosition tween = GetComponent<TweenPosition>();
			if (tween != null)
				tween.to = new Vector3(tween.to.x, originalYPositionOnAlchemy, tween.to.z);	
			
			originalYPositionOnAlchemy = 0.0f;
		}
		
		// Skips the unsubscribe when the generator instance is null.
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}
	
	protected override void OnDestroy()	
	{
		if (uiEquipGradeUPButton != null) 
		{
			UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick -= OnEquipEnchantUPButtonClick;
		}	
		if (uiEquipSmeltButton != null) 
		{
			UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick -= OnEquipSmeltButtonClick;
		}	
		if (uiEquipOptionChangeButton != null) 
		{
			UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick -= OnEquipOptionChangeButtonPressed;
		}			
		if (uiBackButton != null) 
		{
			UIEventListener.Get(uiBackButton.gameObject).onClick -= OnCloseButtonPressed;
		}
		if (uiEquipSetButton != null) 
		{
			UIEventListener.Get(uiEquipSetButton.gameObject).onClick -= OnEquipSetButtonPressed;
		}	
		if (uiEquipUnSetButton != null) 
		{
			UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick -= OnEquipUnSetButtonPressed;
		}	
		if (uiEquipChangeButton != null) 
		{
			UIEventListener.Get(uiEquipChangeButton.gameObject).onClick -= OnEquipChangeButtonPressed;
		}			
		if (uiDisassemblyLock != null) 
		{
			UIEventListener.Get(uiDisassemblyLock.gameObject).onClick -= OnDisassemblyLockButtonPressed;
		}
		
		// The icon was instantiated by CreateEquipIcon and belongs to this popup, so it is
		// destroyed along with it.
		if (uiEquipIcon != null)
		{
			UtilFunc.Destroy(uiEquipIcon.gameObject);
		}
	}

	/// <summary>
	/// Registers OnCloseButtonPressed with the input controller so back input closes the popup;
	/// CloseWindow removes the same delegate.
	/// </summary>
	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnCloseButtonPressed);
		return base.OpenWindow();
	}
	
	/// <summary>
	/// Init runs before the base close, so stored item data never outlives an open popup.
	/// </summary>
	public override bool CloseWindow()
	{
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}
		
		Init();

		return base.CloseWindow();
	}
	
	/// <summary>
	/// A null item is ignored and leaves the popup as it was. CreateEquipIcon must run before
	/// uiEquipIcon.UpdateDisplay because it creates the icon on first use. SetButtonAsEquip runs
	/// after the data is stored because every button rule reads invenEquipData.
	/// </summary>
	public virtual void UpdateDisplay(InventoryEquipmentData item, EquipmentDetailPopupType type)
   	{
		if (item == null)
			return;

		Init();
		
		invenEquipData = item;
		currentPopupType = type;
		
		// The touch blocker is optional; when assigned, it is active for every popup type except
		// EquipmentCompose_Base.
		if (uiPreventTouch != null)
		{
			if (currentPopupType == EquipmentDetailPopupType.EquipmentCompose_Base) // 합성창에서는 예외적으로 터치가능하도록
				uiPreventTouch.gameObject.SetActive(false);
			else
				uiPreventTouch.gameObject.SetActive(true);
		}

		CreateEquipIcon();
		UpdateEquipInfo();

		uiEquipIcon.UpdateDisplay(invenEquipData);
		UpdateDisAssemblyButton();
		
		SetButtonAsEquip(type);
      	OpenWindow();
   	}
   	
   	private void Init()
   	{
		invenEquipData = null;
		currentPopupType = EquipmentDetailPopupType.None;
	}

	/// <summary>
	/// Stats are drawn with no comparison item and isShowCombat false, so no up/down markers appear
	/// and the combat power label is hidden.
	/// </summary>
	private void UpdateEquipInfo()
	{
		uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(invenEquipData);
		UpdateEquipStat(null);
		
		if (uiEquipEqualityColor != null)
		{
			for (int i = 0; i < uiEquipEqualityColor.Length; i++)
			{
				if (uiEquipEqualityColor[i] == null)
					continue;
				
				if (i == invenEquipData.data.quality)
					uiEquipEqualityColor[i].SetActive(true);
				else
					uiEquipEqualityColor[i].SetActive(false);
			}
		}
		
		if (uiSetAlertParent != null)
		{
			// For example, an unshifted popup (field still 0) never shows the alert, even for a
			// set item.
			bool isShowSetAlert = false;
			// 세트 효과의 대상이되는 경고표시는 특수하게 위치가 달라지므로 어쩔수 없이 별도 예외처리함.
			if (originalYPositionOnAlchemy != 0.0f && invenEquipData.isSetEquip() == true)
				isShowSetAlert = true;
			
			uiSetAlertParent.SetActive(isShowSetAlert);
		}
	}
	
	/// <summary>
	/// There are three cases. Ingredient views hide the lock toggle. A locked item shows the toggle
	/// On with its background. An unlocked item shows the toggle Off and hides the background.
	/// </summary>
	private void UpdateDisAssemblyButton(bool isAlreay = true)
	{
		if (currentPopupType == EquipmentDetailPopupType.EquipmentCompose_Ingredient)
		{
			if (uiDisassemblyLock != null)
				uiDisassemblyLock.gameObject.SetActive(false);
		}
		else if (invenEquipData.IsDisAssemblyLock() == true)
		{
			if (uiDisassemblyLock != null)
			{
				uiDisassemblyLock.state = ButtonState.On;
				uiDisassemblyLock.gameObject.SetActive(true);		
			}
			
			if (uiDisassemblyLockBackground != null)
				uiDisassemblyLockBackground.SetActive(true);
		}
		else
		{
			if (uiDisassemblyLock != null)
			{
				uiDisassemblyLock.state = ButtonState.Off;
				uiDisassemblyLock.gameObject.SetActive(true);		
			}

			if (uiDisassemblyLockBackground != null)
				uiDisassemblyLockBackground.SetActive(false);
		}
	}
	
	/// <summary>
	/// Empty hook for subclasses; OnEquipInventory calls it after a lock change.
	/// </summary>
	protected virtual void UpdateDiverButton()
	{
	}

	protected virtual void UpdateTranscendButton()
	{
	}

	/// <summary>
	/// Every row is hidden and the description cleared first, so a null item leaves a blank panel.
	/// Magic equipment shows only its description text and leaves the combat label untouched.
	/// Otherwise the rows are filled and combat power is shown either for the wearer of this item
	/// or, with a comparison item, as a simulated value for that item's wearer.
	/// </summary>
	public void UpdateEquipStat(InventoryEquipmentData compareEquipData, bool isShowCombat = false)
	{
		// init ui
		for (int i = 0; i < uiEquipStats.Length; ++i)
			uiEquipStats[i].gameObject.SetActive(false);

		uiEquipDesc.text = string.Empty;

		if (invenEquipData == null)
			return;

		// set ui
		if (invenEquipData.isMagicEquip() == true)
		{
            uiEquipDesc.text = EquipmentStringManager.EquipmentMagicString(invenEquipData.data);
		}
		else
		{
			UpdateEquipSetEach( invenEquipData, compareEquipData, uiEquipStats );
			
			if( compareEquipData == null )
			{ 
				
				if( isShowCombat == true)
				{
					// Power of the creature that currently wears the shown item, looked up through
					// creatureInstanceID.
					InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem( invenEquipData.creatureInstanceID );
					int power = GameRule.GetCombatPower( creatureData );
					uiCombatPower.text = GameRule.instance.GetCombatString( HeroStatType.CombatPower, power, false, false );
					uiCombatPower.gameObject.SetActive( true );
				}
				else
				{
					uiCombatPower.text = string.Empty;
					uiCombatPower.gameObject.SetActive( false );
				}
			}
			else
			{
				// The creature wearing compareEquipData is used, and the result is its power as if
				// it wore invenEquipData.
				InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItem( compareEquipData.creatureInstanceID );
				
				if( creatureData == null )
				{
					uiCombatPower.text = string.Empty;
					uiCombatPower.gameObject.SetActive( false );
					return;
				}
					
				int currentPower = GameRule.GetCombatPower( creatureData );
				int futurePower = GameRule.FetchSimulatedCombatPower( creatureData, invenEquipData );
				bool isChanged = ( futurePower != currentPower );
				// For example, current 1200 and future 1350 gives Win with isChanged true; 1200
				// and 1200 gives Equal with isChanged false, so the label shows no change.
				CombatPowerSignType signType = ( currentPower == futurePower ) ? CombatPowerSignType.Equal: ( currentPower < futurePower ) ? CombatPowerSignType.Win: CombatPowerSignType.Lose;
				uiCombatPower.text = GameRule.instance.GetCombatString( HeroStatType.CombatPower, futurePower, false, isChanged, signType, isChanged, signType );
				uiCombatPower.gameObject.SetActive( true );
			}
		}
	}

    /// <summary>
    /// Packs valid lines into consecutive rows, skipping invalid strings: up to 9 base stats, each
    /// with its comparison direction, then up to 4 potentials, then the special option. It never
    /// hides unused rows, so callers hide them first. For example, with 9 rows, 7 valid stats and 3
    /// potentials, the count reaches 7, then 8 and 9 with the first two potentials; the third
    /// potential breaks the loop and the special option returns early.
    /// </summary>
    public static void UpdateEquipSetEach(InventoryEquipmentData invenEquipData, InventoryEquipmentData compareEquipData, StatWithUpDownInComposeGUI[] statUIs)
    {
		int equipCount = 0;
		string equipStatTXT = string.Empty;
		for (int i=0 ; i<9 ; i++)
		{
			if(statUIs.Length <= equipCount)
				break;

			equipStatTXT = invenEquipData.GetStatStringAtIndex(i);
			if(Global.IsValidValue(equipStatTXT))
			{
				StatUpDownType enumStatUpDownType = GameRule.CompareEquipStat(invenEquipData, compareEquipData, i);
				statUIs[equipCount].StatShow(equipStatTXT, enumStatUpDownType);
				statUIs[equipCount].gameObject.SetActive(true);
				equipCount++;
			}
		}
		string potentialStat = string.Empty;
		for (int i=0 ; i<4 ; i++)
		{
			if(statUIs.Length <= equipCount)
				break;

			potentialStat = invenEquipData.GetPotentialStringAtIndex(i);
			if(Global.IsValidValue(potentialStat))
			{
				statUIs[equipCount].StatShow(potentialStat, StatUpDownType.None);
				statUIs[equipCount].gameObject.SetActive(true);
				equipCount++;
			}
		}

		// The special option takes the next free row but does not advance equipCount, since
		// nothing comes after it.
		string specialOption = invenEquipData.GetSpecialOptionString();
		if(Global.IsValidValue(specialOption))
		{
			if(statUIs.Length <= equipCount)
				return;

			statUIs[equipCount].StatShow(specialOption, StatUpDownType.None);
			statUIs[equipCount].gameObject.SetActive(true);
		}
    }

    /// <summary>
    /// Fills rows from table data only: base stats with no comparison, then one placeholder
    /// potential line for each slot the quality allows.
    /// </summary>
    public static void UpdateUnKnownEquipSetEachU(EquipTable equipData, StatWithUpDownInComposeGUI[] statUIs)
    {
		int equipCount = 0;
		string equipStatTXT = string.Empty;
		for (int i=0 ; i<9 ; i++)
		{
			if(statUIs.Length <= equipCount)
				break;

			equipStatTXT = EquipmentStringManager.EquipmentStatInUnknown( equipData, i);
			if(Global.IsValidValue(equipStatTXT))
			{
				StatUpDownType enumStatUpDownType = StatUpDownType.None;
				statUIs[equipCount].StatShow(equipStatTXT, enumStatUpDownType);
				statUIs[equipCount].gameObject.SetActive(true);
				equipCount++;
			}	
		}

		string potentialStat = string.Empty;
		// For example, a count of 2 gives two placeholder rows; any count above 4 is capped at 4
		// by the loop.
		int potentialCount = GameRule.GetPossiblePotentialCount( (EquipQuality)equipData.quality );
		
		// 가능한 잠재능력 갯수만큼 Unknown 메세지를 넣어준다.
		for (int i=0 ; i<4 ; i++)
		{
			if(statUIs.Length <= equipCount)
				break;

			potentialStat = string.Empty;
			
			if( i < potentialCount )
				potentialStat = StringTableManager.GetString( UIText.EquipUnkownPotential );			
			
			if(Global.IsValidValue(potentialStat))
			{
				statUIs[equipCount].StatShow(potentialStat, StatUpDownType.None);
				statUIs[equipCount].gameObject.SetActive(true);
				equipCount++;
			}
		}
    }

   	/// <summary>
   	/// Creates the icon only once and reuses it afterwards. It is parented under uiEquipIconParent
   	/// using the prefab's transform, then placed at the parent's origin.
   	/// </summary>
   	private void CreateEquipIcon()
   	{
   		if (uiEquipIcon == null)
   		{
			WidgetGUIPrefabs info = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
   			uiEquipIcon = Instantiate(info.equipIconPrefab) as PortraitIconAsEquip;
			UtilFunc.SetTransform(uiEquipIcon.gameObject, uiEquipIconParent.transform, info.equipIconPrefab.transform);
			uiEquipIcon.transform.localPosition = Vector3.zero;
			uiEquipIcon.gameObject.SetActive(true);
   		}
   	}
   	
   	/// <summary>
   	/// Visibility and states are first set from the item itself (worn or not, smelt or grade-up,
   	/// option change allowed), and then the popup type overrides states. For EquipmentSet_Hero only
   	/// the unset state is forced On; everything else keeps what the helpers set.
   	/// </summary>
   	private void SetButtonAsEquip(EquipmentDetailPopupType type)
   	{
   		uiEquipChangeButton.gameObject.SetActive(false);
   		UpdateButtonSet();
   		UpdateButtonSmelt();
   		UpdateButtonOptionChange();
   		
		if (type == EquipmentDetailPopupType.EquipmentCompose_Base)
		{
			uiEquipChangeButton.state = ButtonState.Off;
   			uiEquipSetButton.state = ButtonState.Off;
   			uiEquipUnSetButton.state = ButtonState.Off;
   			uiEquipOptionChangeButton.state = ButtonState.Off;
		}
		else if (type == EquipmentDetailPopupType.EquipmentCompose_Ingredient)
		{
			uiEquipChangeButton.gameObject.SetActive(false);
			uiEquipSetButton.state = ButtonState.Off;
			uiEquipUnSetButton.gameObject.SetActive(false);
			uiEquipGradeUPButton.state = ButtonState.Off;
			uiEquipSmeltButton.state = ButtonState.Off;
			uiEquipOptionChangeButton.state = ButtonState.Off;
		}
		else if (type == EquipmentDetailPopupType.EquipmentSet_Inventory)
		{
			if (GameRule.IsEnableEquip(invenEquipData.data) == true)
			{
				uiEquipSetButton.state = ButtonState.On;
				uiEquipUnSetButton.state = ButtonState.On;
			}
			else
			{
				uiEquipSetButton.state = ButtonState.Off;
				uiEquipUnSetButton.state = ButtonState.Off;
			}
		}
		else if (type == EquipmentDetailPopupType.EquipmentSet_Hero)
		{
			uiEquipUnSetButton.state = ButtonState.On;
		} else if (type == EquipmentDetailPopupType.None)
		{
			uiEquipGradeUPButton.state = ButtonState.Off;
			uiEquipSmeltButton.state = ButtonState.Off;
			uiEquipChangeButton.state = ButtonState.Off;
			uiEquipSetButton.state = ButtonState.Off;
			uiEquipUnSetButton.state = ButtonState.Off;
			uiEquipOptionChangeButton.state = ButtonState.Off;
		}
   	}
   	
   	/// <summary>
   	/// Only for inventory popups: swaps the set and unset buttons for an active change button.
   	/// ReturnChangeToSet reverses this.
   	/// </summary>
   	public void ChangeSetToChange()
   	{
   		if (currentPopupType != EquipmentDetailPopupType.EquipmentSet_Inventory)
   			return;
   		
   		uiEquipChangeButton.gameObject.SetActive(true);
   		uiEquipChangeButton.state = ButtonState.On;
   		uiEquipUnSetButton.gameObject.SetActive(false);
   		uiEquipSetButton.gameObject.SetActive(false);
   	}

   	public void ReturnChangeToSet()
   	{
   		if (currentPopupType != EquipmentDetailPopupType.EquipmentSet_Inventory)
   			return;
   		
   		uiEquipChangeButton.gameObject.SetActive(false);
   		// UpdateButtonSet restores visibility only, so the set/unset states from SetButtonAsEquip
   		// still apply.
   		UpdateButtonSet();
   	}
   	
	/// <summary>
	/// Chooses which of the two buttons is visible from the worn state and leaves their
	/// ButtonStates alone.
	/// </summary>
	public void UpdateButtonSet()
	{
		if (invenEquipData.isWeared() == true)
		{
   			uiEquipSetButton.gameObject.SetActive(false);
   			uiEquipUnSetButton.gameObject.SetActive(true);
		}
		else
		{
   			uiEquipSetButton.gameObject.SetActive(true);
   			uiEquipUnSetButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Smelt takes priority: when smelting is possible it replaces the grade-up button and is
	/// always On. Otherwise grade-up is shown, and is On or Off according to isGradeUP.
	/// </summary>
	private void UpdateButtonSmelt()
	{
		if (invenEquipData.isSmeltUP() == true)
		{
			uiEquipSmeltButton.gameObject.SetActive(true);
			uiEquipSmeltButton.state = ButtonState.On;
			uiEquipGradeUPButton.gameObject.SetActive(false);
		}
		else
		{
			uiEquipSmeltButton.gameObject.SetActive(false);
			uiEquipGradeUPButton.gameObject.SetActive(true);
			if (invenEquipData.isGradeUP() == true)
				uiEquipGradeUPButton.state = ButtonState.On;
			else
				uiEquipGradeUPButton.state = ButtonState.Off;
		}
	}

	private void UpdateButtonOptionChange()
	{
		if(invenEquipData.isOptionChange() == true )
		{
			uiEquipOptionChangeButton.state = ButtonState.On;
		}
		else
		{
			uiEquipOptionChangeButton.state = ButtonState.Off;
		}
	}
	
	/// <summary>
	/// Saves the tween's current target Y and replaces it with LeftDetailYPositionOnAlchemy. It
	/// does nothing when the object has no TweenPosition.
	/// </summary>
	public void SetPositionOnAlchemy()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		if (tween == null)
			return;
		
		originalYPositionOnAlchemy = tween.to.y;
		tween.to = new Vector3(tween.to.x, LeftDetailYPositionOnAlchemy, tween.to.z);
	}
   	
	/// <summary>
	/// Exposes the raw button GameObjects to other code.
	/// </summary>
	public GameObject uiEquipEnchantUPButtonObj
	{
		get { return uiEquipGradeUPButton.gameObject; }
	}

	public GameObject uiEquipSetButtonObj
	{
		get { return uiEquipSetButton.gameObject; }
	}

	/// <summary>
	/// An Off button is ignored, and the listed magic weapon types get a message instead. Otherwise
	/// the event is raised before CloseWindow because closing nulls invenEquipData.
	/// </summary>
	protected void OnEquipEnchantUPButtonClick(GameObject go)
	{
		if (uiEquipGradeUPButton.state == ButtonState.Off)
			return;

		if (invenEquipData.data.magicequip == (int)MagicEquipType.CasualWeapon || 
			invenEquipData.data.magicequip == (int)MagicEquipType.ElementWand_Rare || 
			invenEquipData.data.magicequip == (int)MagicEquipType.ElementWand_Common ||
			invenEquipData.data.magicequip == (int)MagicEquipType.ElementWand_Epic ||
			invenEquipData.data.magicequip == (int)MagicEquipType.ElementWand_Unique)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotUprageEquipment);
			return;
		}
		
		if (OnGradeUPButtonEvent != null)	
			OnGradeUPButtonEvent(invenEquipData.instanceId);

		CloseWindow();
	}	
	
	/// <summary>
	/// Same order as grade-up: check state, raise event with the instance ID, then close.
	/// </summary>
	protected void OnEquipSmeltButtonClick(GameObject go)
	{
		if (uiEquipSmeltButton.state == ButtonState.Off)
			return;
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (OnSmeltButtonEvent != null)	
			OnSmeltButtonEvent(invenEquipData.instanceId);

		CloseWindow();
	}

	/// <summary>
	/// Both None and Off are ignored, and equip eligibility is checked again at press time; the
	/// subscriber receives takeOn true.
	/// </summary>
	protected void OnEquipSetButtonPressed(GameObject go)
	{
		if (ButtonState.None == uiEquipSetButton.state || ButtonState.Off == uiEquipSetButton.state)
			return;
		
		if (GameRule.IsEnableEquip(invenEquipData.data) == false)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_EQUIPMENT_DISABLE_EQUIP);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if(OnEquipSetUnSetEvent != null)
			OnEquipSetUnSetEvent(invenEquipData, true);
	}

	/// <summary>
	/// Unlike set, unset goes straight to the network. A bound item (isBelong) is priced by its
	/// unSetCount; with no price entry or a price of zero or less it is removed for free, otherwise
	/// the player confirms a gold cost in a message box.
	/// </summary>
	protected void OnEquipUnSetButtonPressed(GameObject go)
	{
		if (ButtonState.None == uiEquipUnSetButton.state || ButtonState.Off == uiEquipUnSetButton.state)
			return;

		if (GameRule.IsEnableEquip(invenEquipData.data) == false)
		{
			AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_EQUIPMENT_DISABLE_EQUIP);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (invenEquipData.isBelong() == true)
		{
			string strBelong = StringTableManager.GetString(ClientMessage.ConfirmEquipUnSetWithBelong);
			ShopData setData = ShopDataManager.instance.GetDataWithEquipUnSetCount(invenEquipData.unSetCount);
			if (setData == null || setData.goldPrice <= 0)
				NetworkManager.instance.SendSetEquipment(-1, invenEquipData.instanceId, false, string.Empty);
			else
				ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, new MessageBoxData.DelegateResultHanlder( UnSetEquipWithBelong ),  
				strBelong, setData.goldPrice.ToString(), "",	SpriteManager.GetShopMoneyIconName(RewardType.Gold), 0);
		}
		else			
			NetworkManager.instance.SendSetEquipment(-1, invenEquipData.instanceId, false, string.Empty);
	}
	
	/// <summary>
	/// Runs only on OK. It looks up the price again and sends the paid flag with the shop ID
	/// formatted as uppercase hexadecimal, provided ShopManager allows the purchase.
	/// </summary>
	private void UnSetEquipWithBelong(MessageBoxResult resoultType)
	{
		if (resoultType.resultType != MessageBoxResultType.OK)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		ShopData setData = ShopDataManager.instance.GetDataWithEquipUnSetCount(invenEquipData.unSetCount);
		
		if (ShopManager.instance.IsEnablePurchasePrice(setData) == true)
		NetworkManager.instance.SendSetEquipment(-1, invenEquipData.instanceId, true, setData.shopId.ToString("X"));
	}
	
	/// <summary>
	/// Raises the change event and leaves the popup open for the subscriber to act on.
	/// </summary>
	protected void OnEquipChangeButtonPressed(GameObject go)
	{
		if (ButtonState.None == uiEquipChangeButton.state || ButtonState.Off == uiEquipChangeButton.state)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (OnEquipChangeEvent != null)	
			OnEquipChangeEvent(invenEquipData.instanceId);
	}
	
	/// <summary>
	/// Requests the opposite of the current lock state. The UI is not changed here but in
	/// OnEquipInventory when the result event arrives.
	/// </summary>
	protected void OnDisassemblyLockButtonPressed( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		bool isLockItem = invenEquipData.IsDisAssemblyLock();
		
		NetworkManager.instance.SendSetEquipmentDisassemblyLock( invenEquipData.instanceId, !isLockItem );
	}	

	/// <summary>
	/// Only Off is ignored; a None state still goes through here, unlike the set and unset buttons.
	/// </summary>
	protected void OnEquipOptionChangeButtonPressed(GameObject go)
	{
		if( ButtonState.Off == uiEquipOptionChangeButton.state )
			return;
			
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if(OnOptionButtonEvent != null)
			OnOptionButtonEvent(invenEquipData.instanceId);
	}

	/// <summary>
	/// Shared by the back button and the input controller's popup stack, which both end in
	/// CloseWindow.
	/// </summary>
	protected void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	/// <summary>
	/// Reacts only to lock events for the item being shown. It reads the lock state from
	/// invenEquipData again, so the icon and toggle show whatever the data holds when the event
	/// arrives. Locking plays a sound and tweens the background in; unlocking hides the background.
	/// </summary>
	protected void OnEquipInventory( EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID )
	{
		if( invenEvent == EquipInventoryEventType.DisAssemblyLock )
		{
			if( instanceID != invenEquipData.instanceId )
				return;

			bool isLockItem = invenEquipData.IsDisAssemblyLock();
			
			if( isLockItem )
			{
				SoundManager.PlaySFX(UISoundType.EquipLock, uiEquipIcon.gameObject );

				if( uiDisassemblyLockBackground != null )
				AnimationUtil.PlayTweenWithChildren( uiDisassemblyLockBackground, true, 1 );
			}
			else
			{
				if( uiDisassemblyLockBackground != null )
					uiDisassemblyLockBackground.SetActive(false);
			}
			
			uiEquipIcon.UpdateDisplay( invenEquipData );
			uiEquipIcon.UpdateDisplayAtAssemblyLock( isLockItem );
			UpdateDisAssemblyButton( false );
			
			UpdateDiverButton();
			
			// 얼마만큼 있다가 잠그거나 해제할수 있도록 하기
      		GUIManager.instance.OpenWindow( WindowType.InputBreaker );
      		
			// The coroutine runs on this component and closes the breaker opened just above.
			StartCoroutine( CloseInputbreak() );
		}
	}	
	
	/// <summary>
	/// Waits half a second of scaled game time, then closes the input breaker.
	/// </summary>
	private IEnumerator CloseInputbreak()
	{
		yield return new WaitForSeconds( 0.5f );
		
		GUIManager.instance.CloseWindow( WindowType.InputBreaker );
	}
}
