/*
 * Runs the game's scripted tutorials through one shared instance. It decides whether a tutorial
 * may start, sends the step request, loads the tutorial's event object and then applies the
 * server's result on the client. A typical path goes from SendServerRequestTutorial, or
 * SendRequestTutorialProgress for a dungeon, to NetworkManager.SendTutorialStep. From there
 * ResultTutorial marks the step cleared and stores its payload in serverReward. The Direction
 * methods then consume that payload, most of them nulling it afterwards. curTutorialState,
 * serverReward, targetInstanceID and tutorialDirectingSkipStep are shared across these calls until
 * InitTutorialManager resets them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager
{
	/// <summary>
	/// One-shot guard for the directing effects. DirectionSetEquipment, DirectionPotential,
	/// DirectionReadSubScenario and DirectionExpeditonStart run only while it is None, and each
	/// then sets its own step. DirectionExpeditonResult runs only after ExpedtionStart.
	/// InitTutorialManager puts it back to None, so each effect runs at most once per tutorial.
	/// </summary>
	private TutorialSkipStep tutorialDirectingSkipStep;

	private bool _IsTutorialSkipEvent; // 튜토리얼에서 직접 연출할 때 게임 이벤트 내에서 터치 예외 처리
	public bool IsLobbyWaitWindow; // 튜토리얼 마지막에 응답이 늦어지는 경우 대기창 표시 한번만
	public bool IsNotSort; // Ui_Earing_Earth_Bue_Efect 인벤토리 SetEquipment/SetMonster 에서 튜토리얼에서 이펙트 처리 시 sort 가 다시 일어나게 하는 방지
	public bool IsHaveToUseLordSkill; // Skip 에서 던전 시작 위치 계산에 사용될 스킬 필요시 확인
	public GameObject tutorialEventObj; // 튜토리얼에서 읽어온 itemscript 파일 넣음
	
	/// <summary>
	/// Raw input lock. LoadTutorialFile sets it, SetStopPushButton and the server-error handler
	/// change it, and it is read only through IsLockPushButton.
	/// </summary>
	private bool _IsLockPushButton;
	/// <summary>
	/// While true, IsLockPushButton reports false but _IsLockPushButton is left as it is.
	/// UnLockInstantLockButton can therefore lift the lock briefly, and InitializeInstantLockButton
	/// brings back the stored value.
	/// </summary>
	private bool IsIstantReleaseButton;
	
	private TutorialNumbering _curTutorialState = TutorialNumbering.None;
	/// <summary>
	/// Progress marker inside a tutorial. ChangeEquipInven acts only at 1, and the soul gear
	/// effects write 2, 3 and 5. TutorialSkipDirecting passes it on as skipFromStep, so steps
	/// already shown are not repeated.
	/// </summary>
	private int _tutorialStepCount;
	/// <summary>
	/// Payload of the last tutorial result, filled by ResultTutorial only for types that carry
	/// data. Most Direction methods return early when it is null and set it to null after use, so a
	/// second call does nothing.
	/// </summary>
	private Result_CLEAR_TUTORIAL _serverReward;
	
	/// <summary>
	/// Only true values are ever added, and a missing key reads as false through TryGetValue.
	/// Presence in this dictionary therefore means "cleared".
	/// </summary>
	private Dictionary<TutorialNumbering, bool> tutorialClear = new Dictionary<TutorialNumbering, bool>();
	/// <summary>
	/// Flat array read in pairs. Even indexes hold a button phase number as text, and the odd index
	/// after each holds the matching UI type.
	/// </summary>
	private string[] tutorialButtonAssetData;
	
	public TutorialManager() { }
	/// <summary>
	/// The only instance that the instance property returns. Code in this class also reaches it
	/// through TutorialManager.instance.
	/// </summary>
	private static readonly TutorialManager _instance = new TutorialManager();
	
	public bool IsTutorialSkipEvent { get { return this._IsTutorialSkipEvent; } }
	public TutorialNumbering curTutorialState
	{
		get
		{
			return _curTutorialState; 
		}
		
		// Entering any state other than None stops repeat play. Going back to None does not
		// restart it.
		private set
		{
			_curTutorialState = value;
			if ( _curTutorialState != TutorialNumbering.None )
				RepeatPlayManager.instance.StopRepeat( RepeatPlayStopReason.Tutorial );
		}
	}
	
	public bool IsLockPushButton
	{
		get
		{
			// The instant release wins over the stored lock. For example, a locked button with
			// IsIstantReleaseButton true reads as unlocked.
			if( IsIstantReleaseButton == true )
				return false;

			return _IsLockPushButton;
		}
	}
	
	public GameObject tempSelectedButtonGo { get; private set; }
	
	public long ExpeditionInfoID = -1;
	
	public int tutorialStepCount
	{
		get
		{
			return _tutorialStepCount;
		}
		
		set
		{
			_tutorialStepCount = value;
		}
	}
	
	public Result_CLEAR_TUTORIAL serverReward
	{
		get { return _serverReward; }
		private set { _serverReward = value; }
	}
	
	/// <summary>
	/// A value of -1 means nothing is saved. SetGameConfig stores the current time scale here, and
	/// RestoreGameConfig treats only values above 0.1 as saved.
	/// </summary>
	private float restoreTimeScale = -1.0f;
	private bool isrestreAutoPlay = false;
	
	/// <summary>
	/// -1 marks "no target". Each finished effect, ResultTutorial and InitTutorialManager put it
	/// back to -1.
	/// </summary>
	private long _targetInstanceID = -1;
	private long _selectedMemeberIntanceID = -1;
	
	/// <summary>
	/// Creature data id picked by the caller of SendServerRequestTutorial. SendComposeCreature and
	/// SendPotentialCreature match inventory creatures against it with GameRule.IsSameCreature.
	/// </summary>
	private int selectedCreatureID = -1;
	/// <summary>
	/// Gold price from the upgrade table, written by DirectionSetEquipment through an out parameter
	/// and reset to -1 after the grade-up effect.
	/// </summary>
	public int upgradeEquipmentCost = -1;
	
	public long targetInstanceID { get { return _targetInstanceID; } }
	public long selectedMemeberIntanceID { get { return _selectedMemeberIntanceID; } }
	
	/// <summary>
	/// Set by EnableShowGridBox and consumed once by SendShowAutoGridBox, so the auto-play step is
	/// sent at most once per highlight.
	/// </summary>
	bool isTouchAuoPlay = false;
	
	/// <summary>
	/// Remembers that a server error dropped the input lock, so the lock can be put back when the
	/// request completes.
	/// </summary>
	bool isServerErrorRestoreLockPushButton = false;
	public bool isMoveUIPage = false;
	public bool IsAttackTeamThroughLobby = false; // 로비에서 공격 편성완료
	public bool IsWaitServerRequest = false; // 서버 요청 대기중
	public bool IsReSendServer = false; // 튜토리얼 데이터복구시, 로그인 정보응답후 서버 재요청
	public bool IsStopTutorialSkip = false; // 튜토리얼 Skip 정지 조건
	
	public static TutorialManager instance
	{
		get 
		{
			return _instance;
		}
	}

	public void SetTutorialButtonAsset()
	{
		// Loads the button table once, on the first call. GetResButtonUIType indexes the array
		// directly, so this has to run before it.
		if( this.tutorialButtonAssetData == null )
			this.tutorialButtonAssetData = ResourceManager.GetTutorialButtonInfo();
	}
	
	public string GetResButtonUIType( TutorialUIBtnPhase actionButtonPhase )
	{
		// The key is the enum's integer written in decimal. With the data {"3","A","5","B"}, phase
		// 5 gives "5" and the loop returns "B"; a phase with no entry returns string.Empty.
		string UIType = ((int)actionButtonPhase).ToString();
		
		for( int i = 0;i < tutorialButtonAssetData.Length; i+= 2 )
		{
			if( UIType.Equals( tutorialButtonAssetData[i] ) == true )
				return tutorialButtonAssetData[i+1];
		}
		
		return string.Empty;
	}
	
	public void SetSelectedCharacterInstanceID( long instanceID )
	{
		this._selectedMemeberIntanceID = instanceID;
	}
	
	public void SetSelectedButton( GameObject go )
	{
		this.tempSelectedButtonGo = go;
	}
	
	public void SetStopPushButton( bool pushbutton )
	{
		this._IsLockPushButton = pushbutton;
	}
	
	// 튜토리얼 인 경우 서버 에러 발생 시 푸시락 찍혀도 다시 False 로 되돌림
	public void SetStopPuchButtonOnServerError( bool isEnablePushComplete )
	{
		// Pairs an error with its completion. If the lock is on when an error arrives (false), it
		// is released and the flag set; on completion (true) it is locked again and the flag
		// cleared. If the lock was already off at the error, the flag stays false and completion
		// leaves it off.
		if( isEnablePushComplete == true )
		{
			if( isServerErrorRestoreLockPushButton == true )
				_IsLockPushButton = true;
			
			isServerErrorRestoreLockPushButton = false;
		}
		else
		{
			if( _IsLockPushButton == true )
			{
				_IsLockPushButton = false;
				isServerErrorRestoreLockPushButton = true;
			}
		}
	}
	
	public void LoadTutorialFile( TutorialFileList tutorialName, TutorialNumbering tutorialServerNumber )
	{
		// The enum name of the tutorial file is also its resource path.
		string resourcePath = tutorialName.ToString();
		
		// The lock is taken before loading. If the load fails, the InitTutorialManager call below
		// releases it along with the rest of the state.
		this.SetStopPushButton( true );
		
		LoadGameEvent load = new LoadGameEvent();
		GameObject gameObj = load.LoadTutorialGameEvents( resourcePath, null );
		this.tutorialEventObj = gameObj;
		
		load = null;       
		
		// A missing event object aborts the tutorial: everything is reset, and no state or fade is
		// applied.
		if( gameObj == null )
		{
			InitTutorialManager( true );
			return;
		}
		
		// Sets the state, which fades the screen for any value other than None and stops repeat
		// play.
		this.SetTutorialStateType( tutorialServerNumber );
		
		// The component is added only once. An object that already has one keeps its existing
		// IsInDungeon setting.
		if( gameObj.GetComponent<TutorialEventAutoDestroy>() == null )
		{
			TutorialEventAutoDestroy autoDestory = gameObj.AddComponent<TutorialEventAutoDestroy>();
			
			// These five tutorials play inside a dungeon. They are told apart by comparing the
			// path with their enum names.
			if( resourcePath.Equals(TutorialFileList.UseLordSkill.ToString()) == true
			    || resourcePath.Equals(TutorialFileList.UseMercenary.ToString()) == true
			    || resourcePath.Equals(TutorialFileList.RaidAttackTeam.ToString()) == true
			    || resourcePath.Equals(TutorialFileList.RaidGuildSkill.ToString()) == true
			    || resourcePath.Equals(TutorialFileList.DefenseStart.ToString()) == true )
			{
				autoDestory.IsInDungeon = true;
			}
		}
		
		gameObj.SetActive(true);

		// Files that IsSkipUITutorial accepts get the skip button wired up but kept out of view.
		if( IsSkipUITutorial(tutorialName) == true )
			this.SkipUITutorial( false );

		// The back button stays locked until InitTutorialManager sets this back to false.
		InputController.instance.isTutoBackButtonLock = true;
	}

	/// <summary>
	/// Lists the files that get no UI skip button. Any other name, None included, returns true.
	/// </summary>
	bool IsSkipUITutorial( TutorialFileList tutoName )
	{
		switch( tutoName )
		{
			case TutorialFileList.StartGameTutorial:
			case TutorialFileList.Setequipgear:
			case TutorialFileList.Heroexpcompose:
			case TutorialFileList.Heropotentionupgrade:
			case TutorialFileList.LordMasteryUpgrade:
			case TutorialFileList.SetPartyAlfredo:
			case TutorialFileList.SetPartySraca:
			case TutorialFileList.SubStroy:
			case TutorialFileList.UseLordSkill:
			case TutorialFileList.HiredSoldier:
			case TutorialFileList.UseMercenary:
			case TutorialFileList.GuildOpenMenu:
			case TutorialFileList.EquipExtract:
			case TutorialFileList.RaidGuildSkill:
			case TutorialFileList.Laboratory:
			case TutorialFileList.Expedition:
			case TutorialFileList.NeptisTutorial:
			case TutorialFileList.Rebirth:
			case TutorialFileList.Towerofdawn:
			case TutorialFileList.LibraryintheSky:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// True only for six battle-related states. In those, the back button asks to quit rather than
	/// being ignored.
	/// </summary>
	public bool IsPushBackButtonQuitBox()
	{
		switch( this.curTutorialState ) 
		{
			case TutorialNumbering.HiredSoldier:
			case TutorialNumbering.SetPartyAlfredo:
			case TutorialNumbering.UseLordSkill:
			case TutorialNumbering.StartTutorial:
			case TutorialNumbering.SetPartySraca:
			case TutorialNumbering.UseMercenary:
				return true;
		}

		return false;
	}
	
	public void UITutorialClearInfomation()
	{
		if( tutorialClear != null )
			this.tutorialClear.Clear();
	}
	
	/// <summary>
	/// Returns true only when the current member exists, is still in play, is a Player-type
	/// character with a state machine, and is in HandleInputState.
	/// </summary>
	public bool IsUseSpecialSkillButton( TutorialSpecialButton tutoButtonType )
	{
		Character currentPlayer = GameStage.instance.currentMember;
		if( currentPlayer == null )
			return false;
		
		if( currentPlayer.DropOut  == true )
			return false;
		
		if( currentPlayer.characterType != CharacterType.Player )
			return false;	
		
		if( currentPlayer.states == null )
			return false;           
		
		if( currentPlayer.states.IsEqualState<HandleInputState>() == true )
			return true;
		
		return false;
	}
	
	public bool IsEnableStartTutorial()
	{
		return TutorialManager.instance.SendServerRequestTutorial( TutorialFileList.StartGameTutorial );
	}
	
	public bool IsClearTutorialStage()
	{
		// The dungeon id is a fixed value. The stage counts as cleared only when that dungeon is
		// cleared.
		if( DungeonManager.instance.isClearDungeon(1048640, false) == false )
			return false;
		
		return true;
	}
	
	// 튜토리얼 - Substory
	private bool SendSubStory()
	{
		// Every Send helper follows the same pattern. It returns false when the tutorial is
		// already cleared or a precondition fails, and otherwise sends the step and returns true.
		if( IsGetTutorialClear(TutorialNumbering.Substory) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.Substory, 0, 0 );
		
		return true;
	}
	
	// 튜토리얼 - Equipment
	private bool SendEquipment()
	{
		if( IsGetTutorialClear(TutorialNumbering.Equipment) == true )
			return false;
		
		// Needs the fixed creature to be owned and to have no weapon in slot 1. Its instance id is
		// remembered so the equipment effects know whose gear changes.
		InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 );
		if( creatureData == null )
			return false;
		
		InventoryEquipmentData equipment = creatureData.GetEquipment( EquipCategory.Weapon, 1 );
		if( equipment != null )
			return false;
		
		_selectedMemeberIntanceID = creatureData.instanceId;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.Equipment, 0, 0 );
		
		return true;
	}
	
	// 튜토리얼 - Equipment Change
	private bool SendEquipDivert()
	{
		if( IsGetTutorialClear(TutorialNumbering.EquipDivert) == true )
			return false;
		
		// The target is chosen by the equipment inventory. When it is invalid, no request goes
		// out, but the invalid id is still left in _targetInstanceID.
		this._targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipDivertID();
		if( Global.IsInvalidValue(targetInstanceID) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipDivert, 0, 0 );
		
		return true;
	}
	
	private bool SendEquipExtract()
	{
		if( IsGetTutorialClear(TutorialNumbering.EquipExtract) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipExtract, 0, 0 );
		
		return true;
	}
	
	public bool SendTranscend()
	{
		if( IsGetTutorialClear(TutorialNumbering.EquipTranscend) == true )
			return false;
		
		_targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipTranscendID();
		if( Global.IsInvalidValue(targetInstanceID) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.EquipTranscend, 0, 0 );
		
		return true;
	}
	
	// Tuto - Heroexpcompose - 경험치 합성 튜토리얼
	private bool SendComposeCreature()
	{
		if( IsGetTutorialClear(TutorialNumbering.ComposeExp) == true )
			return false;
		
		// An extra gate from the guide quest system, checked with a fixed quest value.
		if( GuideQuestManager.instance.EnableTutorialWithGuideQuest(1040) == false )
			return false;
		
		string reason = string.Empty;
		
		// The first creature matching selectedCreatureID decides the outcome. If it cannot be
		// composed, the method returns false without checking later matches.
		foreach( InventoryCreatureData id in InventoryCreatureManager.instance.items )
		{
			if( GameRule.IsSameCreature( id.data.creatureId, this.selectedCreatureID ) == false )
				continue;
			
			if( GameRule.CanCreatureComposeEXP(id.instanceId, false, out reason) == false )
				return false;
			
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.ComposeExp, id.instanceId,  0 );
			
			return true;
		}
		
		return false;
	}
	
	// Tuto - Heropotentionupgrade - 영웅 잠재능력 발동 튜토리얼
	private bool SendPotentialCreature()
	{
		if( IsGetTutorialClear(TutorialNumbering.Potential) == true )
			return false;
		
		foreach( InventoryCreatureData crs in InventoryCreatureManager.instance.items )
		{
			if( GameRule.IsSameCreature( crs.data.creatureId, this.selectedCreatureID ) == false )
				continue;
			
			// The instance id of potential slot 0 goes out as the third step argument, next to the
			// creature's instance id.
			PotentialData potent = crs.GetPotential(0);
			
			NetworkManager.instance.SendTutorialStep( TutorialNumbering.Potential, crs.instanceId,  potent.instanceID );
			
			return true;
		}
		
		return false;
	}
	
	// 튜토리얼 - SoulGearEquipment 네트워크
	private bool SendSoulGearEquipment()
	{
		if( IsGetTutorialClear(TutorialNumbering.SoulGearEquipment) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.SoulGearEquipment, 0, 0 );
		
		return true;
	}
	
	public bool EnableSoulGearTutorial( int creatureId )
	{
		// All of these must hold: no visit mode, soul gear not yet cleared, the soul gear alarm
		// already cleared, and the fixed creature owned with no active weapon soul gear.
		if( GUIManager.instance.visitMode != VisitMode.None )
			return false;
		
		if( this.IsGetTutorialClear(TutorialNumbering.SoulGearEquipment) == true )
			return false;
		
		if( this.IsGetTutorialClear(TutorialNumbering.AlramSoulGear) == false )
			return false;
		
		if( GameRule.IsSameCreature( creatureId, 1245201  ) == false )
			return false;
		
		InventoryCreatureData id = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 );
		if( id == null )
			return false;
		
		InventorySoulGearData gear = id.GetActiveSoulGear( SoulGearParts.Weapon );
		if( gear != null )
			return false;

		// The return value reflects only the checks above, not whether this request was actually
		// sent.
		this.SendServerRequestTutorial( TutorialFileList.SoulGearEquipment );
		
		return true;
	}
	
	// 튜토리얼 - Expedition 네트워크
	private bool SendExpedition()
	{
		if( this.IsGetTutorialClear(TutorialNumbering.Expedition) == true )
			return false;
		
		// Unlike the other helpers, this one resets the reward manager and sets curTutorialState
		// itself before sending.
		GUIManager.instance.rewardManager.Init();
		
		this.curTutorialState = TutorialNumbering.Expedition;
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.Expedition, 0, 0 );
		
		return true;
	}
	
	// 튜토리얼 - 신규 원정요약 처리
	private bool SendNewExpedtion()
	{
		if( this.IsGetTutorialClear(TutorialNumbering.NewExpedition) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.NewExpedition, 0, 0 );
		
		return true;
	}
	
	// 튜토리얼 - Lord Skill Mastery Upgrade 네트워크
	private bool SendLordSkillMastery()
	{
		return false;
	}
	
	public void DirectionGetEquipmentGacha( ShopData shopdata )
	{
		GUIManager.instance.SetActiveForDirect( false );

		// Uses the reward list from the last result, so ResultTutorial must have stored a
		// FreeShopEquipGacha reward first.
		List<EquipmentInfo> equips = TutorialManager.instance.serverReward.equipments;
		InventoryEquipmentData[] gotEquips = new InventoryEquipmentData[equips.Count];
		
		for(int i = 0; i < gotEquips.Length; i++)
		{
			InventoryEquipmentData equip = new InventoryEquipmentData(equips[i]);
			// Reuses an inventory entry that already has the same instance id. New items are added
			// only when missing, so repeating this does not duplicate them.
			gotEquips[i] = InventoryEquipmentManager.instance.GetItem(equip.instanceId);
			if(gotEquips[i] == null)
			{
				InventoryEquipmentManager.instance.AddItem(equip);
				gotEquips[i] = equip;
			}
		}

		GachaManager.instance.StartDirection( shopdata, null, gotEquips, null, null, WindowType.NormalShop );
	}
	
	/// <summary>
	/// Runs once per tutorial because of the skip-step guard. Later calls, from the event script or
	/// from TutorialSkipDirecting, return at once.
	/// </summary>
	public void DirectionSetEquipment()
	{
		if( this.tutorialDirectingSkipStep != TutorialSkipStep.None )
			return;
		
		this.tutorialDirectingSkipStep = TutorialSkipStep.Equipment;
		
		InventoryCreatureData id = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201 );
		
		EquipmentInfo eInfo = serverReward.equipments[0];
		
		InventoryEquipmentData eData = InventoryEquipmentManager.instance.GetItem(eInfo.equip_idx);
		
		// If the reward equipment is not in the inventory yet, it is added with its enchant count
		// one lower and no owner creature.
		if( eData == null )
		{
			eInfo.enchant_cnt -= 1;
			eInfo.crs_idx = -1;
			
			eData = new InventoryEquipmentData(eInfo);
			InventoryEquipmentManager.instance.AddItem(eData);
		}
		
		id.SetEquipment(eInfo.equip_idx);
		id.UpdateModel();
		
		// The cost is looked up from the inserted entry's enchant count and grade and kept in
		// upgradeEquipmentCost.
		EquipSuccessProbabilityManager.instance.GetEquipUpradeTable( eData.enchantCount, eData.data.equipGrade, out upgradeEquipmentCost );
		
		this._targetInstanceID = -1;
		
		EventGenerator.instance.UpdateTutorialEvent( TutorialEvent.SetEquipment, eInfo.equip_idx );
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.SetEquipment, eInfo.equip_idx, true, id.instanceId);
	}
	
	// 장비 강화
	public void DirectionEquipmentGradeUP()
	{
		if( serverReward == null )
			return;
		
		EquipmentGradeUPResult fade = ItemTransfromResultContainer.instance.equipmentGradeUPResult;
		// Needs the first reward equipment. Without it, nothing changes.
		if( serverReward.equipments == null || serverReward.equipments[0] == null )
			return;
		
		InventoryEquipmentData equip = InventoryEquipmentManager.instance.GetItem(serverReward.equipments[0].equip_idx);
		if( equip == null )
		{
			// The equipment is missing from the inventory, so the tutorial overlays are closed
			// instead of showing a grade-up.
			GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();
			return;
		}
		
		EquipmentInfo eInfo = this._serverReward.equipments[0];
		// The owner is taken from the inventory entry, so the updated item stays attached to the
		// same creature.
		eInfo.crs_idx = equip.creatureInstanceID;
		
		fade.SetPostBaseEquipment( equip );
		
		// Get Fake Equipment For Endure
		InventoryEquipmentData equipToFade = InventoryEquipmentManager.instance.GetItem(0);
		
		int downGold = 0;
		
		// The price is read before the enchant count is raised, so it is the cost of leaving the
		// current level.
		EquipSuccessProbabilityManager.instance.GetEquipUpradeTable(equip.enchantCount,equip.data.equipGrade , out downGold);
		
		fade.costGold = downGold;
		fade.resultType = ResultType.Good;
		
		// The enchant count goes up by one before UpdateItem. The before and after snapshots
		// around it therefore show a one-step gain.
		eInfo.enchant_cnt += 1;
		
		equip.UpdateItem(eInfo);
		
		// Removes the entry held in targetInstanceID. After ChangeEquipInven, that is the extra
		// entry it inserted.
		InventoryEquipmentManager.instance.RemoveItem(this.targetInstanceID);
		
		fade.SetCurrentBaseEquipment( equip );
		
		// Clearing the reward, target and cost makes a second call return at the first check.
		serverReward = null;
		this._targetInstanceID = -1;
		this.upgradeEquipmentCost = -1;
		
		EventGenerator.instance.UpdateLordInfo(LordFlag.Gold); 
		EventGenerator.instance.UpdateEquipInventory(
			EquipInventoryEventType.Upgrade, 
			equip.instanceId, true, equip.creatureInstanceID );
	}
	
	
	// 튜토리얼에서 경험치 오름
	public void DirectionEXP()
	{
		if( serverReward == null )
			return;
		
		CreatureEXPResult fade = ItemTransfromResultContainer.instance.creatureEXPResult;
		
		// Get Fake Monster For Endure
		InventoryCreatureData crsToUpgrade = InventoryCreatureManager.instance.GetItem(_serverReward.creature.crs_idx);
		
		InventoryMonsterData mon = InventoryMonsterManager.instance.GetItem(0);
		
		// The displayed cost uses the level of the monster stored at id 0, and falls back to 0
		// when there is none.
		if( mon != null )
			fade.costGold = EXPComposeCostManager.GetEXPComposeCost( mon.level );
		else
			fade.costGold = 0;
		
		fade.SetPostBaseCreature( crsToUpgrade );
		
		int gainedExp = ( this._serverReward.creature.experience - crsToUpgrade.exp );
		
		fade.resultType = ResultType.Good;
		
		// Update info
		InventoryCreatureManager.instance.UpdateItem(_serverReward.creature.crs_idx, _serverReward.creature);
		EventGenerator.instance.UpdateLordInfo(LordFlag.Gold); 
		fade.SetCurrentBaseCreature( crsToUpgrade );
		
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.ComposeEXP, crsToUpgrade.instanceId, true);
		
		// Compares the levels held in the result object before and after the update, so skills
		// unlocked by the gain are announced.
		GameRule.NotifyOpenSkill( crsToUpgrade.instanceId, crsToUpgrade.grade, fade.pastLevel, crsToUpgrade.grade, fade.currentLevel );
		
		// Switches the monster inventory back from the container that ChangeMonsterInven(true)
		// switched to.
		InventoryMonsterManager.instance.ChangeDirectionContainer(false);
		serverReward = null;
		this._targetInstanceID = -1;
	}
	
	public void DirectionPotential()
	{
		// Runs once per tutorial. The matching slot level-up effect then finishes the change.
		if( this.tutorialDirectingSkipStep != TutorialSkipStep.None )
			return;
		
		this.tutorialDirectingSkipStep = TutorialSkipStep.PotentialChanged;
		
		CreatureUpgradeResult fade = ItemTransfromResultContainer.instance.creatureUpgradeResult;
		fade.Clear();
		
		fade.resultType = PotentialGrade.Grade1;
		
		EventGenerator.instance.UpdateLordInfo( LordFlag.Gold | LordFlag.ManaStone );
		
		// pt_no counts from 1 and the list from 0. For example, pt_no 1 reads potentials[0].
		int slotIndex = _serverReward.potential.pt_no - 1;
		InventoryCreatureData crsToUpgrade = InventoryCreatureManager.instance.GetItem(targetInstanceID);
		
		// temp table
		PotentialData tempSlot1_Fake = new PotentialData();
		// Takes a copy of the slot before the update, so the "before" view is not affected when
		// the slot changes.
		tempSlot1_Fake.DeepCopy( crsToUpgrade.potentials[slotIndex] );
		fade.SetBeforeBaseCreature( crsToUpgrade, tempSlot1_Fake );
		
		// The reward's level is lowered by one before it is applied. DirectionPotentialSlotLevelUp
		// raises it again, so server level 3 is shown as 2 here and 3 afterwards.
		_serverReward.potential.pt_level -= 1;
		
		//전투력 체크
		int beforeCombat = GameRule.GetCombatPower( crsToUpgrade );
		int beforePotential = GameRule.GetCombatPowerOfPotential( tempSlot1_Fake );
		
		fade.beforeCombatPower = beforeCombat;
		
		crsToUpgrade.UpdatePotential( _serverReward.potential );
		
		PotentialData toFade = new PotentialData();
		toFade.CopyPotential(_serverReward.potential);
		fade.SetAfterBaseCreature( toFade );
		
		//전투력 체크
		int afterPotential = GameRule.GetCombatPowerOfPotential( toFade );
		// Estimates the new total by swapping only this slot's share. For example, 1000 - 120 +
		// 150 gives 1030.
		int afterCombat = ( beforeCombat - beforePotential + afterPotential );
		
		fade.afterCombatPower.Add( afterCombat );
		
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.PotentialUpgrade, crsToUpgrade.instanceId, true);
	}
	
	public void DirectionPotentialSlotLevelUp()
	{
		if( serverReward == null )
			return;
		
		EventGenerator.instance.UpdateLordInfo( LordFlag.ManaStone ); 
		
		// Get Creature For Endure
		InventoryCreatureData crToUpgrade = InventoryCreatureManager.instance.GetItem( targetInstanceID ); 
		// Raises the reward level lowered in DirectionPotential and applies it, which brings the
		// creature to the server's value.
		_serverReward.potential.pt_level += 1;
		
		crToUpgrade.UpdatePotential( _serverReward.potential );
		EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.UpgradePotentialSlot, crToUpgrade.instanceId, true);
		
		serverReward = null;
		this._targetInstanceID = -1;
	}
	
	public void ChangeEquipInven(int dataID)
	{
		// Only at step 1 is an extra equipment entry inserted. At other steps the window is just
		// opened and refreshed.
		if( this.tutorialStepCount == 1)
		{
			// 더미로 들어간 인벤토리에 장비1 추가 후 해당 장비로 이펙트 주기
			EquipmentInfo eInfo = serverReward.equipments[0];
			
			// The enchant count is lowered by one but never below 0. For example, 0 stays 0 and 4
			// becomes 3.
			eInfo.enchant_cnt -= 1;
			if( eInfo.enchant_cnt < 0 )
				eInfo.enchant_cnt = 0;
			
			eInfo.crs_idx = -1;
			
			InventoryEquipmentData eData = new InventoryEquipmentData(eInfo);
			
			// The new entry becomes the target that DirectionEquipmentGradeUP later removes. The
			// selected member gets -1 because the owner was just cleared.
			this._targetInstanceID = eData.instanceId;
			this._selectedMemeberIntanceID = eInfo.crs_idx;
			
			InventoryEquipmentManager.instance.AddItem(eData);
			
			EventGenerator.instance.UpdateTutorialEvent( TutorialEvent.TakeDummyEquipment, this._targetInstanceID );
		}
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
		EquipmentMenuGUI  equipInven = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as  EquipmentMenuGUI ;
		
		equipInven.UpdateInventoryOnTutorial();
		
		// Stops the inventory from sorting again while the tutorial effect runs on it.
		this.IsNotSort = true;
	}
	
	public void ChangeMonsterInven(int dataID, int setLevel )
	{
		DummyPacketWidget dummyWidget = new DummyPacketWidget();
		// Builds monster info for the given data id at setLevel through DummyPacketWidget.
		CreatureData monsterData = CreatureDataManager.GetData(dataID);
		
		MonsterInfo minfo = dummyWidget.MonsterDataFromTable(monsterData.creatureId,setLevel);
		
		int currnetItemCnt = InventoryMonsterManager.instance.count;
		
		// When the count is over maxCount, one fewer entry is copied. For example, count 10 with
		// maxCount 8 copies 9.
		if( InventoryMonsterManager.instance.maxCount < currnetItemCnt)
			currnetItemCnt -= 1;
		
		///더미몬스터 만들어서 인벤에 넣기
		InventoryMonsterManager.instance.ChangeDirectionContainer( true);
		
		InventoryMonsterData createItem = new InventoryMonsterData(minfo);
		
		InventoryMonsterManager.instance.AddItem(createItem);
		
		for( int i = 0;i<currnetItemCnt;i++)
		{
			// The new monster is added first, then the first currnetItemCnt entries of
			// monsterItems follow it.
			InventoryMonsterData data = InventoryMonsterManager.instance.monsterItems[i];
			
			InventoryMonsterManager.instance.AddItem(data);
		}
		
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryMonster);
		InventoryMonsterGUI  inventoryMonsterGUI = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as  InventoryMonsterGUI ;
		
		// The selected instance id points at the new monster, so later steps act on it.
		TutorialManager.instance.SetSelectedCharacterInstanceID( createItem.instanceId );
		
		this.IsNotSort = true;
	}
	
	public void DirectionReadSubScenario()
	{
		if( this.tutorialDirectingSkipStep != TutorialSkipStep.None )
			return;
		
		this.tutorialDirectingSkipStep = TutorialSkipStep.SubStoryRead;
		
		// Sub scenario 1 is the only one this tutorial covers.
		int subScenarioID = 1;
		SubScenarioClearManager.instance.SetRead( subScenarioID );
		
		// During a skip, the read state is still saved but the UI event is not raised.
		if( this._IsTutorialSkipEvent == false )
			EventGenerator.instance.UpdateSubScenarioEvent( SubScenarioEvent.Read, subScenarioID );
	}
	
	public void DirectionRewardSubScenario()
	{
		if( serverReward == null )
			return;
		
		// Applies the server's lord data and raises a UI update for whichever lord fields it
		// reports as changed.
		LordFlag lordFlag = LordUserManager.instance.UpdateServerData(
			serverReward.lord_info,
			false );
		EventGenerator.instance.UpdateLordInfo(lordFlag);
		
		int subScenarioID = 1;
		
		SubScenarioClearManager.instance.SetReward( subScenarioID );
		EventGenerator.instance.UpdateSubScenarioEvent( SubScenarioEvent.Reawrd, subScenarioID );
		
		serverReward = null;
		return;
	}
	
	// Expedition - 원정대 파견
	public bool DirectionExpeditonStart( byte expeditionSlotIndex, int regionID, InventoryCreatureData inventCreature)
	{
		// Only valid inside the Expedition tutorial, and only once because of the skip-step guard.
		if( curTutorialState != TutorialNumbering.Expedition )
			return false;
		
		if( tutorialDirectingSkipStep != TutorialSkipStep.None )
			return false;
		
		this.tutorialDirectingSkipStep = TutorialSkipStep.ExpedtionStart;
		
		ExpeditionServerReward fade = ExpeditionManager.instance.expeditionServerReward;
		
		DummyPacketWidget dummyWidget = new DummyPacketWidget();
		// Region and creature data ids are passed as uppercase hex text, so region 257 becomes
		// "101". The fixed -1 and 1 values are passed through as they stand.
		ExpeditionGroupInfo toFade = dummyWidget.CreateExpedition(
			expeditionSlotIndex,
			regionID.ToString("X"),
			inventCreature.instanceId,
			inventCreature.level ,
			inventCreature.grade,
			inventCreature.dataId.ToString("X"),
			-1,
			1,
			1,
			(-1).ToString(),
			-1,
			1,
			1,
			(-1).ToString(),
			true );
		
		// Registers the built group with the expedition manager, so it appears as a running
		// expedition.
		ExpeditionInfo info = ExpeditionManager.instance.UpdateExpedition( toFade );
		
		// During a skip the start event is not sent, but the step is still set for the result.
		if( this._IsTutorialSkipEvent == false )
			EventGenerator.instance.UpdateExpeditionEvent( ExpeditionEvent.Start, expeditionSlotIndex );
		
		return true;
	}
	
	// Expedition - 원정대 결과
	public void DirectionExpeditonResult()
	{
		if (serverReward == null)
			return;
		
		// The result is applied only after the start step ran, which keeps the start-then-result
		// order.
		if( tutorialDirectingSkipStep != TutorialSkipStep.ExpedtionStart )
			return;

		this.tutorialDirectingSkipStep = TutorialSkipStep.ExpedtionFinish;
		
		// Slot 0 matches the slot that TutorialSkipDirecting passes to DirectionExpeditonStart.
		byte expeditionSlotIndex = 0;
		ExpeditionInfo info = ExpeditionManager.instance.GetExpeditionAtIndex( expeditionSlotIndex );
		
		ExpeditionServerReward fade = ExpeditionManager.instance.expeditionServerReward;
		// Hands the reward's lord info and creature to the expedition reward processor. The
		// expedition is then removed and the finish event raised.
		fade.ProcessReward( info, expeditionSlotIndex, 0, serverReward.lord_info, serverReward.creature, 0,  null, null, null );
		
		ExpeditionManager.instance.RemoveExpedition( info.expeditionID );
		EventGenerator.instance.UpdateExpeditionEvent( ExpeditionEvent.Finish, expeditionSlotIndex );
		
		return;
	}
	
	// LordSkill Upgrade
	public void DirectionLearnMastery()
	{
		if( serverReward == null )
			return;
		
		// Applies the stored lord info and mastery info, then drops the reward so it is applied
		// once.
		LordMasteryUpgradeController.instance.ExcuteLearnMastery( serverReward.lord_info, serverReward.mastery_info );
		
		this.serverReward = null;
		return;
	}
	
	/// <summary>
	/// Soul gear steps are numbered: take item 1, summon 2, equip 3, second take item 4, grade-up
	/// 5. When skipping, each effect runs only if skipFromStep is below its own number. For
	/// example, skipFromStep 2 runs equip, the second take and grade-up.
	/// </summary>
	public void DirectionSoulGearTakeItemFirst( int cost, bool isSkip = false, int skipFromStep = 0 )
	{
		if( isSkip == true && skipFromStep >= 1 )
			return ;
		
		this.ExcuteTakeSoulGearChangeItem( cost );
	}
	
	public void DirectionSoulGearTakeItemSecond( int cost, bool isSkip = false, int skipFromStep = 0 )
	{
		if( isSkip == true && skipFromStep >= 4 )
			return ;
		
		this.ExcuteTakeSoulGearChangeItem( cost );
	}

	void ExcuteTakeSoulGearChangeItem( int cost )
	{
		// Adds cost to the held count of a fixed item. If it is not owned, a new entry is built
		// with a generated instance id and a count equal to cost.
		InventoryItemData _item = InventoryItemManager.instance.GetItem( 1507329 );
		
		ItemInfo iInfo = new ItemInfo();
		
		if( _item == null )  
		{
			iInfo.item_idx = GameRule.instance.GenerateInstanceID();
			iInfo.item_code = (1507329).ToString("X");
			iInfo.item_count = cost;
		}
		else
		{
			iInfo.item_idx = _item.instanceId;
			iInfo.item_code = _item.dataId.ToString("x");
			iInfo.item_count = _item.count + cost;
		}
		
		InventoryItemManager.instance.UpdateItem(iInfo);
		EventGenerator.instance.UpdateItem(1507329);
	}

	public void DirectionSoulGearSummon( bool isSkip = false, int skipFromStep = 0 )
	{
		if( serverReward == null )
			return;
		
		if( isSkip == true && skipFromStep >= 2 )
			return ;
		
		// Records step 2 so a later skip does not repeat the summon.
		this._tutorialStepCount = 2;
		
		InventoryItemData _item = InventoryItemManager.instance.GetItem( 1507329 );
		
		ItemInfo iInfo = new ItemInfo();
		
		iInfo.item_idx = _item.instanceId;
		iInfo.item_code = _item.dataId.ToString("x");
		// Consumes one of the items granted before. This expects the item to exist already, which
		// the first take-item step provides.
		iInfo.item_count = _item.count - 1;
		
		List<ItemInfo> consumeItemsList = new List<ItemInfo>();
		consumeItemsList.Add( iInfo );
		
		// Sends a clone of the reward soul gear with its enchant count one lower and no owner, as
		// the freshly made item.
		SoulGearInfo toFade = serverReward.soulgear.Clone() as SoulGearInfo;
		toFade.enchant_cnt -= 1;
		toFade.crs_idx = -1;
		
		NetworkManager.instance.ProcessSoulGearMake( toFade, consumeItemsList, isSkip );
		
		return;
	}
	
	public void DirectionSoulGearEquip( bool isSkip = false, int skipFromStep = 0 )
	{
		if( serverReward == null )
			return ;
		
		if( isSkip == true && skipFromStep >= 3 )
			return ;
		
		// Records step 3. The clone keeps the reward's owner id, which is passed along as the
		// creature to equip.
		this._tutorialStepCount = 3;
		
		List<SoulGearInfo> consumeItemsList = new List<SoulGearInfo>();
		
		SoulGearInfo toFade = serverReward.soulgear.Clone() as SoulGearInfo;
		toFade.enchant_cnt -= 1;
		
		consumeItemsList.Add( toFade );
		
		NetworkManager.instance.ProcessSetSoulGear( toFade.crs_idx, consumeItemsList, isSkip );
	}
	
	public void DirectionSoulGearGradeUp( bool isSkip = false, int skipFromStep = 0 )
	{
		if( serverReward == null )
			return ;
		
		if( isSkip == true && skipFromStep >= 5 )
			return ;
		
		// Records step 5, consumes one item and sends the reward soul gear as the upgraded result.
		this._tutorialStepCount = 5;
		
		InventoryItemData _item = InventoryItemManager.instance.GetItem( 1507329 );
		
		ItemInfo iInfo = new ItemInfo();
		
		iInfo.item_idx = _item.instanceId;
		iInfo.item_code = _item.dataId.ToString("x");
		iInfo.item_count = _item.count - 1;
		
		List<ItemInfo> consumeItemsList = new List<ItemInfo>();
		consumeItemsList.Add( iInfo );
		
		NetworkManager.instance.ProcessEnchantSoulGear( null, consumeItemsList, true, serverReward.soulgear, isSkip );
	}
	
	public void RestoreInven()
	{
		InventoryMonsterManager.instance.ChangeDirectionContainer(false);
	}
	
	public void SetTutorialClear( TutorialNumbering tutorialNum )
	{
		// Dictionary.Add throws on a repeated key. A duplicate is therefore reported through an
		// alarm message and the dictionary is left unchanged.
		if( IsGetTutorialClear(tutorialNum) == false )
		{
			tutorialClear.Add(tutorialNum,true);
		}
		else
		{
			AlarmManager.instance.AlarmClientMessage( "Error Same Tutorial Code" + tutorialNum.ToString());
		}
	}
	
	public bool IsGetTutorialClear( TutorialNumbering tutorialNum )
	{
		bool _tutocleared = false;
		// TryGetValue leaves false when the key is missing, so unknown tutorials read as not
		// cleared.
		tutorialClear.TryGetValue( tutorialNum, out _tutocleared );
		
		return _tutocleared;
	}

	public bool HasCreatureWithIndex( int id )
	{
		if( InventoryCreatureManager.instance.GetItemAsSameCreature(id) != null)
			return true;
		else 
			return false;
	}
	
	public void SetTutorialStateType( TutorialNumbering state )
	{
		if( state != TutorialNumbering.None )
		{
			// The fade runs before the state changes. Setting None changes the state with no fade.
			this.FadeScreenTutorial();
		}
		
		this.curTutorialState = state;
	}
	
	// 시즌 2에 따른 전용 무비
	public bool RequestPlaySecondSeasonMovie( VideoPlayerGUI.VideoCompletionDelegate OnVideoCompletion )
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VideoPlayerGUI);
		VideoPlayerGUI videoGUI = GUIManager.instance.GetWindow<VideoPlayerGUI>(WindowType.VideoPlayerGUI);
		
		if( videoGUI != null )
		{
			// Removing before adding keeps a handler from being registered twice when this is
			// called again with the same delegate.
			videoGUI.OnVideoCompletion -= OnVideoCompletion;
			videoGUI.OnVideoCompletion += OnVideoCompletion;
			
			videoGUI.SetData(1);
			videoGUI.OpenWindow();
		}
		
		// Returns true even when the video window could not be found.
		return true;
	}
	
	public bool IsEnableSracaTutorial()
	{
		// The Sraca tutorial needs that creature to be owned, not yet in the attack team, and the
		// tutorial not yet cleared.
		if( IsGetTutorialClear(TutorialNumbering.SetPartySraca) == true )
			return false;
		
		if( this.HasCreatureWithIndex( 1179681 ) == false )
			return false;
		
		if( AttackTeamManager.instance.IsEquipCreature(1179681) == true )
			return false;

		return true;
	}
	
	// 공격편성 튜토리얼 진행 가능여부
	public bool IsEnableSetAttackTeam()
	{
		// Only offered when no tutorial is running and at least one of the two party tutorials is
		// still open.
		if( curTutorialState != TutorialNumbering.None )
			return false;
		
		if( IsGetTutorialClear(TutorialNumbering.SetPartyAlfredo) == false
		    || IsGetTutorialClear(TutorialNumbering.SetPartySraca) == false )
			return true;
		
		return false;
	}
	
	// 편성에 대한 서버 요청
	public void SetAttackTeamMember( TutorialNumbering tutorialNumber )
	{
		// Marks a request as pending and sets the state before sending, so the result handler and
		// ReSendServerRequest see this tutorial.
		this.IsWaitServerRequest = true;
		this.curTutorialState = tutorialNumber;
		
		NetworkManager.instance.SendTutorialStep( tutorialNumber );
	}
	
	
	public bool EnableShowGridBox()
	{
		// Shown once, outside region 256, and only when the menu window and its auto button exist.
		if( IsGetTutorialClear(TutorialNumbering.ShowAutoPlayBox ) == true )
			return false;
		
		if( DungeonManager.instance.IsEqaulCurRegionID(256) == true )
			return false;
		
		MenuButtonGUI gui = GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI;
		
		if( gui == null )
			return false;
		
		Transform autoBtnGO = gui.uiAutoButtonTrans;
		if( autoBtnGO == null )
			return false;
		
		AutoGridBoxGUI autoBoxGui = GUIManager.instance.tutorialGUIManager.autoGridBox.GetComponent<AutoGridBoxGUI>();
		autoBoxGui.UpdateGridBox( AutoGridBoxType.AutoPlay, autoBtnGO );
		
		// Arms the one-time send done by SendShowAutoGridBox.
		this.isTouchAuoPlay = true;
		
		return true;
	}
	
	public void SendShowAutoGridBox()
	{
		// Does nothing unless EnableShowGridBox armed it. The flag is cleared before sending, so a
		// repeat call sends nothing.
		if( this.isTouchAuoPlay == false )
			return;
		
		this.isTouchAuoPlay = false;
		GUIManager.instance.tutorialGUIManager.RemoveGUIObject( TutorialGUIRes.GridTutorial );
		
		NetworkManager.instance.SendTutorialStep( TutorialNumbering.ShowAutoPlayBox );
	}
	
	public void UnLockInstantLockButton()
	{
		this.IsIstantReleaseButton = true;
	}
	
	public void InitializeInstantLockButton()
	{
		this.IsIstantReleaseButton = false;
	}
	
	public void InitBattleTutorial()
	{
		// Battle reset. It clears the input lock, step count and selected button, and removes the
		// skip button.
		_IsLockPushButton = false;
		this.IsIstantReleaseButton = false;
		
		this.isServerErrorRestoreLockPushButton = false;
		this.tempSelectedButtonGo = null;
		this._tutorialStepCount = 0;
		
		GUIManager.instance.tutorialGUIManager.DestroyTutorialSkipButton();
		
		// Without a stage there are no characters to reset, but the manager's own fields above are
		// already cleared.
		if( GameStage.instance == null )
			return;
		
		foreach( Character crs in GameStage.instance.playerCamp )
		{
			TutorialPlayer tutoCharacter = crs as TutorialPlayer;
			
			// Only TutorialPlayer characters hold tutorial info. Other members of the camp are
			// skipped.
			if( tutoCharacter == null )
				continue;
			
			tutoCharacter.ResetTutorialInfo();
		}
	}
	
	public void InitTutorialManager( bool IsDestroyObj = true )
	{
		// The event object is destroyed only when asked. Passing false keeps it alive while the
		// state below is still reset.
		if( this.tutorialEventObj != null && IsDestroyObj == true )
			UtilFunc.Destroy( this.tutorialEventObj );
		
		this.IsStopTutorialSkip = false;
		
		this._IsLockPushButton = false;
		this._IsTutorialSkipEvent = false;
		this.IsIstantReleaseButton = false;
		
		this.isServerErrorRestoreLockPushButton = false;

		this._serverReward = null;
		this.tempSelectedButtonGo = null;
		this._tutorialStepCount = 0;

		this._targetInstanceID = -1;
		this.upgradeEquipmentCost = -1;
		this.selectedCreatureID = -1;
		this._selectedMemeberIntanceID = -1;
		
		// Sets None through the property, so repeat play is not stopped. The cleared-tutorial
		// dictionary and IsWaitServerRequest are left as they are.
		this.curTutorialState = TutorialNumbering.None;
		this.tutorialDirectingSkipStep = TutorialSkipStep.None;
		
		// Brings back the time scale and auto play saved by SetGameConfig, if any were saved.
		this.RestoreGameConfig();
		
		//메인에서 시간 에러 발생
		MenuButtonGUI  menuBtn = GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as   MenuButtonGUI ;
		if( menuBtn != null )
			menuBtn.UpdateTimeScale();
		
		GUIManager.instance.tutorialGUIManager.CloseAllTutorialGUI();
		
		EventGenerator.instance.UpdateLordInfo(LordFlag.All);
		
		InputController.instance.isTutoBackButtonLock = false;
		
		GUIManager.instance.tutorialGUIManager.DestroyTutorialSkipButton();
	}
	
	private void SetGameConfig()
	{
		// Saves the current speed and auto setting, then forces normal speed with auto off. A
		// second call before RestoreGameConfig overwrites the saved values with 1.0 and false.
		restoreTimeScale = GameConfig.instance.dungeonTimeScale;
		isrestreAutoPlay = GameConfig.instance.isUsedAuto;
		GameConfig.instance.dungeonTimeScale = 1.0f;
		GameConfig.instance.SetAutoPlay(false); // 방치 모드 끔
		
		GUIManager.instance.CloseWindow(WindowType.Chatting); // 채팅 창을 열 수 없도록 함
	}
	
	private void RestoreGameConfig()
	{
		// Only a saved scale above 0.1 counts; the -1 sentinel fails this test. For example, saved
		// 2.0 with auto on restores both and resets the sentinel.
		if( restoreTimeScale > 0.1f)
		{
			GameConfig.instance.SetAutoPlay( isrestreAutoPlay );
			GameConfig.instance.dungeonTimeScale = restoreTimeScale;
			restoreTimeScale = -1.0f;
		}
		
		// The auto flag is also checked on its own, then cleared, so it cannot be reapplied by a
		// later call.
		if( isrestreAutoPlay )
		{            
			GameConfig.instance.SetAutoPlay(true);
			isrestreAutoPlay = false;
		}
		
	}
	
	public void InitRequestWaitServer()
	{
		this.IsWaitServerRequest = false;
	}
	
	public void ReSendTutorial()
	{
		// When one fixed dungeon is cleared and the next is not, and the fixed creature is missing
		// from team slot 0, the server is asked to force it into the team.
		if( DungeonManager.instance.isClearDungeon(1048608, false) == true
		   && DungeonManager.instance.isClearDungeon(1048624, false) == false
		   && Global.IsInvalidValue(AttackTeamManager.instance.GetMemberIndex(0, 1114241)) == true )
		{
			AttackTeamManager.instance.SendForceSetMemberInTeam( 1114241 );
		}
	}
	
	public void ReSendServerRequest()
	{
		// Sends the request for the current state again through the same helper. Preconditions are
		// checked again and targets recomputed, and helpers send nothing for a cleared tutorial.
		switch(curTutorialState)
		{
			case TutorialNumbering.Substory:
				SendSubStory();	
				break;
				
			case TutorialNumbering.Equipment:
				SendEquipment();
				break;
				
			case TutorialNumbering.ComposeExp:
				SendComposeCreature();
				break;
				
			case TutorialNumbering.Potential:
				SendPotentialCreature();
				break;
				
			case TutorialNumbering.LordMateryUpgrade:
				SendLordSkillMastery();
				break;
				
			case TutorialNumbering.EquipDivert:
				SendEquipDivert();
				break;
				
			case TutorialNumbering.EquipExtract:
				SendEquipExtract();
				break;
				
			case TutorialNumbering.EquipTranscend:
				SendTranscend();
				break;
				
			case TutorialNumbering.SoulGearEquipment:
				SendSoulGearEquipment();
				break;
				
			case TutorialNumbering.Expedition:
				SendExpedition();
				break;
				
			case TutorialNumbering.NewExpedition:
				SendNewExpedtion();
				break;
				
			default:
				// Other states send a plain step request. None sends nothing.
				if( curTutorialState != TutorialNumbering.None )
					NetworkManager.instance.SendTutorialStep(curTutorialState);
				break;
		}
	}
	
	public bool IsArlamBoxOpen( int decdungeonID )
	{
		// Marks a request as pending only when an alarm tutorial was actually sent.
		if( this.SendDefaultTutorial(decdungeonID) == true )
		{
			this.IsWaitServerRequest = true;
			return true;
		}
		
		return false;
	}
	
	// 던전 진행에 따른 튜토리얼 요청
	public bool SendRequestTutorialProgress( int DungeonId )
	{
		if( GUIManager.instance.visitMode != VisitMode.None )
			return false;
		
		// Two fixed dungeons start their own tutorials. Any other dungeon falls back to the alarm
		// mapping.
		switch( DungeonId )
		{
			case 1048608:
				if( SendSubStory() == true)
					this.IsWaitServerRequest = true;
				break;
				
			case 1052688:
				if( SendEquipment() == true)
					this.IsWaitServerRequest = true;
				break;
				
			default:
				if( SendDefaultTutorial(DungeonId) == true)
					this.IsWaitServerRequest = true;
				break;
		}
		
		// Reads the flag instead of what was sent just now, so a flag still set from an earlier
		// request also yields true.
		if( this.IsWaitServerRequest == true )
			return true;

		return false;
	}
	
	private bool SendDefaultTutorial( int DungeonID )
	{
		if( GUIManager.instance.visitMode != VisitMode.None )
			return false;
		
		TutorialNumbering arlamBox = TutorialNumbering.None;
		
		// Maps a dungeon id to its alarm tutorial. Ids not listed leave None, and the method then
		// returns false.
		switch( DungeonID )
		{
			case 1052976:
				arlamBox = TutorialNumbering.AlramCompose;
				break;
				
			case 1052720:
				arlamBox = TutorialNumbering.AlramShopOpen;
				break;
				
			case 1052816:
				arlamBox = TutorialNumbering.AlramExpedition;
				break;
				
			case 1052928:
				arlamBox = TutorialNumbering.AlramLordMastery;
				break;
				
			case 1056832:
				arlamBox = TutorialNumbering.AlramHonorFight;
				break;
				
			case 1056896:
				arlamBox = TutorialNumbering.AlramGuildOpen;
				break;
				
			case 1053008:
				arlamBox = TutorialNumbering.AlramNeptis;
				break;
				
			case 1060992:
				arlamBox = TutorialNumbering.DimensionSurment;
				break;
				
			case 1065296:
				arlamBox = TutorialNumbering.InfinityDungeon;
				break;
				
			case 1060928:
				arlamBox = TutorialNumbering.AlarmDefense;
				break;
		}
		
		// A guild raid dungeon overrides the mapping above with the soul gear alarm.
		if( this.IsGuildRaidDungeon(DungeonID) == true )
			arlamBox = TutorialNumbering.AlramSoulGear;
		
		if( arlamBox == TutorialNumbering.None )
			return false;
		
		if( this.IsGetTutorialClear( arlamBox ) == true )
			return false;
		
		NetworkManager.instance.SendTutorialStep( arlamBox, 0 ,0 );
		
		return true;
	}
	
	public bool IsGuildRaidDungeon( int dungeonId )
	{
		// Once the soul gear alarm is cleared, no dungeon counts here. Three fixed ids are always
		// excluded.
		if( IsGetTutorialClear(TutorialNumbering.AlramSoulGear ) == true )
			return false;
		
		if( dungeonId == 4194432 || dungeonId == 4194448 || dungeonId == 4194560 )
			return false;
		
		// GameRule takes the id in hex form, so the decimal id is converted first.
		if( GameRule.instance.IsGuildRaidDungeon( DataFunc.ConvertDecToHex(dungeonId) ) == true )
			return true;
		
		return false;
	}
	
	// 튜토리얼 요청에 대한 Send Packet - New Tutorial 2.0
	public bool SendServerRequestTutorial( TutorialFileList tutorialName, int dataId = -1 )
	{
		if( GUIManager.instance.visitMode != VisitMode.None )
			return false;
		
		// A cleared tutorial never starts again. The switch below decides, per file, whether a
		// request is made.
		if( IsGetTutorialClear( this.GetTutorialNumbering(tutorialName) ) == true )
			return false;

		TutorialNumbering tutorialNum = this.GetTutorialNumbering(tutorialName);
		bool isRequest = false;
		
		switch( tutorialName )
		{
			case TutorialFileList.EquipExtract:
			case TutorialFileList.Laboratory:
			case TutorialFileList.Expedition:
			case TutorialFileList.NeptisTutorial:
			case TutorialFileList.HeroSkillUP:
			case TutorialFileList.HellFireSkillUP:
			case TutorialFileList.Rebirth:
			case TutorialFileList.Towerofdawn:
			case TutorialFileList.LibraryintheSky:
			case TutorialFileList.StartGameTutorial:
			case TutorialFileList.Setequipgear:
			case TutorialFileList.Heropotentionupgrade:
			case TutorialFileList.SetPartyAlfredo:
			case TutorialFileList.SetPartySraca:
			case TutorialFileList.SubStroy:
				// The guide quest gate receives the tutorial's numeric value. Selectlordskill uses
				// a fixed quest value instead.
				if( GuideQuestManager.instance.EnableTutorialWithGuideQuest( (int)tutorialNum ) == false )
					return false;
			break;
			
			case TutorialFileList.Selectlordskill:
				if( GuideQuestManager.instance.EnableTutorialWithGuideQuest( 1110 ) == false )
					return false;
			break;
		}
		
		switch( tutorialName )
		{
			case TutorialFileList.StartGameTutorial:
				// The start tutorial is offered only until the first fixed dungeon is cleared.
				if( DungeonManager.instance.isClearDungeon(1048592, false) == true )
					return false;
				
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.StartTutorial, 0, 0 );
				isRequest = true;
				break;
				
			case TutorialFileList.Setequipgear:
			{
				InventoryCreatureData id = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201  );
				if(id==null)
					return false;
				
				InventoryEquipmentData eu = id.GetEquipment( EquipCategory.Weapon, 1 );
				if( eu != null )
					return false;
				
				// Remembers which creature gets the weapon, the same way SendEquipment does.
				this._selectedMemeberIntanceID = id.instanceId;
				
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.Equipment, 0, 0 );
				isRequest = true;
				break;
			}
				
			case TutorialFileList.SubStroy:
			case TutorialFileList.Towerofdawn:
			case TutorialFileList.LibraryintheSky:
			{
				if( IsGetTutorialClear(tutorialNum) == true )
					return false;
				
				NetworkManager.instance.SendTutorialStep( tutorialNum, 0, 0 );
				isRequest = true;
				break;
			}
				
			case TutorialFileList.Laboratory:
				
				NetworkManager.instance.SendTutorialStep( tutorialNum, 0, 0 );
				isRequest = true;
				break;
				
			case TutorialFileList.UseLordSkill:
				// Needs a fixed dungeon cleared, a battle skill selected and a full lord gauge. No
				// step is sent here; only the file is loaded and game config saved.
				if( DungeonManager.instance.isClearDungeon(1052784, false) == false )
					return false;
				
				if( LordActiveSkillManager.instance.selectedBattleSkillID == -1 )
					return false;
				
				if( LordUserManager.instance.lordGaugeFull == false )
					return false;
				
				SetGameConfig();
				isRequest = true;
				break;
				
			case TutorialFileList.HiredSoldier:
				// Either condition is enough: the fixed dungeon, or an event dungeon GameRule
				// recognises.
				if( DungeonManager.instance.curDungeon.dgId == 1052720 )
					isRequest = true;

				if( GameRule.instance.isTOGEventDungeon( DungeonManager.instance.curDungeon.dgId ) == true )
					isRequest = true;
				break;
				
			case TutorialFileList.UseMercenary:
				if( this.IsGetTutorialClear( TutorialNumbering.HiredSoldier ) == false )
					return false;
				
				if( BattleManager.instance.tagManager.mercenaryCreatureData == null )
					return false;
				
				SetGameConfig();
				isRequest = true;
				break;
				
			case TutorialFileList.HellFireSkillUP:
				isRequest = true;
				break;
				
			case TutorialFileList.HeroSkillUP:
				// Starts only when dataId equals the current guide sub-quest's second clear value.
				if( GuideQuestManager.instance.CurrentQuestSub.questSubTable.clearValue02 == dataId )
				{
					isRequest = true;
				}
				else
				{
					return false;
				}
				break;
				
			case TutorialFileList.SetPartyAlfredo:
				if( DungeonManager.instance.isClearDungeon(DataFunc.ConvertDecToHex(1052704), false) == true )
					return false;
				
				if( AttackTeamManager.instance.IsEquipCreature(1114705) == true )
					return false;
				
				isRequest = true;
				break;
				
			case TutorialFileList.SetPartySraca:
				if( IsEnableSracaTutorial() == false )
					return false;
				
				// Once the region is cleared, the step is sent to mark it done and the file is not
				// loaded.
				if( DungeonManager.instance.IsClearRegion(257, DungeonMissionType.Main) == true )
				{
					NetworkManager.instance.SendTutorialStep( TutorialNumbering.SetPartySraca, 0, 0 );
					return false;
				}
				
				isRequest = true;
				break;
				
			case TutorialFileList.NeptisTutorial:
				if( IsGetTutorialClear(TutorialNumbering.AlramNeptis) == false )
					return false;
				
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.NeptisTutorial, 0, 0 );
				isRequest = true;
				break;
				
			case TutorialFileList.RaidGuildSkill:
				if( GuildSkillManager.instance.selectedBattleSkillID == -1 )
					return false;
				
				Camp camp = GameStage.instance.opponentCamp;
				if( camp == null || camp.Count <= 0 )
					return false;
				
				// A gauge that is not full gets 15 added so the skill can be used.
				if( LordUserManager.instance.lordGaugeFull == false )
					LordUserManager.instance.AddLordGause( 15, false );

				// Speed and auto are raised before SetGameConfig saves them. RestoreGameConfig
				// therefore later brings back maximum speed with auto on.
				GameConfig.instance.dungeonTimeScale	= GameConfig.instance.dungeonTimeMaxScale;
				GameConfig.instance.isUsedAuto			= true;
				
				SetGameConfig();
				isRequest = true;
				break;
				
			case TutorialFileList.CrystalSkill:
				if( CrystalSkillManager.instance.selectedBattleSkillID == -1 )
					return false;
				
				Camp camp2 = GameStage.instance.opponentCamp;
				if( camp2 == null || camp2.Count <= 0 )
					return false;
				
				GameConfig.instance.dungeonTimeScale	= GameConfig.instance.dungeonTimeMaxScale;
				SetGameConfig();
				isRequest = true;
				break;
				
			case TutorialFileList.BernaEnterDungeon:
				if( DungeonManager.instance.curRegionId == 256 )
				{
					isRequest = true;
					NetworkManager.instance.SendTutorialStep( TutorialNumbering.BernaEnterDungeon, 0 ,0 );
				}
				break;
				
			case TutorialFileList.DefenseStart:
				SetGameConfig();
				isRequest = true;
				break;
				
			case TutorialFileList.Rebirth:
				if( GameRule.CanOpenMenuByDungeonClear( MenuLockType.PotentailGradeUP ) == false )
					return false;
				
				isRequest = true;
				this.IsWaitServerRequest = true;
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.Rebirth, 0 ,0 );
				break;
				
			case TutorialFileList.EquipDivert:
				if( this.SendEquipDivert() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.EquipExtract:
				if( this.SendEquipExtract() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.EquipTranscend:
				if( this.SendTranscend() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.Heropotentionupgrade:
				// Stored before the helper because the helper matches creatures against
				// selectedCreatureID.
				this.selectedCreatureID = dataId;
				
				if( this.SendPotentialCreature() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.Heroexpcompose:
				this.selectedCreatureID = dataId;
				
				if( this.SendComposeCreature() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.Selectlordskill:
				isRequest = true;
				this.IsWaitServerRequest = true;
				
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.LordSkill, 0, 0 );
				break;
				
			case TutorialFileList.ShopEquipGacha:
			case TutorialFileList.NewExpedition:
			case TutorialFileList.GuildOpenMenu:
				isRequest = true;
				this.IsWaitServerRequest = true;
				NetworkManager.instance.SendTutorialStep( tutorialNum );
				break;
				
			case TutorialFileList.LordMasteryUpgrade:
				if( this.SendLordSkillMastery() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
				
			case TutorialFileList.Expedition:
				
				isRequest = true;
				
				foreach( ExpeditionInfo p in ExpeditionManager.instance.expeditionContainer )
				{
					// Any expedition that is running, in artifact work or finished blocks this
					// tutorial.
					if( p.status == ExpeditionStatus.Working
					   || p.status == ExpeditionStatus.ArtifactWorking )
					    return false;
					
					else
						if( p.status == ExpeditionStatus.Finish )
						return false;
				}
				
				this.IsWaitServerRequest = true;
				NetworkManager.instance.SendTutorialStep( TutorialNumbering.Expedition, 0, 0 );
				break;

			case TutorialFileList.RaidAttackTeam:
				isRequest = true;
				this.IsWaitServerRequest = true;
				break;
				
			case TutorialFileList.SoulGearEquipment:
				if( this.SendSoulGearEquipment() == true )
				{
					isRequest = true;
					this.IsWaitServerRequest = true;
				}
				break;
		}
		
		if( isRequest == true )
		{
			// Both detail popups are closed before the tutorial takes over the screen.
			GUIManager.instance.CloseWindow( WindowType.EquipmenInfoPopup );
			GUIManager.instance.CloseWindow( WindowType.MonsterDetailPopup );
			
			this.curTutorialState = tutorialNum;
			// LoadTutorialFile sets the state again through SetTutorialStateType, which adds the
			// screen fade.
			this.LoadTutorialFile( tutorialName, this.curTutorialState );
			return true;
		}
		
		return false;
	}
	
	private TutorialNumbering GetTutorialNumbering( TutorialFileList tutorialName )
	{
		// Maps a tutorial file to its server step. Names with no case return None.
		switch( tutorialName ) 
		{
			case TutorialFileList.StartGameTutorial:
				return TutorialNumbering.StartTutorial;
				
			case TutorialFileList.Setequipgear:
				return TutorialNumbering.Equipment;
				
			case TutorialFileList.Selectlordskill:
				return TutorialNumbering.LordSkill;
				
			case TutorialFileList.Heroexpcompose:
				return TutorialNumbering.ComposeExp;
				
			case TutorialFileList.Heropotentionupgrade:
				return TutorialNumbering.Potential;
				
			case TutorialFileList.LordMasteryUpgrade:
				return TutorialNumbering.LordMateryUpgrade;
				
			case TutorialFileList.SetPartyAlfredo:
				return TutorialNumbering.SetPartyAlfredo;
				
			case TutorialFileList.SetPartySraca:
				return TutorialNumbering.SetPartySraca;
				
			case TutorialFileList.SubStroy:
				return TutorialNumbering.Substory;
				
			case TutorialFileList.UseLordSkill:
				return TutorialNumbering.UseLordSkill;
				
			case TutorialFileList.HiredSoldier:
				return TutorialNumbering.HiredSoldier;
				
			case TutorialFileList.UseMercenary:
				return TutorialNumbering.UseMercenary;
				
			case TutorialFileList.ShopEquipGacha:
				return TutorialNumbering.FreeShopEquipGacha;
				
			case TutorialFileList.NewExpedition:
				return TutorialNumbering.NewExpedition;
				
			case TutorialFileList.GuildOpenMenu:
				return TutorialNumbering.GuildOpenMenu;
				
			case TutorialFileList.EquipDivert:
				return TutorialNumbering.EquipDivert;
				
			case TutorialFileList.EquipExtract:
				return TutorialNumbering.EquipExtract;
				
			case TutorialFileList.RaidAttackTeam:
				return TutorialNumbering.RaidAttackTeam;
				
			case TutorialFileList.RaidGuildSkill:
				return TutorialNumbering.RaidGuildSkill;
				
			case TutorialFileList.SoulGearEquipment:
				return TutorialNumbering.SoulGearEquipment;
				
			case TutorialFileList.EquipTranscend:
				return TutorialNumbering.EquipTranscend;
				
			case TutorialFileList.Laboratory:
				return TutorialNumbering.Laboratory;
				
			case TutorialFileList.Expedition:
				return TutorialNumbering.Expedition;
				
			case TutorialFileList.NeptisTutorial:
				return TutorialNumbering.NeptisTutorial;
				
			case TutorialFileList.BernaEnterDungeon:
				return TutorialNumbering.BernaEnterDungeon;
				
			case TutorialFileList.SetEquipgearEntry:
				return TutorialNumbering.SetEquipgearEntry;
				
			case TutorialFileList.DefenseStart:
				return TutorialNumbering.DefenseStart;
				
			case TutorialFileList.Rebirth:
				return TutorialNumbering.Rebirth;
				
			case TutorialFileList.Towerofdawn:
				return TutorialNumbering.Towerofdawn;
				
			case TutorialFileList.LibraryintheSky:
				return TutorialNumbering.LibraryintheSky;
				
			case TutorialFileList.HeroSkillUP:
				return TutorialNumbering.HeroSkillUP;
				
			case TutorialFileList.HellFireSkillUP:
				return TutorialNumbering.HellFireSkillUP;
		}
		
		return TutorialNumbering.None;
	}
	
	// 화면 전체 페이드 
	private void FadeScreenTutorial()
	{
		UISprite fadeSprite = GUIManager.instance.tutorialGUIManager.fadeScreenSprite;
		
		// The fade component is added on first use and reused after that.
		TutorialFadeView fadeView = fadeSprite.gameObject.GetComponent<TutorialFadeView>();
		if( fadeView == null )
			fadeView = fadeSprite.gameObject.AddComponent<TutorialFadeView>();
		
		fadeView.ShowTransparentView( fadeSprite );
	}
	
	public void ResultTutorial( Packet_CLEAR_TUTORIAL sendPacket, Result_CLEAR_TUTORIAL result )
	{
		// Resets the pending flag and per-request targets first, so stale values from an earlier
		// result do not leak into this one.
		this.InitRequestWaitServer();

		serverReward = null;
		_targetInstanceID = -1;
		selectedCreatureID = -1;
		
		string tutoCode = sendPacket.tutorial_code;
		
		// Enum.Parse accepts the name or its numeric text and throws ArgumentException for
		// anything else.
		TutorialNumbering tutoType = (TutorialNumbering)System.Enum.Parse(typeof(TutorialNumbering), tutoCode); 
		// Marks the tutorial cleared before the payload is handled. A repeated result only raises
		// the duplicate alarm.
		this.SetTutorialClear(tutoType);
		
		switch( tutoType  )
		{
			// NoWork Data
			case TutorialNumbering.StartTutorial:
				break;
				
			// Only Lord Data
			case TutorialNumbering.Substory:
				// A payload is kept only when the relevant part of the result is present, so null
				// parts leave serverReward null.
				if( result.lord_info != null )
				{
					serverReward = result;
				}
				break;
				
			case TutorialNumbering.Equipment:
				if( result.equip_books != null )
				{
					foreach(EquipBook book in result.equip_books)
					{
						// Every book entry is added and saved before the equipment payload is
						// handled.
						EquipmentDictionaryManager.instance.AddEquipmentDataID(book.equip_code, book.book_idx);
					}
					EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
				}
				if( result.equipments != null )
				{
					InventoryCreatureData creatureData = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201  );
					if( creatureData != null )
						this._selectedMemeberIntanceID = creatureData.instanceId;
					
					serverReward = result;
				}
				break;
				
				// 장비 변경 - 경험치 변화 등이 없음
			case TutorialNumbering.EquipDivert:
				
				// These two tutorials keep no payload. Only the target equipment chosen by the
				// inventory is recorded.
				this._targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipDivertID();
				break;
				
			case TutorialNumbering.EquipTranscend:
				this._targetInstanceID = InventoryEquipmentManager.instance.GetIntanceEquipTranscendID();
				break;
				
			case TutorialNumbering.EquipExtract:
				
				if( result.equipments != null )
				{
					serverReward = result;
				}
				
				EventGenerator.instance.UpdateEquipExtractPopup();
				
				break;
				
			case TutorialNumbering.ComposeExp:
				
				if( result.creature != null )
				{
					serverReward = result;
					// The creature's instance id becomes the target used by the experience effect.
					_targetInstanceID = result.creature.crs_idx;

					GuideQuestManager.instance.CheckQuestClear( GuideQuestSubClearType.OwnCharacter, result.creature );
				}
				break;
				
			case TutorialNumbering.Potential:
				
				if( result.potential != null )
				{
					serverReward = result;
					// The target comes from the packet that was sent. DirectionPotential and
					// DirectionPotentialSlotLevelUp read it.
					_targetInstanceID = sendPacket.pt_crs_idx;
					
					GuideQuestManager.instance.CheckQuestClear( GuideQuestSubClearType.ChangePotential, true );		
				}
				break;
				
				//뽑기 관련
			case TutorialNumbering.FreeShopEquipGacha:
				
				if( result.equip_books != null )
				{
					foreach(EquipBook book in result.equip_books)
					{
						EquipmentDictionaryManager.instance.AddEquipmentDataID(book.equip_code, book.book_idx);
					}
					EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
				}
				
				if( result.equipments != null )
				{
					serverReward = result;
					
					for(int i = 0; i < result.equipments.Count; i++)
					{
						// Each granted item is added right away and flagged as newly obtained.
						InventoryEquipmentData data = new InventoryEquipmentData(result.equipments[i]);
						
						InventoryEquipmentManager.instance.AddItem( data );
						// 튜토리얼 시 장비 채굴 시 new 표시 가져가기
						InventoryEquipmentManager.instance.SaveNewEquipmentOptain( data.instanceId );
					}
				}
				break;
				
			case TutorialNumbering.LordMateryUpgrade:
				
				serverReward = result;
				break;
				
			case TutorialNumbering.SoulGearEquipment:
				HeroInfoMenuGUISeason2 gui = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
				gui.OpenMenu(HeroMenuType.DetailStat);
				serverReward = result;
				break;
				
			case TutorialNumbering.Expedition:
				
				if( result != null)
				{
					serverReward = result;
				}
				break;
		}
	}
	
	public void SkipUITutorial( bool isOpenWindow = true )
	{
		// Clears the stop flag, then attaches the skip and reset handlers to the shared button.
		this.IsStopTutorialSkip = false;
		
		TutorialSkipButton skipButton = GUIManager.instance.tutorialGUIManager.tutorialUISkipButton;
		skipButton.InitSkipButton(SkipStateInWhere.InUI);
		
		skipButton.OnSkipEvent += OnSkipExecuteEvent;
		skipButton.OnAfterSkipResetDataEvent += OnInitTutorial;
		
		// Hidden out of view when called from LoadTutorialFile, opened otherwise.
		if( isOpenWindow == true )
			skipButton.OpenWindow();
		else
			skipButton.HideOutOfView();
	}
	
	void OnSkipExecuteEvent()
	{
		// Skipping without a loaded event object does nothing.
		if( this.tutorialEventObj == null )
			return;
		
		GameEvent[] gameEvents = this.tutorialEventObj.GetComponentsInChildren<GameEvent>();
		
		// GetComponentsInChildren lists a parent ahead of its children, so walking backwards skips
		// and destroys children first. Each event's SkipEventScript runs before its own object is
		// removed.
		for( int i = gameEvents.Length - 1; i >= 0 ; --i )
		{
			GameObject go = gameEvents[i].gameObject;
			
			gameEvents[i].SkipEventScript();
			
			UnityEngine.Object.DestroyImmediate(go);
		}
		
		UnityEngine.Object.DestroyImmediate( this.tutorialEventObj );
	}
	
	void OnInitTutorial()
	{
		
		// Clears battle state first, then the manager, which also destroys any remaining event
		// object.
		this.InitBattleTutorial();
		this.InitTutorialManager();
		
		if( GameStage.instance != null )
		{
			Character player = GameStage.instance.currentMember;
			// Moves the camera back to the current player only if it is still in play.
			if( player != null && player.DropOut == false )
				GameCamera.MoveTo( player.assets.tile, 0, 0, false );
			
			GameCamera.instance.SetCameraGameEventActive(false);
		}
	}
	
	public void TutorialSkipDirecting()
	{
		// This flag marks the following effects as a skip. It stops the sub story read event and
		// the expedition start event, and it stays set until InitTutorialManager.
		this._IsTutorialSkipEvent = true;
		
		// Plays each effect of the current tutorial in order. The guards inside each method skip
		// effects that already ran.
		switch( this.curTutorialState )
		{
			case TutorialNumbering.Equipment:
				this.DirectionSetEquipment();
				this.DirectionEquipmentGradeUP();
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				break;
				
			case TutorialNumbering.Potential:
				this.DirectionPotential();
				this.DirectionPotentialSlotLevelUp();
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				break;
				
			case TutorialNumbering.ComposeExp:
				this.DirectionEXP();
				break;
				
			case TutorialNumbering.Substory:
				this.DirectionReadSubScenario();
				this.DirectionRewardSubScenario();
				GUIManager.instance.CloseWindow( WindowType.InputBreaker );
				break;
				
			case TutorialNumbering.LordMateryUpgrade:
				this.DirectionLearnMastery();
				break;
				
			case TutorialNumbering.FreeShopEquipGacha:
				
				NormalShopGUI gachGUI = GUIManager.instance.GetWindow(WindowType.NormalShop) as NormalShopGUI;
				gachGUI.RemoveGachGUIEvnet();
				
				break;
				
			case TutorialNumbering.SoulGearEquipment:
				
				// The recorded step decides which of the five soul gear effects still run.
				int stepNo = this._tutorialStepCount;
				
				this.DirectionSoulGearTakeItemFirst( 1, true, stepNo );
				this.DirectionSoulGearSummon( true, stepNo );
				this.DirectionSoulGearEquip( true, stepNo );
				this.DirectionSoulGearTakeItemSecond( 1, true, stepNo );
				this.DirectionSoulGearGradeUp( true, stepNo );
				
				GUIManager.instance.CloseWindow( WindowType.SoulGearGradeUp );
				GUIManager.instance.CloseWindow( WindowType.SoulGearDetail );
				break;
				
			case TutorialNumbering.Expedition:
				InventoryCreatureData id = InventoryCreatureManager.instance.GetItemAsSameCreature( 1245201  );
				// Slot 0 and region 257 match what DirectionExpeditonResult reads back.
				this.DirectionExpeditonStart(0, 257, id);
				this.DirectionExpeditonResult();
				break;
		}
	}
	
	public bool CheckTutorialDataAndOpened( WindowType guiType )
	{
		// Without the app instance, no tutorial is opened for the window.
		if( GameApp.IsInstanceExist() == false )
			return false;
		
		TutorialFileList tutorialFile;
		if( this.EnableOpenTutorial( guiType, out tutorialFile ) == false )
			return false;
		
		return TutorialManager.instance.SendServerRequestTutorial( tutorialFile );
	}
	
	public bool EnableOpenTutorial( WindowType guiType )
	{
		TutorialFileList tutorialFile;
		return this.EnableOpenTutorial( guiType, out tutorialFile );
	}
	
	public bool EnableOpenTutorial( WindowType guiType, out TutorialFileList tutorialFile )
	{
		tutorialFile = TutorialFileList.None;
		
		// Chains window to menu type to tutorial data. Any missing link returns false with
		// tutorialFile left as None.
		MoveToMenuType menuType = GameRule.ConvertWindowTypeToMenuType( guiType );
		if( menuType == MoveToMenuType.None )
			return false;
		
		if( TutorialDataManager.instance == null)
			return false;
		
		TutorialData tutoData = TutorialDataManager.instance.GetTutorialDataAsMenuCode( (int)menuType );
		if( tutoData == null )
			return false;
		
		if( TutorialManager.instance.IsGetTutorialClear((TutorialNumbering)tutoData.tutorialNo) == true )
			return false;
		
		bool canOpenTutorial = false;
		// Without a quest link the tutorial may open. Otherwise the current guide sub-quest must
		// link to this tutorial number.
		if( Global.IsInvalidValue(tutoData.questLink) == true )
		{
			canOpenTutorial = true;
		}
		else
		if( GuideQuestManager.instance.CurrentQuestSub != null )
		{
			int curSubQestLinkTuto = GuideQuestManager.instance.CurrentQuestSub.questSubTable.linkTutorial;
			if( tutoData.tutorialNo == curSubQestLinkTuto )
			{
				canOpenTutorial = true;
			}
		}
	
		if( canOpenTutorial == false )
			return false;
		
		// Finds the file by comparing names over enum values 0 to 35. A value with no name prints
		// as a number and never matches, which leaves None and returns false.
		for( int i = 0;i< 36; ++i )
		{
			if( tutoData.tutorial == ((TutorialFileList)i).ToString()  )
			{
				tutorialFile = (TutorialFileList)i;
				break;
			}
		}
		
		if( tutorialFile == TutorialFileList.None )
			return false;
		
		return true;
	}
}
