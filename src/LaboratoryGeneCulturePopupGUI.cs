/*
 * Drives the laboratory's gene culture popups: a shared base that shows and hides a root object
 * and wires a close button, a culture popup for choosing a gene and sending a culture request, a
 * read-only list popup, and a detail popup of obtainable creatures. Each list popup has
 * GeneCultureManager.instance.LoadGeneList fill the gene list for a culture type, then hands it to
 * a UIScrollView2, which calls back once per row to fill a pooled element. In the culture popup,
 * selecting a gene opens a stack count popup, and its result sets selectedGeneCount. The culture
 * button then sends that count divided by NeedCount as batches through LaboratoryGUI. Start must
 * run before any clicks arrive, and the isGeneCulturing flag set when a culture is sent blocks
 * closing until it is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LaboratoryGeneCulturePopupGUIBase
{
	/// <summary>
	/// Root object that OpenWindow shows and CloseWindow hides; the popup's visibility depends on
	/// it alone.
	/// </summary>
	[SerializeField] protected GameObject	uiRoot;
	[SerializeField] protected UIButton		uiCloseButton;

	[SerializeField] protected UILabel		uiWindowNames;

    /// <summary>
    /// Raised after the popup has closed from the close button or the popup input action, so owners
    /// can react to the dismissal.
    /// </summary>
    public event OnPressedCloseButtonHandler	OnPressedCloseButtonEvent;

	public LaboratoryGeneCulturePopupGUIBase()
    { }
	
	/// <summary>
	/// Registers the close button's click listener. The derived classes call this from their own
	/// Start, so the close button does nothing until it runs.
	/// </summary>
	public void Start()
	{
        UIEventListener.Get(uiCloseButton.gameObject).onClick += this.OnCloseButtonPressed;
	}

	/// <summary>
	/// Removes the listener added in Start; the null check covers a button that is already gone at
	/// teardown.
	/// </summary>
	public void OnDestroy()
	{
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
	}

	/// <summary>
	/// Pushes the close handler onto InputController's popup stack before showing the root, so the
	/// popup-closing input is routed to OnCloseButtonPressed. CloseWindow removes that same
	/// handler, so the two calls must stay paired.
	/// </summary>
	public bool OpenWindow()
	{
		InputController.instance.PushPopup(this.OnCloseButtonPressed, false);
		uiRoot.SetActive(true);
		return true;
	}

	public bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction( this.OnCloseButtonPressed );

		uiRoot.SetActive(false);
		return true;
	}

	/// <summary>
	/// Shared by the close button and the InputController popup action. The call below resolves to
	/// the base CloseWindow, because CloseWindow is not virtual, so the culture popup's
	/// isGeneCulturing guard is repeated here through a runtime type check.
	/// </summary>
	protected void OnCloseButtonPressed(GameObject go)
	{
        if (this.GetType() == typeof(LaboratoryGeneCulturePopupGUI) && GeneCultureManager.instance.isGeneCulturing == true)
        {
            return;
        }
        
        CloseWindow();
		// The event always reports GeneCultureType.Gene, whichever subclass raised it.
		if (OnPressedCloseButtonEvent != null)
		{
			OnPressedCloseButtonEvent(GeneCultureType.Gene);
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

    public delegate void OnPressedCloseButtonHandler(GeneCultureType type);
}

[System.Serializable]
public class LaboratoryGeneCulturePopupGUI : LaboratoryGeneCulturePopupGUIBase
{
	[SerializeField] private UIScrollView2		uiScrollView;
	[SerializeField] private UIButton			uiCultureButton;
    [SerializeField] private UIButton			uiChargeButton;

	[SerializeField] private UILabel			uiNeededGene;
	[SerializeField] private UILabel			uiNeededGeneCount;
	[SerializeField] private UILabel			uiRemainTime;
	[SerializeField] private GameObject			uiNeededGeneObject;
	[SerializeField] private GameObject			uiRemainTimeObject;

    [SerializeField] private UILabel			uiEnabledCultureButtonLabel;
    [SerializeField] private UILabel			uiDisabledCultureButtonLabel;
	[SerializeField] private UILabel			uiChargeButtonLabel;
    [SerializeField] private UILabel			uiChargePriceLabel;

	[SerializeField] private LaboratoryGeneElement	laboratoryGeneElement;

	[SerializeField] private GameObject			uiCultureButtonOn;
    [SerializeField] private GameObject			uiCultureButtonOff;
    [SerializeField] private GameObject			uiCultureCharge;

    [SerializeField] private UILabel			uiNotAvailableLabel;

    [SerializeField] private UISprite			uiCultureBackPlane;

    [SerializeField] private GameObject			uiParentOfNotAvailable;

    [SerializeField] private GameObject         uiCultureGeneIcon;
    [SerializeField] private GameObject         uiCultureTwinkleOn;
    [SerializeField] private GameObject         uiCultureTwinkleOff;

    /// <summary>
    /// Selects which of the three culture button visuals is shown. EnableCultureButton is the only
    /// method that applies a state, and it keeps cultureButtonState in step.
    /// </summary>
    public enum ButtonState
    {
        Disabled = 0,
        Enabled = 1,
        Charging = 2,
    };

    private GeneCultureType        cultureType;
    private ButtonState            cultureButtonState;
    /// <summary>
    /// Total genes chosen for the next culture. In this class it is either 0 or resultCount times
    /// NeedCount from the stack count popup.
    /// </summary>
    private int                    selectedGeneCount;

    public delegate void OnPressedCultureButtonHandler(GeneCultureType type);
    public delegate void OnPressedChargeButtonHandler(GeneCultureType type);

    /// <summary>
    /// Key of the selected gene in geneList; -1 marks no selection, and OnCultureButtonPressed
    /// checks for it before any lookup.
    /// </summary>
    private int                    selectedIndex = -1;

    public event OnPressedCultureButtonHandler OnPressedCultureButtonEvent;
    public event OnPressedChargeButtonHandler  OnPressedChargeButtonEvent;

	public LaboratoryGeneCulturePopupGUI()
	{ }

	/// <summary>
	/// Fills the fixed labels from the string table; both culture button labels get the same text.
	/// </summary>
	public void Awake()
	{
        uiWindowNames.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureDeviceName);
        uiEnabledCultureButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCultureText);
        uiDisabledCultureButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureCultureText);
		uiNotAvailableLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureNotAvailble);
    }

    /// <summary>
    /// Hides the base Start and calls it first, so the close listener is registered alongside the
    /// culture and charge listeners.
    /// </summary>
    public void Start()
    {
        base.Start();
		
		UIEventListener.Get(uiCultureButton.gameObject).onClick += this.OnCultureButtonPressed;
		UIEventListener.Get(uiChargeButton.gameObject).onClick += this.OnChargeButtonPressed;
	}

	public void OnEnable()
	{ }

	/// <summary>
	/// Destroys the scroll view's items when the popup is disabled; OpenWindow rebuilds them
	/// through Init.
	/// </summary>
	public void OnDisable()
	{
		if( uiScrollView != null )
		{
			uiScrollView.Destory();
		}
	}

    /// <summary>
    /// Runs the base teardown for the close button, then removes the two listeners added in Start,
    /// each guarded against a missing button.
    /// </summary>
    public void OnDestroy()
    {
        base.OnDestroy();

        if (uiCultureButton != null)
		{
			UIEventListener.Get(uiCultureButton.gameObject).onClick -= OnCultureButtonPressed;
		}
        if (uiChargeButton != null)
        {
            UIEventListener.Get(uiChargeButton.gameObject).onClick -= OnChargeButtonPressed;
        }
    }

    /// <summary>
    /// Opens through the parameterless base overload, then rebuilds everything from the gene list
    /// for the given type. The list must be loaded before Init, because the row count comes from
    /// geneList.Count. The pending count restarts at 0. The culture button starts as Charging or
    /// Disabled depending only on the Gene type's remaining charge time.
    /// </summary>
    public bool OpenWindow(GeneCultureType type)
    {
        OpenWindow();
		
		this.cultureType = type;

		GeneCultureManager.instance.LoadGeneList(type);

		uiNeededGene.text = StringTableManager.GetStringAtValue(589910);

        UpdateSelectedGeneCount(0);
        uiChargeButtonLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureInitWaitingTime);
        // The displayed charge price comes from the shop data for the GeneCulture goods.
        int chargePrice = ShopDataManager.GetAmountOfMoneyForGoodsContents(GoodsContentsType.GeneCulture);
        uiChargePriceLabel.text = chargePrice.ToString();

        // Add Not-Available text
        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            uiParentOfNotAvailable.SetActive(false);
        }

        // Init sizes the list, registers UpdateItemsAsDraggable to fill each pooled row and uses
        // the element's object as the template. UpdateItemCallback and UpdateCurrentPosition then
        // fill and place the rows.
        uiScrollView.Init(GeneCultureManager.instance.geneList.Count, UpdateItemsAsDraggable, laboratoryGeneElement.gameObject);
		uiScrollView.UpdateItemCallback();
		uiScrollView.UpdateCurrentPosition();

		if (GeneCultureManager.instance.GetRemainTimeToCharge(GeneCultureType.Gene) > 0)
		{
            EnableCultureButton( ButtonState.Charging );
		}
		else
		{
            EnableCultureButton( ButtonState.Disabled );
		}

        uiCultureBackPlane.gameObject.SetActive(false);
        SetCultureAvailableEffect(false);
        // Turns off the ShowNewGene menu notification once the list has been opened.
        EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGene, false);

		return true;
	}

	/// <summary>
	/// Row callback from UIScrollView2. The select handler is attached before the index check, so
	/// hidden rows also carry it. A row is shown only when the index is valid and geneList has that
	/// key; otherwise the row is deactivated.
	/// </summary>
	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		LaboratoryGeneElement elem = item.Target.GetComponent<LaboratoryGeneElement>();
		elem.SetSelectEventHandler(OnSelectGene);

		if (Global.IsInvalidValue(index))
        {
            elem.gameObject.SetActive(false);
            return;
		}

		GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if( GeneCultureManager.instance.geneList.TryGetValue(index, out geneInfo) == true )
        {
			elem.SetGeneProperty(index, geneInfo.ItemCode, geneInfo.Count, geneInfo.NeedCount, geneInfo.MachineNumber, geneInfo.IsSelected);
			elem.SetDragParent(uiScrollView);
		}
		else
        {
            elem.gameObject.SetActive(false);
            return;
		}

		elem.gameObject.SetActive(true);
	}

    /// <summary>
    /// Shows exactly one of the on, off and charging objects and records the state.
    /// SetGeneCultureData reads that state to leave Charging when the timer runs out.
    /// </summary>
    private void EnableCultureButton(ButtonState buttonState)
    {
        switch( buttonState )
        {
            case ButtonState.Disabled:
            {
                uiCultureButtonOn.gameObject.SetActive(false);
                uiCultureButtonOff.gameObject.SetActive(true);
                uiCultureCharge.gameObject.SetActive(false);
            }
            break;

            case ButtonState.Enabled:
            {
                uiCultureButtonOn.gameObject.SetActive(true);
                uiCultureButtonOff.gameObject.SetActive(false);
                uiCultureCharge.gameObject.SetActive(false);
            }
            break;

            case ButtonState.Charging:
            {
                uiCultureButtonOn.gameObject.SetActive(false);
                uiCultureButtonOff.gameObject.SetActive(false);
                uiCultureCharge.gameObject.SetActive(true);
            }
            break;
        }

        cultureButtonState = buttonState;
    }

	/// <summary>
	/// Refreshes every live row from geneList after selection flags change, without running Init
	/// again. Rows whose key is missing keep their old contents.
	/// </summary>
	private void UpdateScrollView()
    {
		foreach(UIListItem item in uiScrollView.listItems)
        {
			LaboratoryGeneElement elem = item.Target.GetComponent<LaboratoryGeneElement>();

			GeneCultureManager.LaboratoryGeneInfo geneInfo;
			if( GeneCultureManager.instance.geneList.TryGetValue(elem.index, out geneInfo) == true)
			{
				elem.SetGeneProperty( item.Index, geneInfo.ItemCode, geneInfo.Count, geneInfo.NeedCount, geneInfo.MachineNumber, geneInfo.IsSelected );
				elem.SetDragParent(uiScrollView);
			}
		}
	}

	/// <summary>
	/// Toggles selection of the gene at index. While the charge timer for cultureType runs, the tap
	/// is refused with a cancel sound and the selection is dropped. Otherwise every gene is
	/// deselected and the tapped one is flipped, so at most one gene is selected at a time. The
	/// counter and the button are reset before the next step is decided.
	/// </summary>
	public void OnSelectGene(int index)
	{
		UpdateSelectedGeneCount(0);

		if ( GeneCultureManager.instance.GetRemainTimeToCharge( cultureType ) > 0 )
        {
		    SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
			selectedIndex = -1;

			return;
		}

		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if( GeneCultureManager.instance.geneList.TryGetValue(index, out geneInfo) == true )
        {
            // Read before the loop clears all the flags, so a second tap on the selected gene
            // deselects it.
            bool prevState = geneInfo.IsSelected;

			foreach( GeneCultureManager.LaboratoryGeneInfo info in GeneCultureManager.instance.geneList.Values )
			{
				info.IsSelected = false;
			}
            geneInfo.IsSelected = !prevState;

			UpdateScrollView();

			int neededGeneCount = geneInfo.NeedCount;

			uiNeededGene.text = StringTableManager.GetStringAtValue(589910);

			UpdateSelectedGeneCount(0);
			EnableCultureButton( ButtonState.Disabled );

            // A newly selected gene offers the stack popup only when Count reaches NeedCount;
            // before that, the culture icon sprite is set to this gene's image.
            if (prevState == false)
            {
                selectedIndex = index;

                if (geneInfo.Count < neededGeneCount)
                {
                    SetCultureAvailableEffect(false);
                }
                else
                {
                    if (uiCultureGeneIcon != null)
                    {
                        UISprite sprite = uiCultureGeneIcon.GetComponent<UISprite>();
                        if (sprite != null)
                        {
                            int itemCode = geneInfo.ItemCode;
                            Item gene = ItemManager.GetDataWithValue(0, geneInfo.ItemCode);
                            if (gene != null)
                            {
                                ItemType itemType = ItemTypeManager.GetDataWithValue(0, itemCode);

                                sprite.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)itemType.type);
                                sprite.spriteName = gene.itemImage;
                            }
                        }
                    }

                    StackCountPopupGUI stackPopup	=	GUIManager.instance.OpenAndReturnWindow(WindowType.StackCount) as StackCountPopupGUI;
                    // Passes the number of whole batches owned, Count / NeedCount: Count 7 with
                    // NeedCount 3 gives 2. The chosen amount comes back through
                    // OnResultCountHanlder.
                    stackPopup.SetStackCountData(1, geneInfo.Count / geneInfo.NeedCount, geneInfo.NeedCount, false, ServerResourceType.Item, RewardType.Gene, SpriteManager.GetShopMoneyIconName(RewardType.UnknownGene), geneInfo.ItemCode, StringTableManager.GetStringAtValue(589909), StringTableManager.GetStringAtValue(589908), new StackCountPopupGUI.DelegateResultCountHanlder(this.OnResultCountHanlder), 1, true);
                }

            }
            else
            {
                // A second tap on the selected gene clears the selection and the pending count.
                UpdateSelectedGeneCount(0);
                EnableCultureButton( ButtonState.Disabled );
                selectedIndex = -1;

                SetCultureAvailableEffect(false);
            }
		}
	}

	/// <summary>
	/// Receives the stack count popup's result in batches. Zero cancels and restores the Disabled
	/// button. Otherwise LaboratoryGUI is told to direct the culture with the flag true, and the
	/// pending gene count becomes batches times NeedCount before the button is enabled: 2 batches
	/// at NeedCount 3 give 6.
	/// </summary>
	private void OnResultCountHanlder(int resultCount)
	{
		if (resultCount == 0)
		{
            SetCultureAvailableEffect(false);

            UpdateSelectedGeneCount(0);
			EnableCultureButton( ButtonState.Disabled );
			return;
        }

        SetCultureAvailableEffect(true);

        LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
        window.DirectGeneCulture( cultureType, true);

        GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if( GeneCultureManager.instance.geneList.TryGetValue( selectedIndex, out geneInfo ) == true )
        {
            UpdateSelectedGeneCount( resultCount * geneInfo.NeedCount );
            EnableCultureButton( ButtonState.Enabled );
		}
	}

    /// <summary>
    /// Stores the count and shows it in the needed count label after the leading color markup.
    /// </summary>
    public void UpdateSelectedGeneCount( int count )
    {
        selectedGeneCount = count;
        uiNeededGeneCount.text = string.Format("[ffffff]{0}", selectedGeneCount);
    }

	/// <summary>
	/// Sends the culture request for the selected gene and does nothing when no selected key is
	/// found. With fewer genes than one batch, it only disables the button. The batch count sent is
	/// selectedGeneCount / NeedCount, so 6 / 3 = 2 in the earlier example. The InputBreaker window
	/// opened here is closed by NotifyFinishGeneCulture, and isGeneCulturing stays true meanwhile,
	/// which keeps the popup from closing.
	/// </summary>
	public void ProcessGeneCulture( int creatureId = -1)
	{
        GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if (GeneCultureManager.instance.geneList.TryGetValue( selectedIndex, out geneInfo ) == true )
		{
			if (selectedGeneCount < geneInfo.NeedCount)
			{
                EnableCultureButton( ButtonState.Disabled );
				return;
			}

            LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
            if (window == null) return; 

			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
            window.DirectGeneCulture(cultureType, false);
            window.SendGeneCulture(geneInfo.MachineNumber, selectedGeneCount / geneInfo.NeedCount, creatureId);

			UpdateScrollView();
            EnableCultureButton( ButtonState.Disabled );

            // Restarts the back plane's alpha tween from its beginning so the effect plays on each
            // culture; without a TweenAlpha the plane stays hidden.
            TweenAlpha tween	=	uiCultureBackPlane.gameObject.GetComponent<TweenAlpha>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
                uiCultureBackPlane.gameObject.SetActive(true);
            }
            GeneCultureManager.instance.isGeneCulturing = true;
        }
    }

	/// <summary>
	/// Raises the culture event before any check, even when nothing is selected. Genes that
	/// LaboratoryCultureManager reports as Selectable go through the selection popup along with
	/// their machine number; other genes are cultured at once with -1 as creatureId. The OK sound
	/// plays unless the selection is empty or LaboratoryGUI is missing.
	/// </summary>
	private void OnCultureButtonPressed(GameObject go)
	{
        // 배양통 팝업과 호출하는 팝업이 다를 수 있으니
        // 내부에서 타입을 알아서 넘겨받게 처리
        GeneCultureType type = cultureType;

        if (OnPressedCultureButtonEvent != null)
		{
            OnPressedCultureButtonEvent(type);
        }

        if (selectedIndex == -1)
        {
            EnableCultureButton(ButtonState.Disabled);
            return;
        }

		GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if( GeneCultureManager.instance.geneList.TryGetValue( selectedIndex, out geneInfo ) == true )
		{
			int neededGeneCount = geneInfo.NeedCount;

            LaboratoryGUI window = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
            if (window == null) return;

			GeneCultureSelectType selectType = LaboratoryCultureManager.GetType(geneInfo.ItemCode);

			switch(selectType)
			{
			case GeneCultureSelectType.Selectable:
				{
					window.OpenGeneCultureSelectionPopup( GeneCultureType.Gene, geneInfo.ItemCode, geneInfo.MachineNumber );
				}
				break;
			default:
				{
					ProcessGeneCulture( -1);
				}
				break;
			}
		}

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Charging asks GeneCultureManager to culture with the flag true; the popup's own state does
	/// not change here.
	/// </summary>
	private void OnChargeButtonPressed(GameObject go)
    {
        GeneCultureManager.instance.DoCulture(cultureType, true);
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }

	/// <summary>
	/// Hides the base CloseWindow. While a culture is in progress it returns false and keeps the
	/// selection; otherwise it clears the selection before the base close.
	/// </summary>
	public bool CloseWindow()
	{
        if (GeneCultureManager.instance.isGeneCulturing == true) return false;

        selectedIndex = -1;
		return base.CloseWindow();
	}

    /// <summary>
    /// Takes the remaining charge time in seconds. Zero or less swaps the timer for the needed gene
    /// panel and resets the button to Disabled only if it was Charging. A positive value is split
    /// for display: 3725 gives 62 minutes and 5 seconds, then 1 hour and 2 minutes, shown as 01 :
    /// 02 : 05, and the button shows Charging.
    /// </summary>
    public void SetGeneCultureData(int leftTimeToCharge)
    {
		if( leftTimeToCharge <= 0 )
		{
			uiRemainTimeObject.gameObject.SetActive(false);
			uiNeededGeneObject.gameObject.SetActive(true);

			if( cultureButtonState == LaboratoryGeneCulturePopupGUI.ButtonState.Charging )
			{
				UpdateSelectedGeneCount( 0 );
				EnableCultureButton( ButtonState.Disabled );
			}

            SetCultureAvailableEffect(false);
		}
        else
        {
			int second = leftTimeToCharge % 60;
			int minute = leftTimeToCharge / 60;
			int hour = minute / 60;

			minute = minute % 60;

            uiRemainTime.text = string.Format("{0}\n[70e148]{1:d2} : {2:d2} : {3:d2}", StringTableManager.GetString(UIText.LaboratoryGeneCultureWaitingText), hour, minute, second);
			uiRemainTimeObject.gameObject.SetActive(true);
			uiNeededGeneObject.gameObject.SetActive(false);

            EnableCultureButton( ButtonState.Charging );
        }
    }

	/// <summary>
	/// The twinkle depends only on whether GeneCultureManager reports enough Gene material and no
	/// charge time remains for the Gene type, whatever the argument; isAvailable only toggles the
	/// gene icon.
	/// </summary>
	private void SetCultureAvailableEffect( bool isAvailable )
	{
        bool haveGene = GeneCultureManager.instance.HasGeneEnough(GeneCultureType.Gene, false );

		if (GeneCultureManager.instance.GetRemainTimeToCharge(GeneCultureType.Gene) > 0)
		{
            haveGene = false;
		}

        if (uiCultureTwinkleOn != null)
        {
            uiCultureTwinkleOn.SetActive(haveGene);
        }
        if (uiCultureTwinkleOff != null)
        {
            uiCultureTwinkleOff.SetActive(!haveGene);
        }
        if (uiCultureGeneIcon != null)
        {
            uiCultureGeneIcon.SetActive(isAvailable);
        }
    }

    /// <summary>
    /// Runs when a culture finishes. It reloads the list, refreshes rows through the existing
    /// scroll view without calling Init, updates the not-available panel, drops the selection and
    /// closes the InputBreaker opened by ProcessGeneCulture.
    /// </summary>
    public void NotifyFinishGeneCulture()
    {
        GeneCultureManager.instance.LoadGeneList(cultureType);
		uiScrollView.UpdateItemCallback();
        uiScrollView.UpdateCurrentPosition();

        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            uiParentOfNotAvailable.SetActive(false);
        }

        selectedIndex = -1;
        UpdateSelectedGeneCount(0);
        SetCultureAvailableEffect(false);
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
    }

    /// <summary>
    /// Tutorial hook. For the gene button phase it targets the select button of the scroll view's
    /// first row. Only when that button is active does it hand the button to the tutorial and move
    /// the fade hole down 350 units in local space.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject geneSelectBtn = null;
        LaboratoryGeneElement geneElement;
        switch (uiType)
        {
            case TutorialUIBtnPhase.LaboratoryGeneButton:
                geneElement = uiScrollView.listItems[0].Target.GetComponent<LaboratoryGeneElement>();
                if (geneElement != null)
                {
                    geneSelectBtn = geneElement.GetGeneSelectButtonObj();
                }
                break;
        }

        if (geneSelectBtn != null && geneSelectBtn.activeSelf)
        {
            eventBtn.SetEventGameObject(geneSelectBtn, geneSelectBtn.transform.parent, -1, true, true);

            if (uiType == TutorialUIBtnPhase.LaboratoryGeneButton)
            {
                GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj.transform.localPosition -= new Vector3(0, 350f, 0);
            }
        }
    }
}

/// <summary>
/// Read-only version of the gene list. It uses the same data and row callback pattern as the
/// culture popup, but its rows hide counts, switch to info mode and get no select handler.
/// </summary>
[System.Serializable]
public class LaboratoryGeneCultureListPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
	[SerializeField] private UIScrollView2				uiScrollView;
	[SerializeField] private LaboratoryGeneElement		laboratoryGeneElement;
    
	[SerializeField] private UILabel					uiNotAvailableLabel;

    [SerializeField] private GameObject                 uiParentOfNotAvailable;

    public LaboratoryGeneCultureListPopupGUI()
	{ }

	public void Awake()
	{
		uiNotAvailableLabel.text = StringTableManager.GetString(UIText.LaboratoryGeneCultureNotAvailble);
	}

	/// <summary>
	/// Sets the window title in Start rather than Awake, after the base has registered the close
	/// listener.
	/// </summary>
	public void Start()
	{
		base.Start();

		uiWindowNames.text = StringTableManager.GetString(UIText.CommonDetailInfo);
    }

    public void OnEnable()
    { }

    public void OnDisable()
    {
        if( uiScrollView != null )
		{
			uiScrollView.Destory();
		}
	}

	/// <summary>
	/// Loads the list before Init, since the row count is geneList.Count; the not-available panel
	/// shows when the list is empty.
	/// </summary>
	public bool OpenWindow(GeneCultureType type)
	{
		base.OpenWindow();

	    GeneCultureManager.instance.LoadGeneList( type );

		uiScrollView.Init(GeneCultureManager.instance.geneList.Count, UpdateItemsAsDraggable, laboratoryGeneElement.gameObject);
		uiScrollView.UpdateItemCallback();
		uiScrollView.UpdateCurrentPosition();

        // Add Not-Available text
        if (GeneCultureManager.instance.geneList.Count == 0)
        {
            uiParentOfNotAvailable.SetActive(true);
        }
        else
        {
            uiParentOfNotAvailable.SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// Works like the culture popup's row callback but attaches no select handler; HideCount and
    /// ChangeInfoMode turn the element into a display-only row.
    /// </summary>
    private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		LaboratoryGeneElement elem = item.Target.GetComponent<LaboratoryGeneElement>();

		if (Global.IsInvalidValue(index))
        {
            elem.gameObject.SetActive(false);
            return;
		}

		GeneCultureManager.LaboratoryGeneInfo geneInfo;
		if( GeneCultureManager.instance.geneList.TryGetValue(index, out geneInfo) == true )
        {
			elem.SetGeneProperty(index, geneInfo.ItemCode, geneInfo.Count, geneInfo.NeedCount, geneInfo.MachineNumber, geneInfo.IsSelected);
			elem.HideCount(true);
			elem.ChangeInfoMode(true);
			elem.SetDragParent(uiScrollView);
		}
		else
        {
            elem.gameObject.SetActive(false);
            return;
		}

		elem.gameObject.SetActive(true);
	}
}

/// <summary>
/// Shows the creatures a gene can yield on a given machine, five per scroll row.
/// </summary>
[System.Serializable]
public class LaboratoryGeneCultureDetailPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
	[SerializeField] private UIScrollView2					uiScrollView;
    [SerializeField] private UILabel						uiWindowSubName;

	[SerializeField] private LaboratoryGeneDetailElement	laboratoryGeneDetailElement;

	private int												itemId;
	private int												machineNumber;

    /// <summary>
    /// Plain holder copied from one LaboratoryCultureReward entry; only creatureId and valueOpen
    /// are read when rows are built.
    /// </summary>
    public class CultureReward
    {
        public CultureReward(int creatureId, int valueOpen, int valueNo, int valueMin, int valueMax)
        {
            this.creatureId     = creatureId;
            this.valueOpen      = valueOpen;
            this.valueNo        = valueNo;
            this.valueMin       = valueMin;
            this.valueMax       = valueMax;
        }

        public int creatureId
        {
            get;
            set;
        }

        public int valueOpen
        {
            get;
            set;
        }

        public int valueNo
        {
            get;
            set;
        }

        public int valueMin
        {
            get;
            set;
        }

        public int valueMax
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the rewards matching the opened gene and machine; it is rebuilt on each OpenWindow and
    /// cleared on close.
    /// </summary>
    private List<CultureReward> cultureRewardList = new List<CultureReward>();
    private int totalRow;
    readonly private int colsInRow = 5;

    public LaboratoryGeneCultureDetailPopupGUI()
	{}

    public void Awake()
    {
    }

    public void OnEnable()
    { }

    public void OnDisable()
    {
        if( uiScrollView != null )
		{
			uiScrollView.Destory();
		}
	}

	/// <summary>
	/// Builds the title from the item's name and the acquirable gene text. A reward is kept when
	/// its valueNo equals the item type's value (0 when ItemTypeManager has no entry) and its
	/// workIdx equals machineNumber; null entries are skipped.
	/// </summary>
	public bool OpenWindow(GeneCultureType type, int itemId, int machineNumber)
	{
		base.OpenWindow();

		Item item = ItemManager.GetDataWithValue(0, itemId);
        uiWindowNames.text = string.Format("{0} - {1}", item.name, StringTableManager.GetString(UIText.LaboratoryGeneCultureAcquirableGene) );

		this.itemId = itemId;
		this.machineNumber = machineNumber;

		uiRoot.SetActive(true);

	    int number = LaboratoryCultureRewardManager.instance.data.Length;
	    ItemType itemType = ItemTypeManager.GetDataWithValue(0, itemId);
	    int valueNo = 0;
	    if (itemType != null)
	        valueNo = (int)itemType.value;
        cultureRewardList.Clear();
	    for (int index = 0; index < number; index++)
	    {
	        LaboratoryCultureReward rewardData = LaboratoryCultureRewardManager.instance.data[index];
            if (rewardData == null)
                continue;
			if (rewardData.valueNo != valueNo || rewardData.workIdx != machineNumber)
				continue;
	        cultureRewardList.Add(new CultureReward(rewardData.creatureId, rewardData.valueOpen, rewardData.valueNo,
	                                                rewardData.valueMin, rewardData.valueMax));
	    }
	    // Rounds the row count up: 12 rewards give 12 / 5 = 2 with remainder 2, so 3 rows.
	    totalRow = cultureRewardList.Count/colsInRow;
        if(cultureRewardList.Count % colsInRow != 0)
            totalRow++;

        uiScrollView.Init(totalRow, UpdateItemsAsDraggable, laboratoryGeneDetailElement.gameObject);
		uiScrollView.UpdateItemCallback();
		uiScrollView.UpdateCurrentPosition();

        // Brings row 0 into view once the rows exist.
        uiScrollView.ScrollMoveFirstAtIndex(0);
		return true;
	}

	/// <summary>
	/// Fills one row with up to colsInRow rewards starting at index * colsInRow. With 12 rewards,
	/// row 2 gets 12 - 10 = 2 creatures and earlier rows get 5. Each creature's valueOpen is passed
	/// as its ratio, and selection mode is turned off.
	/// </summary>
	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		LaboratoryGeneDetailElement elem = item.Target.GetComponent<LaboratoryGeneDetailElement>();

		if (Global.IsInvalidValue(index))
        {
            elem.gameObject.SetActive(false);
            return;
		}

        if (index < totalRow)
        {
            int number = cultureRewardList.Count - index * colsInRow;
            
            if (number >= colsInRow)
            {
                number = colsInRow;
            }

            int[] creatureIds = new int[number];
            int[] ratios = new int[number];
            for( int i = 0 ; i < number ; i++ )
            {
                creatureIds[i] = cultureRewardList[index * colsInRow + i].creatureId;
                ratios[i] = cultureRewardList[index * colsInRow + i].valueOpen;
            }
            elem.isSelectionMode = false;
            elem.SetCreaturesData(index, number, creatureIds, ratios);
		    elem.SetDragParent(uiScrollView);
		}
		else
        {
            elem.gameObject.SetActive(false);
            return;
		}

		elem.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clears the reward list before the base close; the next OpenWindow rebuilds it.
	/// </summary>
	public bool CloseWindow()
	{
	    if (cultureRewardList != null)
	    {
            cultureRewardList.Clear();
	    }
		return base.CloseWindow();
	}
}
