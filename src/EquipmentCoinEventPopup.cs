/*
 * Shows the event-coin cost of an equipment grade-up and lets the player add event coins to it or
 * remove them. UpdateDisplay fills the coin sprite and description, creates the cost icon once and
 * reads the needed cost, then refreshes the balance and buttons before opening the window. The add
 * and cancel buttons flip isAddedCoinEvent and pass the new value to OnCoinEventAddedEvent
 * subscribers. After each grade-up, UseEventCoinContinue keeps the coin added only while the
 * balance still covers the cost. Button and EventGenerator handlers are attached in OnEnable and
 * removed in OnDisable.
 */
using UnityEngine;


public class EquipmentCoinEventPopup : WindowGUI
{
  [SerializeField]
  GameObject uiIconParent;

  [SerializeField]
  SpriteOnOff uiCostNeedCount;

  [SerializeField]
  UILabel uiDesc;

  [SerializeField]
  TweenCount uiCostCount;

  [SerializeField]
  SpriteOnOff uiAddButton;

  [SerializeField]
  SpriteOnOff uiAddCancelButton;

  [SerializeField]
  UISprite uiCostSprite;

  [SerializeField]
  UILabel uiHaveCostTitle;

  [SerializeField]
  UILabel uiEventCoinTime;

  public delegate void OnCoinEventAddedHandler(bool isAdded);
  public event OnCoinEventAddedHandler OnCoinEventAddedEvent;

  private PortraitIconAsItem icon = null;

  private int needCount = 0;
  private int totalCount = 0;
  /// <summary>
  /// True while event coins are added to the grade-up; cleared on close and when the balance falls
  /// short.
  /// </summary>
  public bool isAddedCoinEvent = false;
  /// <summary>
  /// Only one coin effect lives at a time; spawning a new one or closing the window destroys the
  /// old one.
  /// </summary>
  private GameObject eventCoinEffect = null;

  protected override void Awake()
  {
    uiHaveCostTitle.text = StringTableManager.GetString(UIText.EventCoinEquipmentHaveCostTitle);
    uiAddButton.SetLabel(StringTableManager.GetString(UIText.EventCoinEquipmentGradeUPAdd));
    uiAddCancelButton.SetLabel(StringTableManager.GetString(UIText.EventCoinEquipmentGradeUPDel));

    isAddedCoinEvent = false;
  }
  protected override void OnEnable()
  {
    UIEventListener.Get(uiAddButton.gameObject).onClick += OnAddButtonPressed;
    UIEventListener.Get(uiAddCancelButton.gameObject).onClick += OnAddCancelButtonPressed;

    EventGenerator.instance.OnEndComposeDirect += OnCompleteResultPopup;
    EventGenerator.instance.OnEquipInventory += OnEquipInventory;
    EventGenerator.instance.OnChangeEventCoin += OnChangeVentCoin;
  }

  protected override void OnDisable()
  {
    // Null checks let teardown run even if the buttons or the event source are gone.
    if (null != uiAddButton)
    {
      UIEventListener.Get(uiAddButton.gameObject).onClick -= OnAddButtonPressed;
    }
    
    if (null != uiAddCancelButton)
    {
      UIEventListener.Get(uiAddCancelButton.gameObject).onClick -= OnAddCancelButtonPressed;
    }

    if (null != EventGenerator.instance)
    {
      EventGenerator.instance.OnEndComposeDirect -= OnCompleteResultPopup;
      EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
      EventGenerator.instance.OnChangeEventCoin -= OnChangeVentCoin;
    }
  }

  protected override void Start()
  {
  }

  protected override void OnDestroy()
  {
    if(icon != null)
    {
      UtilFunc.Destroy(icon.gameObject);
    }
  }

  protected override void Update()
  {
    // Refreshed every frame so the remaining event time stays current.
    uiEventCoinTime.text = EventManager.instance.GetCoinEventFuncTime();
  }

  public override bool CloseWindow()
  {
    if(null != eventCoinEffect)
    {
      UtilFunc.Destroy(eventCoinEffect);
    }

    // Closing drops the added-coin choice, so a reopened window starts unselected.
    isAddedCoinEvent = false;
    return base.CloseWindow();
  }

  public override bool OpenWindow()
  {
    return base.OpenWindow();
  }

  /// <summary>
  /// needCount must be read before UpdateCost and ActiveAddButton, which compare it with the
  /// balance.
  /// </summary>
  public void UpdateDisplay(int enchant, int grade)
  {
    EventCoinEventInfo costInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseEquipGrade);
    uiCostSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(costInfo.coinSpriteName, string.Empty);
    uiCostSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(costInfo.coinSpriteName, string.Empty);
    uiDesc.text = string.Format(StringTableManager.GetString(UIText.EventCoinEquipmentGradeUPDesc), EventManager.instance.coinEventName);

    CraeteIcon();
    needCount = EventManager.instance.GetCoinEquipGradeNeedCost(enchant, grade);
    icon.UpdateDisplay(costInfo, needCount, false);
    icon.BoxColliderOnOFF(false);

    UpdateCost();
    ActiveAddButton();
    OpenWindow();

  }

  void CraeteIcon()
  {
    // The icon is built once and reused across UpdateDisplay calls; OnDestroy removes it.
    if (null != icon)
      return;

    WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    PortraitIconAsItem iconPrefab = prefabs.itemIconPrefab;
    icon = Instantiate(iconPrefab) as PortraitIconAsItem;
    UtilFunc.SetTransform(icon.gameObject, uiIconParent.transform, iconPrefab.transform);
    icon.transform.localPosition = Vector3.zero;
    icon.gameObject.SetActive(true);
  }

  /// <summary>
  /// Example: 30 coins against a cost of 50 turns the cost label Off; 50 or more turns it On.
  /// </summary>
  void UpdateCost()
  {
    totalCount = LordUserManager.instance.lordUser.eventCoin;
    uiCostCount.value = totalCount;
    uiCostCount.ResetToBeginning();

    if(Global.IsValidValue(needCount))
    {
      uiCostNeedCount.SetLabel(string.Format(StringTableManager.GetString(UIText.StatInteger), needCount));
    }
    else
    {
      uiCostNeedCount.SetLabel(string.Format(StringTableManager.GetString(UIText.StatInteger), 0));
    }

    if (totalCount < needCount)
    {
      uiCostNeedCount.state = ButtonState.Off;
    }
    else
    {
      uiCostNeedCount.state = ButtonState.On;
    } 
  }

  /// <summary>
  /// Called after a grade-up to refresh the balance. The coin stays added only if it was added, the
  /// caller used it and the balance still covers the cost, so 40 against 50 clears it. While the
  /// coin is added, isContinueGradeUP locks the cancel button. Subscribers get the final state.
  /// </summary>
  public void UseEventCoinContinue(bool isUseEventCoin, bool isContinueGradeUP)
  {
    UpdateCost();

    if (isAddedCoinEvent == true && isUseEventCoin == true)
    {
      if (totalCount < needCount)
      {
        isAddedCoinEvent = false;
      }
      else
      {
        PlayEventCoinEffect();
      }
    }
    else
    {
      isAddedCoinEvent = false;
    }

    if (isAddedCoinEvent == false )
    {
      ActiveAddButton();
    }
    else
    {
      ActiveAddCancelButton();

      if (isContinueGradeUP == true)
      {
        uiAddCancelButton.state = ButtonState.Off;
      }
      else
      {
        uiAddCancelButton.state = ButtonState.On;
      }  
    }

    OnCoinEventAddedHandler handler = OnCoinEventAddedEvent;
    if (null != handler)
    {
      handler(isAddedCoinEvent);
    }
  }

  /// <summary>
  /// ActiveAddButton sets the state from the balance first, so the Off set after it wins even when
  /// coins suffice.
  /// </summary>
  public void DoNotUseEventCoin()
  {
    ActiveAddButton();

    uiAddButton.state = ButtonState.Off;
  }

  void ActiveAddButton()
  {
    uiAddButton.gameObject.SetActive(true);
    if(totalCount < needCount)
    {
      uiAddButton.state = ButtonState.Off;
    }
    else
    {
      uiAddButton.state = ButtonState.On;
    }

    
    uiAddCancelButton.gameObject.SetActive(false);
  }

  void ActiveAddCancelButton()
  {
    uiAddButton.gameObject.SetActive(false);

    uiAddCancelButton.gameObject.SetActive(true);
    uiAddCancelButton.state = ButtonState.On;
  }

  /// <summary>
  /// Reads the live balance into a local, leaving the displayed totalCount untouched.
  /// </summary>
  public bool CanUseEventCoin()
  {
    int totalCount = LordUserManager.instance.lordUser.eventCoin;
    return totalCount >= needCount;
  }

  void OnAddButtonPressed(GameObject go)
  {
    // Taps on a button whose state is not On are ignored.
    if (uiAddButton.state != ButtonState.On)
      return;

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    ActiveAddCancelButton();

    isAddedCoinEvent = true;
    PlayEventCoinEffect();
    OnCoinEventAddedHandler handler = OnCoinEventAddedEvent;

    if (null != handler)
    {
      handler(isAddedCoinEvent);
    }
  }

  void OnAddCancelButtonPressed(GameObject go)
  {
    if (uiAddCancelButton.state != ButtonState.On)
      return;

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    ActiveAddButton();

    isAddedCoinEvent = false;
    OnCoinEventAddedHandler handler = OnCoinEventAddedEvent;

    if (null != handler)
    {
      handler(isAddedCoinEvent);
    }

  }

  /// <summary>
  /// Destroys any earlier effect before spawning the new one at the icon parent.
  /// </summary>
  void PlayEventCoinEffect()
  {
    if(null != eventCoinEffect)
    {
      UtilFunc.Destroy(eventCoinEffect);
    }

    eventCoinEffect = EffectManager.PlayUIEffect(EffectId.EventCoinEquipmentGradeUPEffect, uiIconParent, true);
    eventCoinEffect.transform.localPosition = Vector3.zero;

    SoundManager.PlaySFX(UISoundType.EventCoinGradeUP, gameObject);

    DestoryEffectTimer timer = eventCoinEffect.GetComponent<DestoryEffectTimer>();
  }

  /// <summary>
  /// Handles only Upgrade events, and only while coins are added: the cancel button is locked and
  /// the count label animates to the new balance.
  /// </summary>
  void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
  {
    switch (invenEvent)
    {
      case EquipInventoryEventType.Upgrade:
      break;

      default:
      return;
    }

    if (false == isAddedCoinEvent)
    {
      return;
    }

    uiAddCancelButton.state = ButtonState.Off;

    totalCount = LordUserManager.instance.lordUser.eventCoin;
    uiCostCount.AddCount(totalCount);
    AnimationUtil.PlayTweenWithChildren(uiCostCount.uiText.gameObject, true, (int)AnimationDirectionType.Right);
  }

  void OnCompleteResultPopup(ComposeTypes type)
  {
    if (type != ComposeTypes.EquipmentGradeUP)
      return;
  }

  /// <summary>
  /// Either message closes the grade-up popup when dismissed, through OnCloseEquipGradePopup.
  /// </summary>
  void OnChangeVentCoin(CoinEventStateType stateType)
  {
    if (stateType == CoinEventStateType.ServerError)
    {
      AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_ECOIN_NOT_FOUND_EVENT, OnCloseEquipGradePopup, false);
    }
    else
    {
      AlarmManager.instance.AlarmClientMessage(ClientMessage.ChangeCoinEventMoveMenuFromEquipment, OnCloseEquipGradePopup, false);
    }
  }

  void OnCloseEquipGradePopup(MessageBoxResult result)
  {
    EquipmentGradeUpPopup equipmentGradeUpPopup = GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp) as EquipmentGradeUpPopup;
    equipmentGradeUpPopup.OnClosePressed(null);
  }

}
