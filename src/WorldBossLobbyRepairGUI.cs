/*
 * Shows the ship-repair window for a world-boss raid in one of two layouts chosen by SetData. BASE
 * offers time-based repair, a raid countdown and an HP forecast; TRAVEL offers only the paid
 * instant repair. OnEnable and each relevant OnUpdateWorldBoss event reload ship and raid data
 * from WorldBossRaidManager and call DrawBaseUI. That method stops old coroutines, redraws labels,
 * gauges and effects, starts one-second tickers and rebinds the two repair buttons. Repair
 * requests go to NetworkManager, either directly for time repair or after a cash confirmation
 * popup, and the results come back as events that trigger another redraw.
 */
using System;
using System.Collections;
using UnityEngine;

public class WorldBossLobbyRepairGUI : WindowGUI
{
	public enum Spwan : byte
	{
		BASE = 1,
		TRAVEL
	}

	[SerializeField]
	private UIButton btnExit;

	[SerializeField]
	private SpriteOnOff btnTimeRepair;

	[SerializeField]
	private SpriteOnOff btnJewelRepair;

	[SerializeField]
	private SpriteOnOff infoRemainTime;

	[SerializeField]
	private UILabelCustom labelTitle;

	[SerializeField]
	private UILabelCustom label_HP;

	[SerializeField]
	private UILabelCustom labelRemainTime;

	[SerializeField]
	private UISprite hp_gauge;

	[SerializeField]
	private UISprite hp_guide_full;

	[SerializeField]
	private UISprite hp_guide_less;

	[SerializeField]
	private UISprite npcTexture;

	[SerializeField]
	private UISprite shipUI;

	[SerializeField]
	private TextBlinker npcContents;

	[SerializeField]
	private GameObject fxParent;

	/// <summary>
	/// Read on every draw. Its default value 0 is neither BASE nor TRAVEL, so without SetData,
	/// DrawBaseUI takes its non-BASE branches.
	/// </summary>
	private Spwan spwanType;

	private WorldBossShipInfo shipData;

	private WorldBossRaidInfo raidData;

	/// <summary>
	/// Both coroutine handles are kept so DoStopCoRutine can stop them before a redraw and when the
	/// window is disabled or destroyed.
	/// </summary>
	private IEnumerator tickRemainReadyEnd;

	private IEnumerator tickCompleteRepair;

	/// <summary>
	/// The looping repair effect is created lazily by ShowFxRepairing and afterwards only toggled;
	/// fxRepairOneShot, by contrast, is replaced on each cash repair.
	/// </summary>
	private GameObject fxRepairLoop;

	private GameObject fxRepairOneShot;

	protected override void OnEnable()
	{
		SoundManager.StopLoop(base.gameObject);
		// Plain assignment replaces any earlier exit handler rather than adding to it.
		UIEventListener.Get(btnExit.gameObject).onClick = DoExitGUI;
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateShipInfo;
		RefreshData();
		DrawBaseUI(spwanType, shipData, raidData);
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateShipInfo;
		DoStopCoRutine();
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateShipInfo;
		DoStopCoRutine();
	}

	public void SetData(Spwan pSpwanType)
	{
		spwanType = pSpwanType;
	}

	private void RefreshData()
	{
		shipData = WorldBossRaidManager.instance.worldBossShipInfo;
		raidData = WorldBossRaidManager.instance.worldBossRaidInfo;
		// Both buttons start On at every refresh; DrawBaseUI then turns off the ones that don't
		// apply.
		btnTimeRepair.state = ButtonState.On;
		btnJewelRepair.state = ButtonState.On;
	}

	private void DrawBaseUI(Spwan pSpwanType, WorldBossShipInfo pShipData, WorldBossRaidInfo pRaidData)
	{
		UpdateShipTexture();
		// Stopping the tickers first keeps repeated redraws from running several countdowns at
		// once.
		DoStopCoRutine();
		if (pSpwanType == Spwan.BASE)
		{
			labelTitle.text = StringTableManager.GetString(UIText.WorldBossRepair_Shop);
			infoRemainTime.state = ButtonState.On;
			labelRemainTime.text = GetLeftTime(pRaidData.endDate);
		}
		else
		{
			labelTitle.text = StringTableManager.GetString(UIText.WorldBossRepair_TripShop);
			infoRemainTime.state = ButtonState.Off;
		}
		UpdateHP_UI(pShipData.currentShipHp, pShipData.maxShipHp, pShipData.colorOfCurrentShipHp);
		UpdateGuidHP_UI(0f, pShipData, pShowGuide: false);
		btnTimeRepair.SetLabel(StringTableManager.GetString(UIText.WorldBossRepair_Nomarl));
		// A full ship skips the forecast. BASE still keeps the raid countdown and drops the loop
		// effect, both layouts end with both buttons Off, and the return also skips rebinding the
		// button handlers.
		if (pShipData.IsFullHP)
		{
			if (pSpwanType == Spwan.BASE)
			{
				ShowFxRepairing(pActive: false);
				tickRemainReadyEnd = OnTickRemainRaidTime(pRaidData.endDate);
				StartCoroutine(tickRemainReadyEnd);
			}
			OnRepairComplete_UI();
			return;
		}
		if (pSpwanType == Spwan.BASE)
		{
			tickRemainReadyEnd = OnTickRemainRaidTime(pRaidData.endDate);
			StartCoroutine(tickRemainReadyEnd);
			// When the repair belongs to an earlier cycle, the window only asks the server for the
			// repair result and returns, so the button handlers are not rebound on this path.
			bool isPreCycleRepairing = pShipData.IsPreCycleReapaing(pRaidData.startDate);
			if (isPreCycleRepairing)
			{
				NetworkManager.instance.SendRepairResult(pRaidData.cycleNo);
				return;
			}
			else if (pShipData.isRepairing)
			{
				// This ticker sends SendRepairResult once repairEndTime is reached.
				tickCompleteRepair = OnTickRequestRepairComplete(pShipData.repairEndTime, pRaidData.cycleNo);
				StartCoroutine(tickCompleteRepair);
				btnTimeRepair.state = ButtonState.Off;
				btnTimeRepair.SetLabel(StringTableManager.GetString(UIText.WorldBossRepairing));
				ShipyardData repairData = ShipyardDataManager.GetRepairData((byte)pRaidData.worldType, (byte)pSpwanType);
				if (repairData != null)
				{
					// A failed parse leaves repairMinutes at 0.
					int.TryParse(repairData.timeRequired, out var repairMinutes);
					int expectedRepairedHP = pShipData.GetExpectedRepairedHP(repairMinutes, repairData.repairHpValue);
					UpdateHP_UI(expectedRepairedHP, pShipData.maxShipHp, pShipData.colorOfRepairExpectedShipHp(expectedRepairedHP));
				}
				int expectationRepairCnt = GetExpectationRepairCnt(pShipData, pRaidData, 1, pUseCash: false);
				float expectationRepairHP = GetExpectationRepairHP((byte)pRaidData.worldType, (byte)pSpwanType, expectationRepairCnt, pShipData.maxShipHp);
				// The forecast is current HP plus the expected repair, clamped to [current, max];
				// a -1 result from a missing table row therefore clamps to current HP.
				expectationRepairHP = Mathf.Clamp(expectationRepairHP + (float)pShipData.currentShipHp, pShipData.currentShipHp, pShipData.maxShipHp);
				if (expectationRepairHP < (float)pShipData.maxShipHp)
				{
					npcContents.SetContentWithRun(StringTableManager.GetString(UIText.WorldBossRepair_TIP_NeedTime));
				}
				else
				{
					npcContents.SetContentWithRun(StringTableManager.GetString(UIText.WorldBossRepair_TIP_FullHP));
				}
				UpdateGuidHP_UI(expectationRepairHP, pShipData, pShowGuide: true);
				ShowFxRepairing(pActive: true);
			}
			else
			{
				npcContents.SetContentWithRun(StringTableManager.GetString(UIText.WorldBossRepair_TIP_UseCash));
				btnTimeRepair.state = ButtonState.On;
				btnTimeRepair.SetLabel(StringTableManager.GetString(UIText.WorldBossRepair_Nomarl));
			}
		}
		else
		{
			btnTimeRepair.SetLabel(StringTableManager.GetString(UIText.WorldBossRepair_Nomarl));
			btnTimeRepair.state = ButtonState.Off;
			// In TRAVEL only the jewel button can be On, and it is On only when
			// IsAlreadyRepairUseJewel finds a matching event for this cycle.
			btnJewelRepair.state = (IsAlreadyRepairUseJewel(pRaidData.cycleNo) ? ButtonState.On : ButtonState.Off);
			npcContents.SetContentWithRun(StringTableManager.GetString(UIText.WorldBossRepair_TIP_ONLY_USECASH));
		}
		// The lambdas capture pSpwanType and pRaidData from this draw, so taps use the last drawn
		// data. Clicks are ignored while a button's state has the underlying value 0.
		UIEventListener.Get(btnJewelRepair.gameObject).onClick = delegate
		{
			if (btnJewelRepair.state != 0)
			{
				DoRepair(pSpwanType, pRaidData.worldType, pRaidData.cycleNo, pUseCash: true);
			}
		};
		UIEventListener.Get(btnTimeRepair.gameObject).onClick = delegate
		{
			if (btnTimeRepair.state != 0)
			{
				DoRepair(pSpwanType, pRaidData.worldType, pRaidData.cycleNo, pUseCash: false);
			}
		};
	}

	private bool IsShowFxReapring()
	{
		if (fxRepairLoop == null)
		{
			return false;
		}
		return fxRepairLoop.activeSelf;
	}

	/// <summary>
	/// The first activation creates the loop effect. Any call that doesn't create it stops the loop
	/// sound first; the existing effect, if any, is then toggled and its sound restarted or
	/// stopped.
	/// </summary>
	private void ShowFxRepairing(bool pActive)
	{
		if (fxRepairLoop == null && pActive)
		{
			fxRepairLoop = EffectManager.PlayUIEffect(EffectId.ETC_UI_Repair_01, fxParent.transform.gameObject, true, true);
		}
		else
		{
			SoundManager.StopLoop(base.gameObject);
		}
		if (fxRepairLoop != null)
		{
			fxRepairLoop.SetActive(pActive);
			if (pActive)
			{
				SetFxRendererQueue(fxRepairLoop);
				SoundManager.PlayLoop(UISoundType.ETC_UI_Repair_01, base.gameObject);
			}
			else
			{
				SoundManager.StopLoop(base.gameObject);
			}
		}
	}

	private void ShowOneShotRepair()
	{
		SoundManager.StopLoop(base.gameObject);
		if (fxRepairOneShot != null)
		{
			UtilFunc.Destroy(fxRepairOneShot);
		}
		fxRepairOneShot = EffectManager.PlayUIEffect(EffectId.ETC_UI_Repair_02, fxParent.transform.gameObject, true, true);
		if (!(fxRepairOneShot != null))
		{
			return;
		}
		SoundManager.PlaySFX(UISoundType.ETC_UI_Repair_02, base.gameObject);
		SetFxRendererQueue(fxRepairOneShot);
		// When the effect carries a DestoryEffectTimer, input is blocked by opening InputBreaker
		// until OnCompleteEffect closes it, just before the effect is destroyed.
		DestoryEffectTimer effectTimer = fxRepairOneShot.GetComponent<DestoryEffectTimer>();
		if (effectTimer != null)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
			effectTimer.OnBeforeEffectDestroyEvent += OnCompleteEffect;
		}
	}

	private void OnCompleteEffect()
	{
		// Restarts the loop sound that ShowOneShotRepair stopped, but only while the loop effect
		// is still showing.
		if (IsShowFxReapring())
		{
			SoundManager.PlayLoop(UISoundType.ETC_UI_Repair_01, base.gameObject);
		}
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}

	private void SetFxRendererQueue(GameObject pObj)
	{
		if (pObj == null)
		{
			return;
		}
		// The render queue is set only when both this window's UIPanel and the effect's
		// NGUISetRenderQueue exist, passing the panel and an offset of 20.
		UIPanel panel = base.gameObject.GetComponent<UIPanel>();
		if (!(panel == null))
		{
			NGUISetRenderQueue renderQueue = pObj.GetComponent<NGUISetRenderQueue>();
			if (!(renderQueue == null))
			{
				renderQueue.SetRendersQueue(panel, 20);
			}
		}
	}

	private void UpdateShipTexture()
	{
		shipUI.atlas = AtlasManager.GetAtlasAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
		shipUI.spriteName = SpriteManager.GetSpriteAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
	}

	private void OnRepairComplete_UI()
	{
		btnTimeRepair.state = ButtonState.Off;
		btnJewelRepair.state = ButtonState.Off;
		npcContents.SetContentWithRun(StringTableManager.GetString(UIText.WorldBossRepair_TIP_BEST));
	}

	private void UpdateHP_UI(int pCurrentHP, int pMaxHP, Color pColor)
	{
		// For example, 500 of 1000 HP gives a fill of 0.5 and the label 500 / 1000 (50%); the
		// percent is truncated by the int cast.
		float fillAmount = (float)pCurrentHP / (float)pMaxHP;
		hp_gauge.fillAmount = fillAmount;
		label_HP.text = $"{pCurrentHP} / {pMaxHP} ({(int)(hp_gauge.fillAmount * 100f)}%)";
		hp_gauge.color = pColor;
	}

	private void UpdateGuidHP_UI(float pRepairableHP, WorldBossShipInfo pShipData, bool pShowGuide)
	{
		// With the guide on, only one of the two guide sprites is active: 800 of 1000 shows the
		// less guide at fill 0.8, while 1000 or more shows the full guide. With it off, both fills
		// are zeroed but the active states are left as they were.
		if (pShowGuide)
		{
			bool isFull = pRepairableHP >= (float)pShipData.maxShipHp;
			hp_guide_full.gameObject.SetActive(isFull);
			hp_guide_less.gameObject.SetActive(!isFull);
			float fillAmount = pRepairableHP / (float)pShipData.maxShipHp;
			if (isFull)
			{
				hp_guide_full.fillAmount = fillAmount;
			}
			else
			{
				hp_guide_less.fillAmount = fillAmount;
			}
		}
		else
		{
			hp_guide_full.fillAmount = 0f;
			hp_guide_less.fillAmount = 0f;
		}
	}

	/// <summary>
	/// For time repair, counts the repair intervals between repair start and raid end, rounded up:
	/// 10000 s left with a 60-minute interval gives 10000 / 3600 ≈ 2.78, so 3. Returns -1 when
	/// table data is missing, and 1 for cash repair.
	/// </summary>
	private int GetExpectationRepairCnt(WorldBossShipInfo pShipData, WorldBossRaidInfo pRaidData, byte pShipyardType, bool pUseCash)
	{
		if (!pUseCash)
		{
			ShipyardData repairData = ShipyardDataManager.GetRepairData((byte)pRaidData.worldType, pShipyardType);
			if (repairData == null)
			{
				return -1;
			}
			TimeSpan timeSpan = pRaidData.endDate.Subtract(pShipData.repairStartTime);
			int secondsLeft = (int)timeSpan.TotalSeconds;
			int.TryParse(repairData.timeRequired, out var repairMinutes);
			return Mathf.CeilToInt((float)secondsLeft / (float)(repairMinutes * 60));
		}
		return 1;
	}

	private float GetExpectationRepairHP(byte pWorld, byte pShipyardType, int pAdjustRepairCnt, int pMaxHP)
	{
		ShipyardData repairData = ShipyardDataManager.GetRepairData(pWorld, pShipyardType);
		if (repairData == null)
		{
			Debug.LogError("Not Fount ShipyardData condition [ world :" + pWorld + " pShipyardType: " + pShipyardType + "]");
			return -1f;
		}
		// The result is the product of the repair count, the table's repairHpValue and max HP.
		return pAdjustRepairCnt * repairData.repairHpValue * pMaxHP;
	}

	private string GetLeftTime(DateTime pDestinationTime, out bool pIsExpired)
	{
		TimeSpan timeSpan = pDestinationTime.Subtract(GetUTCNow());
		// pIsExpired comes from IsValidTime, which is true once no day, hour, minute or second
		// component remains positive; the expired case prints zeros instead of a negative span.
		pIsExpired = IsValidTime(timeSpan);
		if (pIsExpired)
		{
			return string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), 0, 0, 0);
		}
		return string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
	}

	private bool IsValidTime(DateTime pDestinationTime)
	{
		TimeSpan timeSpan = pDestinationTime.Subtract(GetUTCNow());
		// Only whole components are checked, so a span with less than one second left already
		// counts as reached, and a past time, whose components are all zero or negative, also
		// returns true.
		if (timeSpan.Days > 0 || timeSpan.Hours > 0 || timeSpan.Minutes > 0 || timeSpan.Seconds > 0)
		{
			return false;
		}
		return true;
	}

	private bool IsValidTime(TimeSpan pSpan)
	{
		if (pSpan.Days > 0 || pSpan.Hours > 0 || pSpan.Minutes > 0 || pSpan.Seconds > 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Unlike the overload above, this formats whatever span remains, including negative components
	/// once the time has passed.
	/// </summary>
	private string GetLeftTime(DateTime pDestinationTime)
	{
		TimeSpan timeSpan = pDestinationTime.Subtract(GetUTCNow());
		return string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
	}

	private IEnumerator OnTickRemainRaidTime(DateTime pEndReadyTime)
	{
		bool _isExpired = false;
		// Updates the label once per second until GetLeftTime reports the end time reached. A null
		// label leaves _isExpired false, so the loop keeps waiting.
		while (!_isExpired)
		{
			if (labelRemainTime != null)
			{
				labelRemainTime.text = GetLeftTime(pEndReadyTime, out _isExpired);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator OnTickRequestRepairComplete(DateTime pRepairCompleteTime, int pCycleNo)
	{
		// Polls once per second and sends SendRepairResult for pCycleNo once, after the completion
		// time is reached; stopping the coroutine earlier means no request is sent.
		bool _isExpired = IsValidTime(pRepairCompleteTime);
		while (!_isExpired)
		{
			_isExpired = IsValidTime(pRepairCompleteTime);
			yield return new WaitForSeconds(1f);
		}
		NetworkManager.instance.SendRepairResult(pCycleNo);
	}

	private void DoRepair(Spwan pSwpanType, int pWorldID, int pCycleIdx, bool pUseCash)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (pUseCash)
		{
			// Cash repair uses the immediate shipyard variant that matches the layout, looks up
			// its price and asks for confirmation; time repair sends the begin request at once.
			ShipYard pShipyardType = ((pSwpanType != Spwan.BASE) ? ShipYard.TRAVEL_IMMEDIATLY : ShipYard.BASE_IMMEDIATLY);
			int repairPerCash = GetRepairPerCash((byte)pWorldID, (byte)pShipyardType);
			ShowRepairPopFromUseCash(pSwpanType, repairPerCash, pCycleIdx);
		}
		else
		{
			NetworkManager.instance.SendRepairBegin_UseTime(pCycleIdx);
		}
	}

	private int GetRepairPerCash(byte pWorldID, byte pShipYardType)
	{
		// The price goes from the shipyard row's shopId to that ShopData's gamecashPrice; -1 is
		// returned if either lookup fails.
		ShipyardData repairData = ShipyardDataManager.GetRepairData(pWorldID, pShipYardType);
		if (repairData == null)
		{
			return -1;
		}
		ShopData data = ShopDataManager.GetData(repairData.shopId);
		if (data == null)
		{
			return -1;
		}
		return data.gamecashPrice;
	}

	private void ShowRepairPopFromUseCash(Spwan pSwpanType, int pNeedCash, int pCycleIdx)
	{
		// Saves whether the loop effect was showing, so the popup callback can restore it after
		// the effect is hidden at the end of this method.
		bool isShowFxReparing = IsShowFxReapring();
		UIText titleId = UIText.WorldBossRepair_Immediately;
		UIText messageId = UIText.WorldBossRepair_NoticeImmediately;
		string title = StringTableManager.GetString(titleId);
		string message = string.Format(StringTableManager.GetString(messageId), pNeedCash);
		Transform parent = GUIManager.instance.uiAnchor.transform;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
		MessageBoxGUIIcon messageBoxGUIIcon = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
		MessageBoxIconData messageBoxIconData = new MessageBoxIconData();
		messageBoxIconData.SetMessageBoxData(title, message, pNeedCash.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), delegate(MessageBoxResult pResult)
		{
			if (pResult.resultType == MessageBoxResultType.OK)
			{
				// If the cost check fails, the callback returns before the request is sent and
				// before the loop effect is restored.
				if (!ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, pNeedCash, ShopPopupMessage.None))
				{
					return;
				}
				NetworkManager.instance.SendRepairImmediatly(pCycleIdx);
			}
			ShowFxRepairing(isShowFxReparing);
		});
		messageBoxGUIIcon.Show(messageBoxIconData);
		// After reparenting under the UI anchor, the popup is toggled off and on.
		messageBoxGUIIcon.transform.parent = parent;
		messageBoxGUIIcon.transform.gameObject.SetActive(value: false);
		messageBoxGUIIcon.transform.gameObject.SetActive(value: true);
		ShowFxRepairing(pActive: false);
	}

	private bool IsAlreadyRepairUseJewel(int pCycleNo)
	{
		int findEvtType = 2;
		int findState = 1;
		// Matches an event of this cycle whose event type is 2 and whose state is 1.
		WorldBossEventInfo worldBossEventInfo = WorldBossRaidManager.instance.worldBossEventInfo.Find((WorldBossEventInfo evt) => evt.cycleNo == pCycleNo && evt.data.eventType == findEvtType && evt.eventState == findState);
		return worldBossEventInfo != null;
	}

	private void OnUpdateShipInfo(WorldBossEvent pEvent)
	{
		// Redraws on ship info and on either repair event; a cash repair also plays the one-shot
		// effect after the redraw.
		if (pEvent == WorldBossEvent.SHIP_INFO || pEvent == WorldBossEvent.SHIP_REPAIR_USE_CASH || pEvent == WorldBossEvent.SHIP_REPAIR_USE_TIME)
		{
			RefreshData();
			DrawBaseUI(spwanType, shipData, raidData);
		}
		if (pEvent == WorldBossEvent.SHIP_REPAIR_USE_CASH)
		{
			ShowOneShotRepair();
		}
	}

	private void DoStopCoRutine()
	{
		// The handles are not cleared, so later calls may stop coroutines that have already
		// finished.
		if (tickCompleteRepair != null)
		{
			StopCoroutine(tickCompleteRepair);
		}
		if (tickRemainReadyEnd != null)
		{
			StopCoroutine(tickRemainReadyEnd);
		}
	}

	private void DoExitGUI(GameObject pObj)
	{
		// Clearing the exit handler first keeps further taps from re-entering while the window
		// closes and is then destroyed through the GUI event.
		UIEventListener.Get(btnExit.gameObject).onClick = null;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.WorldBossLobbyRepairGUI);
	}

	public override bool OpenWindow()
	{
		// Registers DoExitGUI with InputController's popup stack; CloseWindow removes it again.
		InputController.instance.PushPopup(DoExitGUI, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Skips the removal when InputController.instance is null.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(DoExitGUI);
		}
		SoundManager.StopLoop(base.gameObject);
		return base.CloseWindow();
	}

	private DateTime GetUTCNow()
	{
		// Uses the same clock choice as the port GUI's Update: the game-start-based time, unless
		// it returns DateTime.MinValue.
		DateTime now = UtilFunc.GetUtcNow();
		if (UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart() != DateTime.MinValue)
		{
			now = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
		}
		return now;
	}
}
