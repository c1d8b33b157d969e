/*
 * Shows how many alchemy results a grade's points will yield as equipment is picked for
 * disassembly, and animates the gauge while rewards come in. SetDefaultInfo fixes the grade and
 * the max set count, then InitDirection resets the shared counters. Each select or unselect edits
 * the material list, and UpdateAchemyGauge recomputes points, labels, gauges and set mode from
 * that list. During the result direction, UpdateAchemyGaugeOnDirection adds one stored
 * per-material reward at a time to directionAlchemyPoint. Inventory events from EventGenerator
 * drive start, reset and close, and the new-alchemy effect chains two tween callbacks before
 * handing control back to the disassembly window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EquipmentAlchemyExpectGUI : WindowGUI
{

  [SerializeField]
  UILabel tItleLabel;

  [SerializeField]
  GameObject[] normalDirectionlParents;

  [SerializeField]
  GameObject[] setModDirectionlParents;

  [SerializeField]
  UILabel coocooNormalScriptLabel;

  [SerializeField]
  UILabel coocooSetModScriptLabel;

  [SerializeField]
  UISlider alchemyGauge;

  [SerializeField]
  UISlider alchemyExpectGauge;

  [SerializeField]
  UILabel[] alchemyCountLabel;

  [SerializeField]
  TweenScale alchemyCountTween;

  [SerializeField]
  UILabel itemTItleLabel;

  [SerializeField]
  SpriteAndCount[] uiRewards;

  [SerializeField]
  UILabel alchemyExplainLabel;

  [SerializeField]
  UILabel[] setModLabel;

  [SerializeField]
  UILabel setModCountLabel;

  [SerializeField]
  GameObject[] setModGradeParent;

  [SerializeField]
  UILabel monthlyLabel;

  [SerializeField]
  UIButton showMonthlySetButton;

  [SerializeField]
  GameObject[] rewardIconBackground;

  [SerializeField]
  GameObject[] rewardIconJackpotBackground;

  [SerializeField]
  GameObject uiRefreshEffect;

  [SerializeField]
  GameObject newAlchemyEffect;

  [SerializeField]
  GameObject newAlchemyEffectFXDummy;

  [SerializeField]
  GameObject[] nextRewardGradeObject;

  [SerializeField]
  UISlider setRewardGuage;

  [SerializeField]
  UILabel setRewardLabel;

  public delegate void OnCallNextRewardHandler(int currentIndex);
  public event OnCallNextRewardHandler OnCallNextRewardEvent;

  /// <summary>
  /// Grade whose alchemy table row, item count and set counts every calculation reads; it is set
  /// only by SetDefaultInfo.
  /// </summary>
  int currentShowGrade = 0;
  /// <summary>
  /// Running point total shown while the result animates; it starts at the owned points and grows
  /// by one reward at a time in UpdateAchemyGaugeOnDirection.
  /// </summary>
  int directionAlchemyPoint = 0;
  /// <summary>
  /// Whole results reached so far in the animation; a rise triggers the count tween.
  /// </summary>
  int directionAlchemyCount = 0;
  /// <summary>
  /// Owned points plus all selected materials' points, drawn by the expect gauge.
  /// </summary>
  int expectAlchemyPoint = 0;
  bool isDirectedSetMode = false;

  /// <summary>
  /// Set limit for the grade and how many sets the user already has; their difference is the
  /// remaining count in setModCountLabel, shown as 0 when negative.
  /// </summary>
  int maxAlchemyCount = 0;
  int currentAlchemyCount = 0;

  bool isSetMod = false;
  List<InventoryEquipmentData> materialEquipList = new List<InventoryEquipmentData>();

  /// <summary>
  /// Per-material points (disassembly points plus set bonus) in selection order; only the first 25
  /// materials are counted, and InitDirection zeroes the array.
  /// </summary>
  int[] rewardAlchemyPoints = new int[25];

  protected override void Awake()
  {
    setModLabel[0].text = StringTableManager.GetString(UIText.EquipAlchemySetModeCount1);
    setModLabel[1].text = StringTableManager.GetString(UIText.EquipAlchemySetModeCount2);
    setRewardLabel.text = StringTableManager.GetString(UIText.BlockDisassembleSetReward);

    // Subscribed here and removed only in OnDestroy, so inventory events still arrive while the
    // window is disabled.
    EventGenerator.instance.OnEquipInventory += OnEquipInventory;
  }

  protected override void OnEnable()
  {
  }

  protected override void OnDisable()
  {
    // Stops the count tween mid-scale and any coroutine, such as the endless OnChangeCoocooScript
    // loop.
    alchemyCountTween.enabled = false;
    StopAllCoroutines();
  }

  protected override void Start()
  {
  }

  protected override void OnDestroy()
  {
    EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
  }

  public UnityEngine.Transform explainTrans
  {
    get
    {
      return itemTItleLabel.transform;
    }
  }

  public void SetDefaultInfo(int equipGrade)
  {
    // Grade and max count must be set before InitDirection, which derives the remaining set count
    // from maxAlchemyCount.
    currentShowGrade = equipGrade;
    tItleLabel.text = string.Format(StringTableManager.GetString(UIText.EquipDisAssemblyAlchemyPoint), StringTableManager.GetSlotNumberString(currentShowGrade));

    LordUser user = LordUserManager.instance.lordUser;

    maxAlchemyCount = (int)user.GetMaxAlcemySetCount(currentShowGrade);

    InitDirection();
    UpdateAchemyGauge();

    // Only the first four grade entries are shown; any further ones are hidden.
    for (int i = 0; i < setModGradeParent.Length; i++)
    {
      if (4 > i)
      {
        setModGradeParent[i].SetActive(true);
      }
      else
      {
        setModGradeParent[i].SetActive(false);
      }
    }
  }

  void InitDirection()
  {
    // Checked before the counters are zeroed below: the refresh effect plays only if the previous
    // animation reached at least one result.
    if(0 == directionAlchemyCount)
    {
      uiRefreshEffect.gameObject.SetActive(false);
    }
    else
    {
      AnimationUtil.PlayTweenWithChildren(uiRefreshEffect, true, 0);
    }

    ShowSetMode(false);
    
    // Drops all selected materials, so the following UpdateAchemyGauge rebuilds the point fields
    // from the owned item count alone.
    materialEquipList.Clear();

    expectAlchemyPoint = 0;
    directionAlchemyPoint = 0;
    directionAlchemyCount = 0;
    UpdateAchemyGauge();
    isDirectedSetMode = false;
    LordUser user = LordUserManager.instance.lordUser;
    
    currentAlchemyCount = (int)user.GetAlcemySetCount(currentShowGrade);
    int cantAchieveCount = maxAlchemyCount - currentAlchemyCount;

    // Example: max 10 with 12 owned gives -2, which is shown as 0.
    setModCountLabel.text = (cantAchieveCount < 0)?"0":cantAchieveCount.ToString();
    

    for (int i = 0; i < rewardAlchemyPoints.Length; i++ )
    {
      rewardAlchemyPoints[i] = 0;
    }

    UpdateAlchemyRewardGradeAndGuage();
  }

  void ShowSetMode(bool isShowSetMod)
  {
    // Returns early when the mode is unchanged, so the parents are toggled only on an actual
    // switch.
    if(this.isSetMod == isShowSetMod)
    {
      return;
    }

    this.isSetMod = isShowSetMod;

    for (int i = 0; i < setModDirectionlParents.Length; i++)
    {
      setModDirectionlParents[i].SetActive(isSetMod);
    }
  }

  /// <summary>
  /// Shows zero on every count label without touching the gauges; used on the InitAlchemy event.
  /// </summary>
  void ResetAlchemyGauageCount()
  {
    string countString = string.Format(StringTableManager.GetString(UIText.ItemCount), 0);
    for (int i = 0; i < alchemyCountLabel.Length; i++)
    {
      alchemyCountLabel[i].text = countString;
    }
  }

  /// <summary>
  /// Recomputes everything from the owned alchemy item count plus each selected material's
  /// disassembly points. It returns false, writing no field or label, when the total would give
  /// more than five results. Example with alchemyMax 100: 250 owned plus 120 from materials is 370,
  /// so three results; the owned gauge gets (250 - 300) / 100 clamped to 0, and the expect gauge
  /// gets (370 - 300) / 100 = 0.7.
  /// </summary>
  bool UpdateAchemyGauge(bool isStartDirection = false)
  {
    EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;

    AlchemyTable data = AlchemyTableManager.GetDataWithValue((int)AlchemyTable.eCOLUMN.GRADE, (object)currentShowGrade);
    
    int itemID = ItemManager.instance.GetAlchemyItemID(currentShowGrade);
    int currentAlchemyPoint = InventoryItemManager.instance.GetItemCount(itemID);
    LordUser user = LordUserManager.instance.lordUser;
     
    int totalPoint = currentAlchemyPoint;

    int[] alchemyPoints = new int[rewardAlchemyPoints.Length];

    for (int i = 0; i < materialEquipList.Count; i++)
    {
      // Materials beyond the array's 25 slots add no points.
      if(alchemyPoints.Length <= i)
      {
        break;
      }

      EquipTable equip = materialEquipList[i].data;
      EquipDisassemble disassemble = EquipDisassembleManager.instance.GetEquipDisassemble((EquipCategory)equip.equipCategory, equip.equipGrade, (EquipQuality)equip.quality);
      
      // Materials with no disassembly entry are skipped and keep 0 in their slot.
      if(null == disassemble)
      {
        continue;
      }

      alchemyPoints[i] = disassemble.alchemyPoint;
      totalPoint += disassemble.alchemyPoint;

      // LIMIT-type equipment also earns the set bonus, stored in the same slot so the animation
      // adds both at once.
      if((int)EquipTable.eEQUIPTYPE.LIMIT == equip.equipType)
      {
        SetDisassembleBonus equipDisassembleBonus = SetDisassembleBonusManager.instance.GetEquipDisassemble(equip.secretegrade, equip.equipGrade, (EquipQuality)equip.quality);
        alchemyPoints[i] += equipDisassembleBonus.alchemyPointSet;
        totalPoint += equipDisassembleBonus.alchemyPointSet;
      }
    }
    // Float division then truncation, so 370 / 100 gives 3.
    int getResultCount = (int)((float)totalPoint / (float)data.alchemyMax);
    if(getResultCount > 5)
    {
      return false;
    }

    // Owned points are the starting point for the direction; the counted results are written to
    // the shared disassembly result.
    directionAlchemyPoint = currentAlchemyPoint;
    expectAlchemyPoint = totalPoint;
    directionAlchemyCount = (int)((float)currentAlchemyPoint / (float)data.alchemyMax);
    result.rewardAlchemyCount = getResultCount;

    for (int i = 0; i < alchemyPoints.Length; i++ )
    {
      rewardAlchemyPoints[i] = alchemyPoints[i];
    }

    string countString = string.Empty;
    // At the start of the direction the labels show 0 so the animation can count up.
    if (isStartDirection)
    {
      countString = string.Format(StringTableManager.GetString(UIText.ItemCount), 0);
    }
    else
    {
      countString = string.Format(StringTableManager.GetString(UIText.ItemCount), getResultCount);
    }

    for (int i = 0; i < alchemyCountLabel.Length; i++)
    {
      alchemyCountLabel[i].text = countString;
    }

    float count = (float)(currentAlchemyPoint - (getResultCount * data.alchemyMax)) / (float)data.alchemyMax;
    alchemyGauge.value = Mathf.Clamp(count, 0.0f, 1.0f);

    float expectCount = (float)((float)expectAlchemyPoint - (float)(getResultCount * data.alchemyMax)) / data.alchemyMax;
    expectCount = Mathf.Clamp(expectCount, 0.0f, 1.0f);
    alchemyExpectGauge.value = expectCount;

    // Set mode is shown once the results plus the sets already owned reach the limit; for example,
    // max 10 with 8 owned and 2 results gives 0.
    int cantAchieveCount = maxAlchemyCount - (getResultCount + currentAlchemyCount);

    if(cantAchieveCount <= 0)
    {
      ShowSetMode(true);
    }
    else
    {
      ShowSetMode(false);
    }


    UpdateAlchemyRewardGradeAndGuage();

    return true;

  }


  /// <summary>
  /// Adds the stored points of material rewardIndex to the running direction total and to the
  /// shared result, then redraws the count, gauges and remaining sets from that total. Example with
  /// alchemyMax 100: 180 plus 40 is 220, so the label shows 2 and the gauge 0.2. rewardIndex must
  /// be below 25.
  /// </summary>
  void UpdateAchemyGaugeOnDirection( int rewardIndex )
  {
    EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
    AlchemyTable alchemyTable = AlchemyTableManager.GetDataWithValue((int)AlchemyTable.eCOLUMN.GRADE, currentShowGrade);
    {
      LordUser user = LordUserManager.instance.lordUser;
      {
        directionAlchemyPoint += rewardAlchemyPoints[rewardIndex];
        result.rewardAlchemyPoint += rewardAlchemyPoints[rewardIndex];

        int count = (int)((float)directionAlchemyPoint / (float)alchemyTable.alchemyMax);
        string Countstring = string.Format(StringTableManager.GetString(UIText.ItemCount), count);
        for (int i = 0; i < alchemyCountLabel.Length; i++)
        {
          alchemyCountLabel[i].text = Countstring;
        }

        float directionCount = (float)(directionAlchemyPoint - (count * alchemyTable.alchemyMax)) / (float)alchemyTable.alchemyMax;
        alchemyGauge.value = Mathf.Clamp(directionCount, 0.0f, 1.0f);

        float expectCount = (float)(expectAlchemyPoint - (count * alchemyTable.alchemyMax)) / (float)alchemyTable.alchemyMax;
        alchemyExpectGauge.value = Mathf.Clamp(expectCount, 0.0f, 1.0f);
        
        if(directionCount >= 1.0f)
        {
          expectAlchemyPoint -= alchemyTable.alchemyMax;
        }

        // The count tween restarts only when the running total crosses into a new whole result.
        if (directionAlchemyCount < count)
        {
          directionAlchemyCount = count;
          alchemyCountTween.ResetToBeginning();
          alchemyCountTween.enabled = true;
        }

        int cantAchieveCount = maxAlchemyCount - (count + currentAlchemyCount);
        setModCountLabel.text = (cantAchieveCount < 0)?"0":cantAchieveCount.ToString();

        if (false == isDirectedSetMode)
        {
          // Latched once the count plus the result's earlier count equals the user's max set
          // count.
          if( count + result.beforAlchemyCount == (int)user.GetMaxAlcemySetCount(currentShowGrade))
          {
            isDirectedSetMode = true;
          }
        }

        
      }
    }

    UpdateAlchemyRewardGradeAndGuage();
    
  }

  /// <summary>
  /// Shows the next-reward marker for grades 1 to 5 (index = grade - 1) and sets the set-reward
  /// gauge to owned sets over the max, so 3 of 10 gives 0.3. nextRewardGradeObject needs at least
  /// five entries.
  /// </summary>
  void UpdateAlchemyRewardGradeAndGuage()
  {
    int[] rewardCounts = new int[5];
    foreach(AlchemyTable item in AlchemyTableManager.instance.data)
    {
      if(item.grade == currentShowGrade)
      {
        for (int i = 0; i < rewardCounts.Length; i++ )
        {
          rewardCounts[i] += item.alchemySetcount;
        }
      }
    }

    for (int i = 0; i < rewardCounts.Length; i++)
    {
      nextRewardGradeObject[i].SetActive(currentShowGrade == (i + 1));
    }

    AlchemyTable alchemyTable = AlchemyTableManager.GetDataWithValue((int)AlchemyTable.eCOLUMN.GRADE, currentShowGrade);
    {
      int count = (int)((float)directionAlchemyPoint / (float)alchemyTable.alchemyMax);
      int cantAchieveCount = maxAlchemyCount - (count + currentAlchemyCount);

      float totalCount = maxAlchemyCount;
      float currentCount = currentAlchemyCount;
      setRewardGuage.value = currentCount / totalCount;
    }
  }

  /// <summary>
  /// Alternates the two lines every three seconds until stopped; OnDisable stops it.
  /// </summary>
  System.Collections.IEnumerator OnChangeCoocooScript()
  {
    while (true)
    {
      coocooNormalScriptLabel.text = StringTableManager.GetString(UIText.EquipAlchemyCoocooScript1);
      yield return new WaitForSeconds(3.0f);

      coocooNormalScriptLabel.text = StringTableManager.GetString(UIText.EquipAlchemyCoocooScript2);
      yield return new WaitForSeconds(3.0f);
    }
  }


  /// <summary>
  /// Adds the material, and undoes the add with an alarm when UpdateAchemyGauge rejects it for
  /// exceeding five results; returns whether the material was kept.
  /// </summary>
  public bool SelectAlchemyEquipMeterial(long instanceID)
  {
    InventoryEquipmentData selectEquipData = InventoryEquipmentManager.instance.GetItem(instanceID);
    materialEquipList.Add(selectEquipData);

    if(false == UpdateAchemyGauge())
    {
      materialEquipList.RemoveAt(materialEquipList.Count - 1);

      AlarmManager.instance.AlarmClientMessage(ClientMessage.AlchemyMaxCount, null, false);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Removes the list entries with this instance ID and recomputes the gauges.
  /// </summary>
  public void UnselectAlchemyEquipMeterial(long instanceID)
  {
    for (int i = 0; i < materialEquipList.Count; i++ )
    {
      if(instanceID == materialEquipList[i].instanceId)
      {
        materialEquipList.RemoveAt(i);
      }
    }

    UpdateAchemyGauge();
  }

  /// <summary>
  /// When the rotation tween finishes, it starts the screen effect; when the scale tween finishes,
  /// it closes the effect and ends the disassembly direction. Both callbacks are attached before
  /// the object is activated.
  /// </summary>
  public void StartNewAlchemyEffect()
  {
    TweenRotation rotation = newAlchemyEffect.GetComponent<TweenRotation>();
    rotation.AddOnFinished(StartNewEffectonFXDummy);

    TweenScale tween = newAlchemyEffect.GetComponent<TweenScale>();
    tween.AddOnFinished(OnFinishNewAlchemyEffect);

    newAlchemyEffect.SetActive(true);

    SoundManager.PlaySFX(UISoundType.NewDisassemble, newAlchemyEffectFXDummy);   

  }

  /// <summary>
  /// Looks up the table entry whose index field is 302, keeping the last match, and plays the
  /// effect by its array position cast to EffectId. If no entry matches, it returns without playing
  /// anything.
  /// </summary>
  public void StartNewEffectonFXDummy()
  {
    int newEffectindex = -1;
    for (int i = 0; i < ETCFXManager.instance.data.Length; i++)
    {
      if (ETCFXManager.instance.data[i].index == 302)
      {
        newEffectindex = i;
      }
    }

    if(newEffectindex == -1)
    {
      return;
    }

    if (newAlchemyEffectFXDummy.activeSelf == false)
    {
      newAlchemyEffectFXDummy.SetActive(true);
    }

    GameObject effectGo = EffectManager.PlayUIEffect((EffectId)newEffectindex, newAlchemyEffectFXDummy, true);
    if (null == effectGo)
      return;
  }

  void OnClickShowSetButton(GameObject go)
  {
    SoundManager.PlayTouchSound(UITouchSoundType.Popup);
    EquipmentMonthlySetGUI equipmentMonthlySetGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentMonthlySet) as EquipmentMonthlySetGUI;
    equipmentMonthlySetGUI.SetMonthlySetInfo(currentShowGrade);
  }

  /// <summary>
  /// Clears every selected material and redraws as if nothing were picked.
  /// </summary>
  public void OnDisAssemblySelectCancel()
  {
    materialEquipList.Clear();
    UpdateAchemyGauge();
  }

  /// <summary>
  /// On StartAlchemy it redraws the labels at 0 but restores the two point fields, since
  /// UpdateAchemyGauge overwrites them. InitAlchemy zeroes the labels, and CloseDisassemblyResult
  /// resets all direction state.
  /// </summary>
  void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
  {
    switch (invenEvent)
    {
    case EquipInventoryEventType.StartAlchemy:
    {
      int tempDirectCount = directionAlchemyPoint;
      int tempExpectCount = expectAlchemyPoint;
      UpdateAchemyGauge(true);
      directionAlchemyPoint = tempDirectCount;
      expectAlchemyPoint = tempExpectCount;
    }
      break;
    case EquipInventoryEventType.InitAlchemy:
      ResetAlchemyGauageCount();
      break;
    case EquipInventoryEventType.CloseDisassemblyResult:
    {   
      InitDirection();
    }
      break;
    }

  }

  /// <summary>
  /// Runs when the scale tween ends; hides the effect and lets the disassembly window finish its
  /// direction.
  /// </summary>
  void OnFinishNewAlchemyEffect()
  {
    newAlchemyEffect.SetActive(false);
    EquipmentDisAssemblyGUI disAssemblyGUI = GUIManager.instance.GetWindow<EquipmentDisAssemblyGUI>(WindowType.EquipmentDisAssembly);
    disAssemblyGUI.EndAssemblyDirection();
  }
}
