/*
 * Plays the result popup shown after a creature gains experience from composing. It rewinds the
 * shared creature data to its level before the gain, records the before stats and combat power,
 * then animates the experience gauge up to the current level. UpdateDisplay starts the sequence.
 * After a short delay the gauge loops once per gained level, and each completion raises the level
 * label, plays a pooled level-up effect and counts combat power upward. On the last level step the
 * after stats go to the stat-rise effect. The final completion asks the reward manager to play its
 * direction, whose completion unlocks closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComposeResultPopupLevelUPSeason2 : WindowGUI 
{
    [SerializeField]
    private UILabel uiLevel;
	[SerializeField]
	private UILabel uiCombatBefore;
	[SerializeField]
	private TweenCount uiCombatAfter;
	[SerializeField]
	private UISlider uiGetedExpSlider;
	[SerializeField]
	private TweenSliderWithLoop uiGettingExpSlider;
	[SerializeField]
	private GameObject uiComoseRatioParent;
	[SerializeField]
	private UILabel uiComoseRatio;
	[SerializeField]
	private UILabel uiGetEXP;
	[SerializeField]
	private GameObject uiLevelUpParent;
	[SerializeField]
	private GameObject uiStatRiseParent;
	
	public delegate void OnComoseResultCloseHandler();
	public event OnComoseResultCloseHandler OnComoseResultCloseEevet;
	
	public delegate void OnLevelUPHandler(int level);
	public event OnLevelUPHandler OnLevelUPEvent;
	
	private InventoryCreatureData invenCreatureData;
	
	/// <summary>
	/// completeAniCount counts finished animations and is compared with statsAniCount in
	/// OnAnyAniComplete; UpdateDisplay resets it to 0, and UpdateBeforeInfo sets statsAniCount to
	/// 1.
	/// </summary>
	private int completeAniCount;
	private int statsAniCount;
	
	[HideInInspector]
	public bool isCompleteAllAni = false;
	
	private PortraitIconAsPlayer creatureIcon;
	
	/// <summary>
	/// pastLevel is the level before the gain and stays fixed; curLevel starts there and rises one
	/// step per gauge completion; lastLevel is the level the data held when the popup opened, which
	/// is the target.
	/// </summary>
	private int pastLevel = -1;
	private int curLevel = -1;
	private int lastLevel = -1;
	/// <summary>
	/// Combat power at the past level, snapshotted by UpdateStatAtLevel(false).
	/// </summary>
	private int beforeCombat = -1;
	
	/// <summary>
	/// levelPrefabs holds level-up effects that are playing; levelPrefabsRecycle holds finished,
	/// inactive ones kept for reuse.
	/// </summary>
	private List<TweenPosition> levelPrefabs = new List<TweenPosition>();
	private List<TweenPosition> levelPrefabsRecycle = new List<TweenPosition>();
	
	/// <summary>
	/// Created once by CreatureIcon and destroyed in OnDestroy.
	/// </summary>
	private StatRiseDirect statRiseDirect;
    /////////////////////////////////////////////////////////////////////////////////////////////////
    // method
    /////////////////////////////////////////////////////////////////////////////////////////////////
    public void SetCreatureIcon(PortraitIconAsPlayer iCreatureIcon)
	{
		// Must be set before UpdateDisplay, because CreatureIcon calls into it without a null
		// check.
		creatureIcon = iCreatureIcon;
	}
	
	protected override void Awake()
	{
	}

    protected override void OnEnable()
    {
        // The reward manager's completion ends the sequence in OnCompleteGetSkill, so the
        // subscription lasts while the popup is enabled.
        GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnCompleteGetSkill;
    }

    protected override void OnDisable()
    {
        // The null checks let teardown proceed when the manager or its reward manager no longer
        // exists.
        if (GUIManager.instance != null && GUIManager.instance.rewardManager != null)
        {
            GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteGetSkill;
        }
		
		// Effects in both lists are destroyed, so reopening the popup instantiates fresh ones.
		for(int i = 0 ; i < levelPrefabs.Count ; i++)
		{
			if(levelPrefabs[i] != null)
			{
				Destroy(levelPrefabs[i].gameObject);
			}
		}
		for (int i = 0; i < levelPrefabsRecycle.Count; i++)
		{
			if (levelPrefabsRecycle[i] != null)
			{
				Destroy(levelPrefabsRecycle[i].gameObject);
			}
		}
		levelPrefabsRecycle.Clear();
		levelPrefabs.Clear ();
    }

    protected override void Start()
    {
    }
    
    protected override void OnDestroy()
    {
        if (statRiseDirect != null)
		{
			UtilFunc.Destroy (statRiseDirect.gameObject);
		}
    }
    
    /// <summary>
    /// Entry point: it resets completion state, takes the creature from the shared result
    /// container, and starts the delayed direction.
    /// </summary>
    public void UpdateDisplay()
    {
        completeAniCount = 0;
        isCompleteAllAni = false;
		
		CreatureEXPResult container = ItemTransfromResultContainer.instance.creatureEXPResult;
		
        invenCreatureData = container.baseCreature;
        
        CreatureIcon();
        
        UpdateBeforeInfo();
		
		StartCoroutine("StartDirect");
    }
	
	IEnumerator StartDirect()
	{
		// The pause keeps the before state on screen before the gain is animated.
		yield return new WaitForSeconds(0.3F);
		
		UpdateAtEXP();
		OnStartExpGaugeAndStatIncrease();
	}
    
    /// <summary>
    /// 레벨, 스탯
    /// </summary>
    private void UpdateBeforeInfo()
    {
        CreatureEXPResult container = ItemTransfromResultContainer.instance.creatureEXPResult;
		// The data already holds the post-gain level. It is saved as lastLevel and the data is
		// rewound to the past level so UpdateLevel and the stat queries report the before state.
		// OnStartExpGaugeAndStatIncrease restores it.
		lastLevel = invenCreatureData.level;
		curLevel = container.pastLevel;
		pastLevel = container.pastLevel;
		invenCreatureData.level = curLevel;
        UpdateLevel(curLevel);
		
		int nextExp = -1;
		// Both sliders use the past level's exp range. The moving slider starts at the old exp,
		// and the other shows the creature's current exp measured against that same range.
		int needExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, curLevel, invenCreatureData.growthType, out nextExp);
		float expPercent = GameRule.GetEXPPercent(needExp, container.pastEXP, nextExp);
		uiGettingExpSlider.value = expPercent;
		expPercent = GameRule.GetEXPPercent(needExp, invenCreatureData.exp, nextExp);
		uiGetedExpSlider.value = expPercent;
		
		UpdateStatAtLevel(false);
		// Only the gauge's final completion is awaited before the reward direction.
		statsAniCount = 1;
		uiComoseRatioParent.gameObject.SetActive(false);
		uiComoseRatio.text = string.Empty;
		uiGetEXP.text = string.Empty;
    }
    
    private void CreatureIcon()
    {
        WidgetGUIPrefabs prefabGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        
        // The stat-rise effect is reused when UpdateDisplay runs again.
        if (statRiseDirect == null)
		{
			StatRiseDirect childDirect = prefabGUI.statRiseDirect;
	        statRiseDirect = Instantiate(childDirect) as StatRiseDirect;
	        UtilFunc.SetTransform(statRiseDirect.gameObject, uiStatRiseParent.transform, childDirect.transform);
	        statRiseDirect.transform.localPosition = Vector3.zero;
		}
		
		
		
		creatureIcon.UpdateDisplay(invenCreatureData);
		creatureIcon.UpdateDisplayAtNameGroup(false);
    }
    
    private void UpdateStatAtLevel(bool isFirst)
    {
        int hp = StatStringManager.MaxHP(invenCreatureData);
        int mp = StatStringManager.MaxMP(invenCreatureData);
        int ap = (int)StatStringManager.MaxAP(invenCreatureData);
		int dr = (int)StatStringManager.MaxDR(invenCreatureData, false);
		
		List<int> statInfo = new List<int>();
		statInfo.Add(hp);
		statInfo.Add(mp);
		statInfo.Add(ap);
		statInfo.Add(dr);
		
        //CombatPower
		if(isFirst)
		{
			// isFirst true means a level step during the gauge: the after-value counts up toward
			// the new combat power.
			int combatPower = GameRule.GetCombatPower(invenCreatureData, false);
			int differ = combatPower - beforeCombat;
			
			string differString = string.Format(StringTableManager.GetString(UIText.StatInteger), differ);
			uiCombatAfter.SetColor(string.Empty);
			uiCombatAfter.AddCount(combatPower);
		}
		else
		{
			// isFirst false takes the before snapshot: it stores beforeCombat, puts it in both
			// combat displays and records the eight before stats.
			beforeCombat = GameRule.GetCombatPower(invenCreatureData, false);
			string combatBefore = GameRule.instance.GetCombatString(HeroStatType.CombatPower, beforeCombat, false, false, CombatPowerSignType.None, false, CombatPowerSignType.None);
			uiCombatBefore.text = combatBefore;
			uiCombatAfter.SetColor(string.Empty);
			uiCombatAfter.value = beforeCombat;
			
			statRiseDirect.InitBefore();
			statRiseDirect.AddBeforeStat(HeroStatType.HP, statInfo[0]);
			statRiseDirect.AddBeforeStat(HeroStatType.MP, statInfo[1]);
			statRiseDirect.AddBeforeStat(HeroStatType.AP, statInfo[2]);
			statRiseDirect.AddBeforeStat(HeroStatType.DR, statInfo[3]);
			statRiseDirect.AddBeforeStat(HeroStatType.CR, (int)StatStringManager.MaxCR(invenCreatureData, false));
			statRiseDirect.AddBeforeStat(HeroStatType.DGR, (int)StatStringManager.MaxDGR(invenCreatureData, false));
			statRiseDirect.AddBeforeStat(HeroStatType.HR, (int)StatStringManager.MaxHr(invenCreatureData, false));
			statRiseDirect.AddBeforeStat(HeroStatType.CAR, (int)StatStringManager.MaxCar(invenCreatureData, false));
		}
		
		statInfo.Clear();
    }
	
	private void UpdateAtEXP()
	{
		CreatureEXPResult container = ItemTransfromResultContainer.instance.creatureEXPResult;
		uiComoseRatioParent.gameObject.SetActive(true);
		// Good, Great and Perpect show "x1", "x1.5" and "x2"; any other result type keeps the text
		// cleared in UpdateBeforeInfo.
		switch(container.resultType)
		{
		case ResultType.Good:
			uiComoseRatio.text = string.Format("x{0}", 1.0F);
			break;
		case ResultType.Great:
			uiComoseRatio.text = string.Format("x{0}", 1.5F);
			break;
		case ResultType.Perpect:
			uiComoseRatio.text = string.Format("x{0}", 2.0F);
			break;
		}
		
		// Example: pastEXP 800 and currentEXP 1200 show a gain of 400.
		int addExp = container.currentEXP - container.pastEXP;
		
		uiGetEXP.text = "+ " + string.Format(StringTableManager.GetString(UIText.ComposeCreatureExp), addExp);
	}
	
	private void OnStartExpGaugeAndStatIncrease()
	{
		// Restores the post-gain level, so the target percent is the creature's exp within its
		// current level range.
		invenCreatureData.level = lastLevel;
		
		float toEXP = 0f;
		toEXP = GameRule.GetEXPPercent(invenCreatureData.maxExp, invenCreatureData.exp, invenCreatureData.needExp);
		
		// The 1.5 seconds are split over one segment per gained level plus the final partial fill.
		// For example, past level 3 and last level 5 give 3 segments of 0.5 s. With no level
		// gained, one segment takes the whole 1.5 s.
		float duration = 1.5F / (lastLevel - curLevel + 1);
		uiGettingExpSlider.duration = duration;
		uiGettingExpSlider.OnCompleteEvent += OnEXPGaugeComplete;
		// The loop count is the number of levels gained.
		uiGettingExpSlider.UpdateSliderWithLoop(uiGettingExpSlider.value, toEXP, lastLevel - curLevel, false);
	}
	
	private void UpdateLevel(int level)
	{
		int maxLevel = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount, invenCreatureData);
		
		// Levels above pastLevel get an NGUI colour tag prefix; the past level shows plain.
		if(pastLevel < level)
		{
			uiLevel.text = string.Format("{0}{1}", "[63ffb2]", level);
		}
		else
		{			
			uiLevel.text = string.Format("{0}", level);
		}
		
		// The data level follows the label, and OnLevelUPEvent listeners receive every level
		// shown, including the initial past level.
		invenCreatureData.level = level;
		
		if(OnLevelUPEvent != null)
		{
			OnLevelUPEvent(level);
		}
	}
	
	private void ShowStatFlow()
	{
        statRiseDirect.InitAfter();
		statRiseDirect.AddAfterStat(HeroStatType.HP, StatStringManager.MaxHP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.MP, StatStringManager.MaxMP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.AP, (int)StatStringManager.MaxAP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.DR, (int)StatStringManager.MaxDR(invenCreatureData, false));
		
		statRiseDirect.AddAfterStat(HeroStatType.CR, (int)StatStringManager.MaxCR(invenCreatureData, false));
		statRiseDirect.AddAfterStat(HeroStatType.DGR, (int)StatStringManager.MaxDGR(invenCreatureData, false));
		statRiseDirect.AddAfterStat(HeroStatType.HR, (int)StatStringManager.MaxHr(invenCreatureData, false));
		statRiseDirect.AddAfterStat(HeroStatType.CAR, (int)StatStringManager.MaxCar(invenCreatureData, false));
				
        statRiseDirect.Play(StatRiseType.ComposeMenu);
	}
    
    private void OnClosePressed(GameObject go)
    {
        // Presses are ignored until the reward direction has finished.
        if (!isCompleteAllAni)
        {
            return;
        }
        
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
        GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);
		
		if(OnComoseResultCloseEevet != null)
		{
			OnComoseResultCloseEevet();
		}
    }
	
	private void OnEXPGaugeComplete()
	{
		// Trace from past level 3 to last level 5. The first completion raises curLevel to 4. The
		// second, with curLevel at lastLevel − 1, sets the final percent, shows the after stats
		// and raises curLevel to 5. The third, with curLevel equal to lastLevel, unsubscribes and
		// reports completion. That makes levels gained + 1 completions, matching the segment
		// count.
		if(curLevel == lastLevel)
		{
			uiGettingExpSlider.OnCompleteEvent -= OnEXPGaugeComplete;
			UpdateLevel(lastLevel);
			OnAnyAniComplete();
		}
		else if(curLevel < lastLevel)
		{
			// At an intermediate level the finished-exp slider is shown full.
			uiGetedExpSlider.value = 1f;
			if(curLevel == lastLevel - 1)
			{
				int nextExp = -1;
				int needExp = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, lastLevel, invenCreatureData.growthType, out nextExp);
				float expPercent = GameRule.GetEXPPercent(needExp, invenCreatureData.exp, nextExp);
				uiGetedExpSlider.value = expPercent;
				invenCreatureData.level = lastLevel;
				ShowStatFlow();
			}
			curLevel += 1;
			UpdateLevel(curLevel);
			
			AddLevelUps();
			
			invenCreatureData.level = curLevel;
			// Combat power counts up at each new level.
			UpdateStatAtLevel(true);
		}
	}
	
	private void AddLevelUps()
	{
		// The first recycled effect is reused. Its OnCompleteLevelDirect subscription remains from
		// creation, so it is not added again.
		if(levelPrefabsRecycle.Count > 0)
		{
			TweenPosition item = levelPrefabsRecycle[0];
			levelPrefabsRecycle.Remove(item);
			levelPrefabs.Add(item);
			item.ResetToBeginning();
			item.gameObject.SetActive(true);
			item.enabled = true;
		}
		else
		{
			WidgetGUIPrefabs prefabGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			TweenPosition childDirect = prefabGUI.levelUpDirect;
			// Deactivating the template before Instantiate makes the copy start inactive until it
			// is parented and positioned; the template itself stays inactive afterwards.
			childDirect.gameObject.SetActive(false);
	        TweenPosition levelUpDirect = Instantiate(childDirect) as TweenPosition;

	        UtilFunc.SetTransform(levelUpDirect.gameObject, uiLevelUpParent.transform, childDirect.transform);
	        levelUpDirect.transform.localPosition = Vector3.zero;
			levelPrefabs.Add(levelUpDirect);
			levelUpDirect.OnCompleteWithGOEvent += OnCompleteLevelDirect;
			levelUpDirect.gameObject.SetActive(true);
		}
		
		SoundManager.PlaySFX(UISoundType.Levelup, gameObject);
	}
	
	private void OnCompleteLevelDirect(UITweener go)
	{
		// Finished effects are hidden and moved to the recycle pool for AddLevelUps.
		go.gameObject.SetActive(false);
		TweenPosition child = go as TweenPosition;
		if(child != null)
		{
			levelPrefabs.Remove(child);
			levelPrefabsRecycle.Add(child);
		}
	}
	
    private void OnAnyAniComplete()
    {
        completeAniCount += 1;

        // With statsAniCount at 1, the first completion starts the reward direction.
        if (statsAniCount == completeAniCount)
        {
            GUIManager.instance.rewardManager.PlayDirection(false);
        }
    }
	
    private void OnCompleteGetSkill()
    {
        // Besides unlocking the close button, the close event is raised here without waiting for a
        // press.
        isCompleteAllAni = true;
		
		if(OnComoseResultCloseEevet != null)
		{
			OnComoseResultCloseEevet();
		}
    }
}
