/*
 * Edits one inventory filter, stored in GameConfig as InventoryFilterNotShow flags keyed by a
 * filter type. The caller sets the filter type with SetCurrunetFilter before opening, and
 * OpenWindow then loads every toggle from the stored flags. Each toggle change rebuilds the whole
 * flag set in OnToggleCommon and writes it only if it differs, which marks the session as changed.
 * The job group and the combat group can never be left all off: when the last toggle of a group is
 * cleared, one is switched back on while the handlers are detached. On close a single
 * FilterChanged sort event is raised if anything was written, and the filter type goes back to
 * None.
 */
using UnityEngine;

public class SortOptionSettingPopup : WindowGUI
{
	[SerializeField] UIButton uiExitButton;
	[SerializeField] UILabel uiTitle;
	[SerializeField] UISprite uiBackground;

	[SerializeField] UIButton uiOkButton;
	[SerializeField] UIButton uiSetDefaultButton;

	[SerializeField] UILabel uiToggleJopTypeTitleText;
	[SerializeField] UIToggle uiToggleJopTypeRock;
	[SerializeField] UILabel uiToggleJopTypeRockText;
	[SerializeField] UIToggle uiToggleJopTypeScissors;
	[SerializeField] UILabel uiToggleJopTypeScissorsText;
	[SerializeField] UIToggle uiToggleJopTypePaper;
	[SerializeField] UILabel uiToggleJopTypePaperText;

	[SerializeField] UILabel uiToggleCombatTypeTitleText;
	[SerializeField] UIToggle uiToggleCombatTypeDefense;
	[SerializeField] UILabel uiToggleCombatTypeDefenseText;
	[SerializeField] UIToggle uiToggleCombatTypeOffense;
	[SerializeField] UILabel uiToggleCombatTypeOffenseText;
	[SerializeField] UIToggle uiToggleCombatTypeBalance;
	[SerializeField] UILabel uiToggleCombatTypeBalanceText;
	[SerializeField] UIToggle uiToggleCombatTypeScope;
	[SerializeField] UILabel uiToggleCombatTypeScopeText;
	[SerializeField] UIToggle uiToggleCombatTypeSupport;
	[SerializeField] UILabel uiToggleCombatTypeSupportText;

	[SerializeField] UILabel uiToggleOtherTitleText;
	[SerializeField] UIToggle uiToggleEnableAwake;
	[SerializeField] UILabel uiToggleEnableAwakeText;
	[SerializeField] UIToggle uiToggleRecruit;
	[SerializeField] UILabel uiToggleRecruitText;

	/// <summary>
	/// Key for every GetSortOptionFilter and SetSortOptionFilter call; it is None between sessions.
	/// </summary>
	private InventoryFilterSaveType currunetFilter = InventoryFilterSaveType.None;
	/// <summary>
	/// Set by any write to GameConfig and cleared in CloseWindow, so many changes in one session
	/// produce a single sort event.
	/// </summary>
	bool filterChanged = false;


	protected override void Awake()
	{
		LocalizeDisplayText();

		// Assigning with = replaces any click handler already on these objects instead of adding
		// another.
		UIEventListener.Get(uiExitButton.gameObject).onClick = OnClickExit;
		UIEventListener.Get(uiOkButton.gameObject).onClick = OnClickExit;
		UIEventListener.Get(uiSetDefaultButton.gameObject).onClick = OnInitButtonsPressed;

		AddToggleHandler();
	}

	private void AddToggleHandler()
	{
		// Every toggle in a group shares one handler, and each group handler ends in
		// OnToggleCommon, so any change rebuilds the full flag set.
		EventDelegate.Add(uiToggleJopTypeRock.onChange, OnToggleJopType);
		EventDelegate.Add(uiToggleJopTypeScissors.onChange, OnToggleJopType);
		EventDelegate.Add(uiToggleJopTypePaper.onChange, OnToggleJopType);

		EventDelegate.Add(uiToggleCombatTypeDefense.onChange, OnToggleCombatType);
		EventDelegate.Add(uiToggleCombatTypeOffense.onChange, OnToggleCombatType);
		EventDelegate.Add(uiToggleCombatTypeBalance.onChange, OnToggleCombatType);
		EventDelegate.Add(uiToggleCombatTypeScope.onChange, OnToggleCombatType);
		EventDelegate.Add(uiToggleCombatTypeSupport.onChange, OnToggleCombatType);

		EventDelegate.Add(uiToggleRecruit.onChange, OnToggleCommon);
		EventDelegate.Add(uiToggleEnableAwake.onChange, OnToggleCommon);
	}
	/// <summary>
	/// Used around toggle values set in code, so setting value does not run these handlers, write
	/// to GameConfig or play sounds.
	/// </summary>
	private void RemoveToggleHandler()
	{
		EventDelegate.Remove(uiToggleJopTypeRock.onChange, OnToggleJopType);
		EventDelegate.Remove(uiToggleJopTypeScissors.onChange, OnToggleJopType);
		EventDelegate.Remove(uiToggleJopTypePaper.onChange, OnToggleJopType);

		EventDelegate.Remove(uiToggleCombatTypeDefense.onChange, OnToggleCombatType);
		EventDelegate.Remove(uiToggleCombatTypeOffense.onChange, OnToggleCombatType);
		EventDelegate.Remove(uiToggleCombatTypeBalance.onChange, OnToggleCombatType);
		EventDelegate.Remove(uiToggleCombatTypeScope.onChange, OnToggleCombatType);
		EventDelegate.Remove(uiToggleCombatTypeSupport.onChange, OnToggleCombatType);

		EventDelegate.Remove(uiToggleRecruit.onChange, OnToggleCommon);
		EventDelegate.Remove(uiToggleEnableAwake.onChange, OnToggleCommon);
	}

	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnClickExit);
		if (null != uiBackground)
		{
			// The background is assigned on each open, using = so repeated opens keep a single
			// handler.
			UIEventListener.Get(uiBackground.gameObject).onClick = OnClickExit;
		}

		// Runs before base.OpenWindow so the toggles already match the stored flags for
		// currunetFilter when the window shows.
		InitToggleButton();
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if (null != InputController.instance)
		{
			InputController.instance.RemoveAtPopupAction(OnClickExit);
		}

		// The sort event is sent only here, once per session, not on each toggle change.
		if (filterChanged)
		{
			EventGenerator.instance.UpdatenInvenvoryGUISort(InventoryGUISortEventType.FilterChanged);
			filterChanged = false;
		}

		// Because the type is reset, SetCurrunetFilter must be called again before the next open
		// or the toggles would read the None entry.
		currunetFilter = InventoryFilterSaveType.None;
		return base.CloseWindow();
	}

	/// <summary>
	/// SetGuiManager 에서 하고 오픈합니다
	/// </summary>
	public void SetCurrunetFilter(InventoryFilterSaveType filter)
	{
		currunetFilter = filter;

		CheckShowToggleRecuit(filter);
	}

	/// <summary>
	/// 필터 예외 설정은 가챠에서는 영입 가능 캐릭터보이지 않고 나머지엔 보이도록하기위한
	/// 노출 여부를 판단하기 위한 함수입니다.
	/// </summary>
	private void CheckShowToggleRecuit(InventoryFilterSaveType filter)
	{
		switch (filter)
		{
			// Only the creature inventory shows the recruit toggle. When it is hidden, its value
			// is still loaded by InitToggleButton and still read by OnToggleCommon.
			case InventoryFilterSaveType.InventroyCreature:
				uiToggleRecruit.gameObject.SetActive(true);
				break;
			default:
				uiToggleRecruit.gameObject.SetActive(false);
				break;
		}
	}

	private void LocalizeDisplayText()
	{
		uiTitle.text = StringTableManager.GetStringAtValue(592166);	// 정렬 옵션 설정
		uiToggleJopTypeTitleText.text = StringTableManager.GetStringAtValue(25700);	// 직업 필터 설정
		uiToggleJopTypeRockText.text = StringTableManager.GetStringAtValue(26712);	// 주먹
		uiToggleJopTypeScissorsText.text = StringTableManager.GetStringAtValue(26713);	// 가위
		uiToggleJopTypePaperText.text = StringTableManager.GetStringAtValue(26720);	// 보자기

		uiToggleCombatTypeTitleText.text = StringTableManager.GetStringAtValue(8488);	// 전투 필터 설정
		uiToggleCombatTypeDefenseText.text = StringTableManager.GetStringAtValue(25104);	// 방어형
		uiToggleCombatTypeOffenseText.text = StringTableManager.GetStringAtValue(25105);	// 공격형
		uiToggleCombatTypeBalanceText.text = StringTableManager.GetStringAtValue(25106);	// 공방예속 형
		uiToggleCombatTypeScopeText.text = StringTableManager.GetStringAtValue(25107);	// 범위형
		uiToggleCombatTypeSupportText.text = StringTableManager.GetStringAtValue(25108);	// 지원형

		uiToggleOtherTitleText.text = StringTableManager.GetStringAtValue(592167);	// 기타 필터 설정
		uiToggleRecruitText.text = StringTableManager.GetStringAtValue(592168);	// 영입 가능 캐릭터 보이지 않기
		uiToggleEnableAwakeText.text = StringTableManager.GetStringAtValue(592169);	// 각성 가능 캐릭터 보이지 않기

		uiOkButton.titleText = StringTableManager.GetString(UIText.OK);
		uiSetDefaultButton.titleText = StringTableManager.GetString(UIText.Init);
	}

	private void OnClickExit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	private void OnInitButtonsPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// Reset means no flags at all, so everything is shown. It writes only when flags are set;
		// afterwards InitToggleButton turns every type toggle on and both the recruit and awake
		// toggles off.
		if (0 != GameConfig.instance.GetSortOptionFilter(currunetFilter))
		{
			filterChanged = true;
			GameConfig.instance.SetSortOptionFilter(currunetFilter, (InventoryFilterNotShow)0);
		}

		InitToggleButton();
	}

	private void OnToggleJopType()
	{
		// A group may not end up fully off. The stored flags still hold the state from before this
		// click, so the first toggle that was shown is turned back on. For example, if Rock was
		// hidden and the user unticks Scissors, Scissors is ticked again. Paper is the fallback.
		if (false == uiToggleJopTypeRock.value && false == uiToggleJopTypeScissors.value && false == uiToggleJopTypePaper.value)
		{
			// Handlers are detached so that setting a value here does not call this method again.
			RemoveToggleHandler();
			if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Rock))
			{
				uiToggleJopTypeRock.value = true;
			}
			else if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Scissors))
			{
				uiToggleJopTypeScissors.value = true;
			}
			else
			{
				uiToggleJopTypePaper.value = true;
			}
			AddToggleHandler();
		}
		// Runs after any correction, so the flags it builds never hide a whole job or combat
		// group.
		OnToggleCommon();
	}

	private void OnToggleCombatType()
	{
		if (false == uiToggleCombatTypeDefense.value && false == uiToggleCombatTypeOffense.value 
		 && false == uiToggleCombatTypeBalance.value && false == uiToggleCombatTypeScope.value 
		 && false == uiToggleCombatTypeSupport.value)
		{
			RemoveToggleHandler();
			if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Defense))
			{
				uiToggleCombatTypeDefense.value = true;
			}
			else if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Offense))
			{
				uiToggleCombatTypeOffense.value = true;
			}
			else if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Balance))
			{
				uiToggleCombatTypeBalance.value = true;
			}
			else if (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Scope))
			{
				uiToggleCombatTypeScope.value = true;
			}
			else
			{
				uiToggleCombatTypeSupport.value = true;
			}

			AddToggleHandler();
		}
		OnToggleCommon();
	}

	private void OnToggleCommon()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The type toggles mean "show", so an unticked toggle sets its NotShow bit. The recruit
		// and awake toggles mean "hide", so a ticked one sets its bit. For example, Rock off and
		// Recruit on gives Rock|NotRecruit.
		InventoryFilterNotShow newNotShowFilter = (InventoryFilterNotShow)0;

		if (false == uiToggleJopTypeRock.value) { newNotShowFilter |= InventoryFilterNotShow.Rock; }
		if (false == uiToggleJopTypeScissors.value) { newNotShowFilter |= InventoryFilterNotShow.Scissors; }
		if (false == uiToggleJopTypePaper.value) { newNotShowFilter |= InventoryFilterNotShow.Paper; }

		if (false == uiToggleCombatTypeDefense.value) { newNotShowFilter |= InventoryFilterNotShow.Defense; }
		if (false == uiToggleCombatTypeOffense.value) { newNotShowFilter |= InventoryFilterNotShow.Offense; }
		if (false == uiToggleCombatTypeBalance.value) { newNotShowFilter |= InventoryFilterNotShow.Balance; }
		if (false == uiToggleCombatTypeScope.value) { newNotShowFilter |= InventoryFilterNotShow.Scope; }
		if (false == uiToggleCombatTypeSupport.value) { newNotShowFilter |= InventoryFilterNotShow.Support; }

		if (true == uiToggleRecruit.value) { newNotShowFilter |= InventoryFilterNotShow.NotRecruit; }
		if (true == uiToggleEnableAwake.value) { newNotShowFilter |= InventoryFilterNotShow.NotEnableAwake; }

		// Writes only on a real difference, so toggling a box back to its stored state leaves
		// filterChanged unchanged.
		if (GameConfig.instance.GetSortOptionFilter(currunetFilter) != newNotShowFilter)
		{
			filterChanged = true;
			GameConfig.instance.SetSortOptionFilter(currunetFilter, newNotShowFilter);
		}
	}

	private void InitToggleButton()
	{
		RemoveToggleHandler();

		// This mirrors OnToggleCommon in reverse: a type toggle is on when its bit is clear, and
		// the recruit and awake toggles are on when their bit is set.
		uiToggleJopTypeRock.value		= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Rock));
		uiToggleJopTypeScissors.value	= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Scissors));
		uiToggleJopTypePaper.value		= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Paper));
		uiToggleCombatTypeDefense.value	= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Defense));
		uiToggleCombatTypeOffense.value = (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Offense));
		uiToggleCombatTypeBalance.value	= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Balance));
		uiToggleCombatTypeScope.value	= (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Scope));
		uiToggleCombatTypeSupport.value = (0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.Support));
		uiToggleRecruit.value			= !(0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.NotRecruit));
		uiToggleEnableAwake.value		= !(0 == (GameConfig.instance.GetSortOptionFilter(currunetFilter) & InventoryFilterNotShow.NotEnableAwake));

		AddToggleHandler();
	}
}
