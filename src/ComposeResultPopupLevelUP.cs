/*
 * Replays a creature's experience gain from composing. The creature data is first rewound to its
 * past level so the labels, stat tweens, combat power and stat-rise effect show the old values.
 * After a short delay the experience bar loops once per level gained, and each loop advances the
 * level, spawns a level-up effect and tweens the stats. A counter of finished animations, checked
 * against statsAniCount, starts the reward direction and reveals the remaining experience. Closing
 * stays blocked until the reward manager's completion event sets isCompleteAllAni.
 * invenCreatureData.level is rewritten many times, so UpdateDisplay must be the entry point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 승급 연출 시나리오
/// 0. 초기 값 설정
/// 1. 실제 exp는 3번에서 반영한다.
/// 2. 경험치의 변화에 따라 스탯치는 유격을 두는 방식으로 이루어진다
/// 3. 스탯치의 변화가 끝난 후에 총 전투력 연출이 발생
/// 4. 다이렉팅의 끝난 후에 유닛의 exp와 스탯치를 갱신
/// 5. 스킬이 나오면 스킬을 연출하고 끝
/// </summary>

public class ComposeResultPopupLevelUP : WindowGUI {	
	
	// 레벨 정보
	[SerializeField] private UILabel uiLevel;

	// 새로고침이 아닌 값 변화가 있음(신규 유닛 등장과 어찌면 같은 구조이니 해당 코드로 작성)
	[SerializeField] GameObject uiIconParent;

	// 능력치 정보
	[SerializeField] private UILabel[] uiStatBefore;
	/// <summary>
	/// Indexed in parallel with uiStatBefore and a four-entry stat list in HP, MP, AP, DR order, so
	/// a length above four would go out of range in UpdateStatAtLevel.
	/// </summary>
	[SerializeField] private TweenCount[] uiStatValues;
	[SerializeField] private UILabel[] uiStatValueTitles;

	// 올라간 전투력
	[SerializeField] private UILabel uiCombatBefore;
	[SerializeField] private TweenCount uiCombatAfter;

	// 수식 정보
	[SerializeField] private UISlider uiGetedExpSlider;		// 실제 획득한 exp
	/// <summary>
	/// Looped once per level gained, while uiGetedExpSlider is set instantly.
	/// </summary>
	[SerializeField] private TweenSliderWithLoop uiGettingExpSlider;	// 연출되는 경험치 바

	// 보너스 받은 경험치
	[SerializeField] private UILabel uiComoseRatio;

	// 얻고, 필요한 경험치
	[SerializeField] private UILabel uiGetEXP;
	[SerializeField] private UILabel uiNeedEXP;

	// 버튼 모음
	[SerializeField] private UIButton uiCloseButton;
	public GameObject uiCloseButtonGo { get { return uiCloseButton.gameObject; } }
	[SerializeField] private GameObject uiLevelUpParent;

	[SerializeField] private UIButton uiDetailStatButton;
	[SerializeField] private GameObject uiStatPopupParent;

	[SerializeField] private GameObject uiStatRiseParent;

	// 타이틀(연출이 될시 점멸형 가능)
	[SerializeField] private UILabel uiPopupTitle;

	/// <summary>
	/// The result's base creature; its level is overwritten between the past and final level while
	/// the direction runs.
	/// </summary>
	private InventoryCreatureData invenCreatureData;

	// 연속 연출로 인해서 연출의 끝을 측정할 수 있는 방법을 추가
	private int completeAniCount;
	/// <summary>
	/// Target for completeAniCount. It is 1 with no level change, counting only the gauge's
	/// equal-level call. With a level change it is the stat tween count plus that call, e.g. four
	/// tweens give 5.
	/// </summary>
	private int statsAniCount;

	// 모든 연출의 끝
	public bool isCompleteAllAni = false;

	// 레벨 정보
	private int curLevel = -1;
	/// <summary>
	/// Level after composing; curLevel starts at the past level and counts up to it.
	/// </summary>
	private int lastLevel = -1;
	private int beforeCombat = -1;

	private PortraitIconAsPlayer creatureIcon;

	private StatRiseDirect statRiseDirect;

	/// <summary>
	/// Spawned level-up effects, destroyed in OnDisable.
	/// </summary>
	private List<TweenPosition> levelPrefabs = new List<TweenPosition>();

	// 성공 실패 완료 팝업이 닫히는 이벤트
	public delegate void OnComoseResultCloseHandler();
	public event OnComoseResultCloseHandler OnComoseResultCloseEevet;

	// 레벨업 이벤트
	public delegate void OnLevelUPHandler(int level);
	public event OnLevelUPHandler OnLevelUPEvent;

	protected override void Awake() {	
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
		UIEventListener.Get(uiDetailStatButton.gameObject).onClick += OnDetailInfoPressed;
	}

	protected override void OnEnable() {
		// OnDisable removes this handler again, guarding against a missing GUIManager instance or
		// reward manager.
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnCompleteGetSkill;
	}

	protected override void OnDisable() {
		if (GUIManager.instance != null && GUIManager.instance.rewardManager != null) {
			GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteGetSkill;
		}

		// Destroys every spawned level-up effect so a reopened popup starts without leftovers.
		for(int i = 0; i < levelPrefabs.Count; i++) {
			if(levelPrefabs[i] != null) {
				GameObject.Destroy(levelPrefabs[i].gameObject);
			}
		}
		levelPrefabs.Clear();
	}

	protected override void Start() {
		// Title order matches the HP, MP, AP, DR order of the stat list.
		uiStatValueTitles[0].text = StringTableManager.GetString(UIText.CommonHp);
		uiStatValueTitles[1].text = StringTableManager.GetString(UIText.CommonMp);
		uiStatValueTitles[2].text = StringTableManager.GetString(UIText.CommonAp);
		uiStatValueTitles[3].text = StringTableManager.GetString(UIText.CommonDr);

		uiPopupTitle.text = StringTableManager.GetString(UIText.ComposeReulst);
	}

	protected override void OnDestroy() {
		if(creatureIcon != null) {
			UtilFunc.Destroy(creatureIcon.gameObject);
		}

		if(statRiseDirect != null) {
			UtilFunc.Destroy(statRiseDirect.gameObject);
		}

		if(uiCloseButton != null) {
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;
		}

		if (uiDetailStatButton != null) {
			UIEventListener.Get(uiDetailStatButton.gameObject).onClick -= OnDetailInfoPressed;
		}
	}

	public override bool OpenWindow() {
		// Routes the back button to OnClosePressed and locks it until OnCompleteGetSkill unlocks
		// it.
		InputController.instance.PushPopup(OnClosePressed);
		InputController.instance.isPopupBackButtonLock = true;

		return base.OpenWindow();
	}

	public override bool CloseWindow() {
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(OnClosePressed);
		}
		return base.CloseWindow();
	}

	#region Display
	
	/// <summary>
	/// Resets the completion state; CreatureIcon must run before UpdateBeforeInfo because that step
	/// uses the statRiseDirect it creates.
	/// </summary>
	public void UpdateDisplay() {
		completeAniCount = 0;
		isCompleteAllAni = false;

		// 결과값 받아오기
		CreatureEXPResult itemResult = ItemTransfromResultContainer.instance.creatureEXPResult;

		// 정보 받아오기
		this.invenCreatureData = itemResult.baseCreature;
		
		// 유닛 아이콘 박아주기
		CreatureIcon();

		// 초기 정보 업데이트
		UpdateBeforeInfo();

		OpenWindow();
		// Started by name; StartDirect waits 0.3s before applying the gained experience and
		// starting the gauge.
		StartCoroutine("StartDirect");
	}

	private IEnumerator StartDirect() {
		yield return new WaitForSeconds(0.3f);

		UpdateAtEXP();

		OnStartExpGaugeAndStatIncrease();
	}

	private void UpdateBeforeInfo() {
		// 결과값 받아오기
		CreatureEXPResult itemResult = ItemTransfromResultContainer.instance.creatureEXPResult;

		// Example: the creature is now level 12 and pastLevel is 10, so the data is set back to 10
		// and the stat functions return past values.
		lastLevel = invenCreatureData.level;
		curLevel = itemResult.pastLevel;
		this.invenCreatureData.level = curLevel;

		UpdateLevel(curLevel);

		int temp = -1;
		int maxExpCurLevel = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, curLevel, invenCreatureData.growthType, out temp);
		float expPercentBefore = GameRule.GetEXPPercent(maxExpCurLevel, itemResult.pastEXP, temp);

		// 이전 정보로 fix!!
		uiGettingExpSlider.value = expPercentBefore;
		
		// The instant bar shows the current exp on the past level's scale, while the animated bar
		// starts from the past exp.
		float expPercentInstant = GameRule.GetEXPPercent(maxExpCurLevel, invenCreatureData.exp, temp);
		uiGetedExpSlider.value = expPercentInstant;

		UpdateStatAtLevel(false);

		// 스탯치 변화량
		statsAniCount = curLevel == lastLevel ? 1 : uiStatValues.Length + 1;

		uiComoseRatio.text = string.Empty;

		uiGetEXP.text = string.Empty;
		uiNeedEXP.text = string.Empty;

		// Hidden until OnAnyAniComplete fills and shows it.
		uiNeedEXP.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Instantiates the icon and stat-rise effect only once, then refreshes the icon with the
	/// current data.
	/// </summary>
	private void CreatureIcon() {
		 WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		if(creatureIcon == null) {
			 PortraitIconAsPlayer icon = widget.playerIconPrefab;
			 creatureIcon = GameObject.Instantiate(icon) as PortraitIconAsPlayer;
			 UtilFunc.SetTransform(creatureIcon.gameObject, uiIconParent.transform, icon.transform);

			 // 위치 보정
			 creatureIcon.transform.localPosition = Vector3.zero;
		}

		// Stat Prefab
		if(statRiseDirect == null) {
			StatRiseDirect statDirectPrefab = widget.statRiseDirect;
			statRiseDirect = GameObject.Instantiate(statDirectPrefab) as StatRiseDirect;
			UtilFunc.SetTransform(statRiseDirect.gameObject, uiStatRiseParent.transform, statDirectPrefab.transform);

			// 위치 보정
			statRiseDirect.transform.localPosition = Vector3.zero;
		}

		creatureIcon.UpdateDisplay(this.invenCreatureData);
		creatureIcon.UpdateDisplayAtNameGroup(false);
	}

	/// <summary>
	/// With false, takes a snapshot of the before values for the labels, tweens, combat power and
	/// statRiseDirect. With true, tweens toward the stats of whatever level invenCreatureData holds
	/// at the call.
	/// </summary>
	private void UpdateStatAtLevel(bool isFirst) {
		int maxHP = StatStringManager.MaxHP(invenCreatureData);
		int maxMP = StatStringManager.MaxMP(invenCreatureData);
		int maxAP = (int)StatStringManager.MaxAP(invenCreatureData);
		int maxDR = (int)StatStringManager.MaxDR(invenCreatureData);
		
		List<int> datas = new List<int>();
		datas.Add(maxHP);
		datas.Add(maxMP);
		datas.Add(maxAP);
		datas.Add(maxDR);

		if(isFirst) {
			for(int i = 0; i < uiStatValues.Length; i++) {
				uiStatValues[i].AddCount(datas[i]);
			}

			int afterCombat = GameRule.GetCombatPower(invenCreatureData);

			// 변화된 combat
			int varitationCombat = afterCombat - beforeCombat;
			string combatVariationStr = string.Format(StringTableManager.GetString(UIText.StatInteger), varitationCombat);

			uiCombatAfter.AddCount(afterCombat);
		} else {
			for(int i = 0; i < uiStatValues.Length; i++) {
				uiStatValues[i].value = datas[i];
				uiStatBefore[i].text = string.Format(StringTableManager.GetString(UIText.StatInteger), datas[i]);
			}

			// 수정 구조 적용(베틀파워에서 중요한 곳이니, 별도로 사용하지 않고 고치도록)
			beforeCombat = GameRule.GetCombatPower(invenCreatureData);
			string before = GameRule.instance.GetCombatString(HeroStatType.CombatPower, beforeCombat, false, false);
			uiCombatBefore.text = before;
			uiCombatAfter.value = beforeCombat;

			// 스탯 연출 수치
			statRiseDirect.InitBefore();
			statRiseDirect.AddBeforeStat(HeroStatType.HP, datas[0]);
			statRiseDirect.AddBeforeStat(HeroStatType.MP, datas[1]);
			statRiseDirect.AddBeforeStat(HeroStatType.AP, datas[2]);
			statRiseDirect.AddBeforeStat(HeroStatType.DR, datas[3]);
			statRiseDirect.AddBeforeStat(HeroStatType.CR, (int)StatStringManager.MaxCR(invenCreatureData));
			statRiseDirect.AddBeforeStat(HeroStatType.DGR, (int)StatStringManager.MaxDGR(invenCreatureData));
			statRiseDirect.AddBeforeStat(HeroStatType.HR, (int)StatStringManager.MaxHr(invenCreatureData));
			statRiseDirect.AddBeforeStat(HeroStatType.CAR, (int)StatStringManager.MaxCar(invenCreatureData));
		}

		datas.Clear();
	}

	// 연출되지 않은 즉시 업데이트
	private void UpdateAtEXP() {
		CreatureEXPResult itemResult = ItemTransfromResultContainer.instance.creatureEXPResult;

		switch(itemResult.resultType) {
			case ResultType.Good:
				uiComoseRatio.text = string.Format("x{0}", 1);
				break;
			case ResultType.Great:
				uiComoseRatio.text = string.Format("x{0}", 1.5f);
				break;
			case ResultType.Perpect:
				uiComoseRatio.text = string.Format("x{0}", 2);
				break;
		}

		int getValue = itemResult.currentEXP - itemResult.pastEXP;

		string get = "+ ";
		get += string.Format(StringTableManager.GetString(UIText.ComposeCreatureExp), getValue);
		uiGetEXP.text = get;
	}

	private void OnStartExpGaugeAndStatIncrease() {
		// With the final level in place, maxExp and needExp give the bar's end fraction on the
		// final level's scale.
		invenCreatureData.level = lastLevel;

		float expPercentInstant = 0f;
			expPercentInstant = GameRule.GetEXPPercent(invenCreatureData.maxExp, invenCreatureData.exp, invenCreatureData.needExp);

		// 전체 경험치 연출 시간(새로 추가된 연출로 {소모된 경험치 -> 다음 경험치 -> 레벨업} 의 순으로 1g/1s의 변화를 가진다는 생각하에 시간을 부여한다)
		float duration = 1.5f / ((lastLevel - curLevel) + 1);
		uiGettingExpSlider.duration = duration;
		uiGettingExpSlider.OnCompleteEvent += OnEXPGaugeComplete;
		// The loop count is the number of levels gained.
		uiGettingExpSlider.UpdateSliderWithLoop(uiGettingExpSlider.value, expPercentInstant, lastLevel - curLevel, false);
	}

	/// <summary>
	/// Also writes the level into the data and fires OnLevelUPEvent on every call, including the
	/// initial past-level display.
	/// </summary>
	private void UpdateLevel(int level) {
		int maxLevel = GameRule.GetMaxLevelAsRebirth(invenCreatureData.rebirthCount, invenCreatureData);
		uiLevel.text = string.Format("Lv.[ffff00]{0}[ffffff]/{1}", level, maxLevel);

		// 정보 update
		invenCreatureData.level = level;

		if(OnLevelUPEvent != null) {
			OnLevelUPEvent(level);
		}
	}
	#endregion

	#region StatRise
	/// <summary>
	/// Pairs these after values, read at the data's current level, with the before values set in
	/// UpdateStatAtLevel(false).
	/// </summary>
	private void ShowStatFlow() {
		statRiseDirect.InitAfter();
		statRiseDirect.AddAfterStat(HeroStatType.HP, StatStringManager.MaxHP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.MP, StatStringManager.MaxMP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.AP, (int)StatStringManager.MaxAP(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.DR, (int)StatStringManager.MaxDR(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.CR, (int)StatStringManager.MaxCR(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.DGR, (int)StatStringManager.MaxDGR(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.HR, (int)StatStringManager.MaxHr(invenCreatureData));
		statRiseDirect.AddAfterStat(HeroStatType.CAR, (int)StatStringManager.MaxCar(invenCreatureData));
		statRiseDirect.Play(StatRiseType.ComposeMenu);
	}

	#endregion

	#region Event

	private void OnClosePressed(GameObject go) {
		// Presses are ignored until all directions finish; the popup only raises the close event
		// and does not close itself.
		if (!isCompleteAllAni) {
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 스탯 창이 열려있으면 닫아준다
		GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);

		if(OnComoseResultCloseEevet != null) {
			OnComoseResultCloseEevet();
		}
	}

	private void OnDetailInfoPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroStatDetailPopup);
		HeroStatDetailPopup heroStatDetail = GUIManager.instance.GetWindow(WindowType.HeroStatDetailPopup) as HeroStatDetailPopup;

		heroStatDetail.transform.parent = uiStatPopupParent.transform;
		heroStatDetail.transform.localPosition = Vector3.zero;
		heroStatDetail.transform.localScale = Vector3.one;
		heroStatDetail.transform.localRotation = Quaternion.identity;

		// The final level is forced so the detail popup shows final stats whatever level the
		// direction has reached.
		invenCreatureData.level = lastLevel;
		heroStatDetail.UpdateDisplay(invenCreatureData);
	}

	/// <summary>
	/// Runs on each gauge completion. Example for 10 to 12: on the first call curLevel 10 is not
	/// 11, so the level only steps to 11 and the stats tween. On the second call the stat tweens
	/// are hooked and the rise effect plays, then the level steps to 12. The final tween
	/// completions feed OnAnyAniComplete.
	/// </summary>
	private void OnEXPGaugeComplete() {
		if(curLevel == lastLevel) {
			uiGettingExpSlider.OnCompleteEvent -= OnEXPGaugeComplete;
			UpdateLevel(lastLevel);
			OnAnyAniComplete();
		} else if(curLevel < lastLevel) {
			// 레벨업시 나타나는 연창
			uiGetedExpSlider.value = 1f;

			if(curLevel == lastLevel - 1) {
				// 해당 레벨에서의 경험치
				int temp = -1;
				int maxExpLastLevel = LevelTableManager.GetMaxExpAtLevel(invenCreatureData.rebirthCount, lastLevel, invenCreatureData.growthType, out temp); 

				float expPercentNext = GameRule.GetEXPPercent(maxExpLastLevel, invenCreatureData.exp, temp);

				uiGetedExpSlider.value = expPercentNext;

				// 능력치를 올림
				for(int i = 0; i < uiStatValues.Length; i++) {
					// Hooked before the final UpdateStatAtLevel(true) so completions of that last
					// tween are counted.
					uiStatValues[i].OnCompleteEvent += OnAnyAniComplete;
				}
				invenCreatureData.level = lastLevel;
				ShowStatFlow();
			}

			curLevel++;
			UpdateLevel(curLevel);

			AddLevelUps();

			// 레벨 +1
			invenCreatureData.level = curLevel;

			// 스탯치 등을 변화시켜줌
			UpdateStatAtLevel(true);
		}
	}

	/// <summary>
	/// Spawns a fresh level-up effect per level gained and tracks it for destruction;
	/// OnCompleteLevelDirect hides it when its tween ends.
	/// </summary>
	private void AddLevelUps() {
		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// LevelUp Prefab
		TweenPosition temp = widget.levelUpDirect;
		TweenPosition levelUpPrefab = GameObject.Instantiate(temp) as TweenPosition;
		UtilFunc.SetTransform(levelUpPrefab.gameObject, uiLevelUpParent.transform, temp.transform);

		// 위치 보정
		levelUpPrefab.transform.localPosition = Vector3.zero;

		// 레벨업 애니메이션 종료 이벤트
		levelPrefabs.Add(levelUpPrefab);

		levelUpPrefab.OnCompleteWithGOEvent += OnCompleteLevelDirect;
		levelUpPrefab.gameObject.SetActive(true);

		SoundManager.PlaySFX(UISoundType.Levelup, gameObject);
	}

	private void OnCompleteLevelDirect(UITweener go) {
		go.gameObject.SetActive(false);
	}

	private void OnAnyAniComplete() {
		// When the count reaches statsAniCount, the stat hooks are removed and the reward
		// direction starts.
		completeAniCount++;

		// 레벨 + 알파 연출
		// 스탯치 연출
		// 전투력 연출
		// 스킬 연출
		// 스탯치 연출시 2개의 (Key + Value) 연출이 나타난다
		if(statsAniCount == completeAniCount) {
			for(int i = 0; i < uiStatValues.Length; i++) {
				uiStatValues[i].OnCompleteEvent -= OnAnyAniComplete;
			}

			// 반영된 이후의 값을 가지고 실제 수치를 계산해서 뿌려줌
			GUIManager.instance.rewardManager.PlayDirection(false);

			// Reads the inventory manager's record rather than the local copy. Example: maxExp
			// 1000 and exp 800 show 200 needed.
			InventoryCreatureData info = InventoryCreatureManager.instance.GetItem(invenCreatureData.instanceId);
			uiNeedEXP.text = string.Format(StringTableManager.GetString(UIText.ComposeResultCreatureExp), (info.maxExp - info.exp));
			uiNeedEXP.transform.parent.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// The end of the reward direction, after which closing and the back button work again.
	/// </summary>
	private void OnCompleteGetSkill() {
		isCompleteAllAni = true;
		InputController.instance.isPopupBackButtonLock = false;
	}
	#endregion
}
