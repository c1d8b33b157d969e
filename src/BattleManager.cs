/*
 * Tracks battle progress for a turn-based map battle and decides when the current turn may resume
 * or finish. Attack states register BattleAttackInfo batches through SetBattleInfo into an active
 * list, and SetBattleInfoActiveToEnd moves a batch into an end list. When an attack completes,
 * DoFinishBattleState starts a coroutine that waits in CoWaitUntilBattleStateEnds until no batch
 * is active or ending, then calls FinishTurn or ResumeStartTurn on the turn's caster. The
 * component is reached through a lazily found singleton, and it also keeps target-tile highlights,
 * portal-hop stacks, guild raid scoring hooks and tag-keyed destroy flags. ClearBattleManager sets
 * the portal stacks to null, so StartGame must run again before they are used.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class BattleManager : MonoBehaviour
{

#region Constants
	public const float CameraMovingTimeWhenAttack = 0.15f;
#endregion

#region Properties
	/// <summary>
	/// -1 means no lead hit is recorded. InitBattleStateInfo resets it, and RegisterNewBattleInfo
	/// and OnStartLordSkillAct set it.
	/// </summary>
	private int _lastLeadHitCreatureId = -1;
	public int lastLeadHitCreatureId { get { return _lastLeadHitCreatureId; } }
	/// <summary>
	/// MaxNum serves as the "no camp" value while no lead hit is recorded.
	/// </summary>
	private GameCampType _lastLeadHitCreatureCampType = GameCampType.MaxNum;
	public GameCampType lastLeadHitCreatureCampType { get { return _lastLeadHitCreatureCampType; } }

	/// <summary>
	/// StartTurn sets this and InitBattleStateInfo sets it to null, so after EndTurn the turn
	/// coroutines find null and do nothing.
	/// </summary>
	private Character _currentTurnCaster;
	public Character currentTurnCaster { get { return _currentTurnCaster; } }

	public void SetCounterAttackStartNow( bool value ) { _counterAttackStartNow = value; }
	/// <summary>
	/// The newest batch is at the end of the list, which is where AddMoribundCasteeAll attaches
	/// dying characters.
	/// </summary>
	private List<BattleAttackInfo> _activeBattleList = new List<BattleAttackInfo>();
	/// <summary>
	/// Holds batches whose attack is over but whose castees may still be resolving;
	/// IsRemainEndBattleList prunes it.
	/// </summary>
	private List<BattleAttackInfo> _endBattleList = new List<BattleAttackInfo>();
	/// <summary>
	/// Set from outside so a counter attack counts as fighting even when no batch is registered.
	/// </summary>
	private bool _counterAttackStartNow = false;

	private bool isOnAttackState
	{
		// Unlike isOnFight, this ignores the end list, so ending batches do not hold back
		// DoFinishBattleState.
		get //Attacking and counter attacking all.
		{
			return (_activeBattleList.Count > 0 || _counterAttackStartNow );
		}
	}

	private bool isOnFight
	{
		get
		{
			if ( _activeBattleList.Count > 0 ) return true;
			if ( _counterAttackStartNow )  return true;
			// Reading isOnFight has a side effect: this call ends and removes end-list batches
			// whose castees have dropped out.
			if ( IsRemainEndBattleList() ) return true;



			return false;
		}
	}
	
	// -----------------------------------------

	private bool hitOnce = false;
	public bool HitOnce
	{
		get
		{
			return hitOnce;
		}
		set
		{
			hitOnce = value;
		}
	}

	/// <summary>
	/// Tiles stay in this list while hidden, so ShowReconizeTarget can bring their effect back
	/// after an attack.
	/// </summary>
	BetterList<GameMapTile> _recongnzationTiles = new BetterList<GameMapTile>();

	private bool _isCharacterMoving = false;
	public bool isCharacterMoving { get { return _isCharacterMoving; } }

	/// <summary>
	/// Reads isOnFight, so reading this can also prune the end list.
	/// </summary>
	public bool isCharacterAttacking { get { return isOnFight; } }

	private bool _isLordSkillActing = false;
	public bool isLordSkillActing { get { return _isLordSkillActing; } }

	/// <summary>
	/// Gives true during a lord skill, any fight, or movement. IsCharacterActionIgnoreMoving below
	/// is the same check without movement.
	/// </summary>
	public bool IsCharacaterAction()
	{
		if (isLordSkillActing)	return true;
		if (isCharacterAttacking)	return true;
		if(isCharacterMoving) return true;

		return false;
	}

	public bool IsCharacterActionIgnoreMoving()
	{
		if(isLordSkillActing)	return true;
		if(isCharacterAttacking)	return true;

		return false;
	}

	private bool _isReserveLordSkill = false;
	public bool isReserveLordSkill { get { return _isReserveLordSkill; } }

	private bool _isUsedResurrection = false;
	public bool isUsedResurrection { get { return _isUsedResurrection; } }

	private int _assignedSkillIndex = -1;
	public int assignedSkillIndex { get { return _assignedSkillIndex; } }

	private Character _assignedTarget = null;
	public Character assignedTarget { get { return _assignedTarget; } }
#endregion

#region Variable
	private TagManager _tagManager = new TagManager();
	public TagManager tagManager { get { return _tagManager; } }

	private BattleGuildRaidScore _raidScoreManager = new BattleGuildRaidScore();
	public BattleGuildRaidScore raidScoreManager { get { return _raidScoreManager; } }

	int reserveCreatureId = -1;
	public int ReserveCreatureId
	{
		get { return reserveCreatureId; }
		set { reserveCreatureId = value; }
	}

	int reserveBonusLevel = 0;
	public int ReserveBonusLevel
	{
		get { return reserveBonusLevel; }
		set { reserveBonusLevel = value; }
	}
#endregion

	/// <summary>
	/// The first access searches the scene and caches the result; it stays null if no BattleManager
	/// exists.
	/// </summary>
	static BattleManager _instance;
    public static BattleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BattleManager)) as BattleManager;
            }
            return _instance;
        }
    }
	
	
	/// <summary>
	/// These three stacks are pushed and popped together, so their depths stay equal and each top
	/// entry describes the most recent portal hop.
	/// </summary>
	Stack<GameMapTile> restoreOrgTile = new Stack<GameMapTile>();
	Stack<GameMapTile> usedPortalTile = new Stack<GameMapTile>();
	Stack<int> usedDistance = new Stack<int>();
	
	/// <summary>
	/// DestroyTarget trims and uppercases its argument before lookup, so keys only match when
	/// stored in that form.
	/// </summary>
	public Dictionary<string/*tagName*/, DestroyObjectRelatedTargets> dicDestroyRelatedTargets = new Dictionary<string, DestroyObjectRelatedTargets>();
	

	
	
	/// <summary>
	/// Recreates the portal stacks that ClearBattleManager set to null. It adds one guild raid
	/// score point in every stage type, plus one world boss point in world boss stages.
	/// </summary>
	public void StartGame()
    {
        InitUsePortalData();

        tagManager.StartGame();

        {
            GuildRaidAddScoreEvent(1);
        }

        if(GameStage.instance.stageType == GameStageType.WorldBoss)
        {
            WorldBossRaidManager.instance.raidScoreManager.AddScore(1, false);
        }
    }
	
	/// <summary>
	/// The reset runs first because it sets the caster to null; reversing these two lines would
	/// lose the caster.
	/// </summary>
	public void StartTurn(Character currentTurnCharacter)
	{
		InitBattleStateInfo( true );
        _currentTurnCaster = currentTurnCharacter;
	}
	
	public void EndTurn()
	{
		InitBattleStateInfo( false );
	}

	public void StartSystemTurn()
	{
        
    }

    public void Update()
	{
	}

	/// <summary>
	/// Goes beyond EndTurn: it also clears both raid scores, sets the portal stacks to null, and
	/// drops the reserved lord skill and resurrection flags.
	/// </summary>
	public void ClearBattleManager()
	{
		InitBattleStateInfo( false );

		raidScoreManager.Clear();
        WorldBossRaidManager.instance.raidScoreManager.Clear();
        PortalDataClear();
		_isReserveLordSkill = false;
		_isUsedResurrection = false;
	}
	
	/// <summary>
	/// Empties the tile list without calling ClearReconizeTileEffect, so any effects still shown
	/// stay on the tiles. _counterAttackStartNow, the assigned skill and the assigned target are
	/// left as they are.
	/// </summary>
	private void InitBattleStateInfo( bool checkMoribundCastees = false )
	{
        _lastLeadHitCreatureId = -1;
		_lastLeadHitCreatureCampType = GameCampType.MaxNum;
        _currentTurnCaster = null;
        _activeBattleList.Clear();
        _endBattleList.Clear();
        _recongnzationTiles.Clear();
        _isCharacterMoving = false;
        _isLordSkillActing = false;
		HitOnce = false;
	}

	public void HandleDeadCharacter(Character deadCharacter)
	{
    }
	
	public void OnStartCharacterAttack( Character caster, SkillAttackType attackType )
	{
		// Highlights are only hidden, not forgotten, so the resume coroutine can show them again
		// for targets still alive.
		HideReconizeTarget();
	}
	
	/// <summary>
	/// During a fight, dying is deferred by attaching the castee to the newest batch. If both batch
	/// lists are empty, for example when only the counter-attack flag is set, DyingState runs at
	/// once.
	/// </summary>
	public void RegisterMoribundCastee( Character castee )
	{
		// When BattleGoingOn or counter attack going on.
		if( isOnFight )
		{
			bool isSuccessAdd = AddMoribundCasteeAll(castee);
			
			if(!isSuccessAdd)
			{
				castee.states.ExecuteState<DyingState>();
			}
		}
		else
		{
			castee.states.ExecuteState<DyingState>();
		}
	}
	
	/// <summary>
	/// battleInfo may be null for states that got no batch; then only the camera and turn handling
	/// in DoFinishBattleState run.
	/// </summary>
	public void OnCompleteCharacterAttack( BattleAttackInfo battleInfo, Character caster, SkillAttackType attackType )
	{
		if( battleInfo != null )
		{
			battleInfo.CheckCastDic( caster );
			battleInfo.RemoveAttackerMember( caster );
		}
		DoFinishBattleState( battleInfo, caster, attackType );
	}
	
	// For Active Attack Info
	private void DoFinishBattleState( BattleAttackInfo battleInfo, Character caster, SkillAttackType attackType )
	{
		// Returns while any batch is active or a counter attack is flagged, so only the last
		// attacker to finish reaches the turn handling below.
		if( isOnAttackState ) return;
		// The camera is restored before the null check on battleInfo, so a completion without a
		// batch still resets the view.
		if( GameCamera.instance != null )
		{
			GameCamera.instance.EndCurrentSkillDirect();
			// Back to dedfault state when battle ends.
			GameCamera.RestoreZoomWhenViewIsAligned( 0.125f );
		}
		
		if( battleInfo == null ) return;
		
		battleInfo.CheckTargetList();
		
		// The flag is true only for Normal and CoOperative attacks, matching the branch below.
		battleInfo.CheckAccomplishedCastees( (attackType == SkillAttackType.Normal || attackType == SkillAttackType.CoOperative) );

		if( ( attackType == SkillAttackType.Normal || attackType == SkillAttackType.CoOperative ) )
		{
			// From normal attack, finishing turn is a duty
			StartCoroutine( CoFinishTurnWhenBattleStateEnds() );
		}
		else
		{
			if( caster == _currentTurnCaster )
			{
				if( attackType == SkillAttackType.PassiveNotAttack )
				{
					// For None Attack Target Passive Skilled attack.
					StopCoroutine("CoResumeStartTurnWhenBattleStateEndsNotAttack");
					// Coroutines started by name can be stopped by name, so each Stop/Start pair
					// keeps a single waiting instance.
					StartCoroutine("CoResumeStartTurnWhenBattleStateEndsNotAttack");
				}
				else
				{
					// Resuming
					StopCoroutine("CoResumeStartTurnWhenBattleStateEnds");
					StartCoroutine("CoResumeStartTurnWhenBattleStateEnds");
				}                    
			}
		}
		
	}
	
	/// <summary>
	/// Waits for the battle to end and then resumes the current caster's turn.
	/// </summary>
	public void StartCoResumeStartTurn()
	{
		StopCoroutine( CoResumeStartTurn() );
		StartCoroutine( CoResumeStartTurn() );
	}
	
	IEnumerator CoResumeStartTurn()
	{
		yield return StartCoroutine( CoWaitUntilBattleStateEnds() );
        
        // Resumes only if the caster is still present, alive and the stage's current member;
        // otherwise the coroutine ends quietly.
        if (_currentTurnCaster != null && !_currentTurnCaster.DropOut && !_currentTurnCaster.stats.IsDead() && _currentTurnCaster == GameStage.instance.currentMember)
        {
            // Reduce AT For defend attack or else.
            _currentTurnCaster.ResumeStartTurn();
		}
	}

	public void OnPassiveAttackStateExit(GameState exitedState)
    {
    }
	
	/// <summary>
	/// Passes a null caster, so only the highlights are hidden. While the flag is set,
	/// IsCharacaterAction reports true, and the lead hit is set to a fixed id in the Player0 camp.
	/// </summary>
	public void OnStartLordSkillAct()
	{
		OnStartCharacterAttack( null, SkillAttackType.LordSkill );
		_isLordSkillActing = true;

		_lastLeadHitCreatureId = 1310721;
		_lastLeadHitCreatureCampType = GameCampType.Player0;
	}

	public void OnCompleteLordSkillAct()
	{
		// Activated Lord Skill/            
		_isLordSkillActing = false;

		// Started by name so DoFinishBattleState's named StopCoroutine can also stop this
		// instance.
		StartCoroutine( "CoResumeStartTurnWhenBattleStateEnds" );
	}
	
	/// <summary>
	/// Used after Normal and CoOperative attacks and ends the turn rather than resuming it.
	/// </summary>
	IEnumerator CoFinishTurnWhenBattleStateEnds()
	{
		yield return StartCoroutine( CoWaitUntilBattleStateEnds() );
		
		
		if ( _currentTurnCaster != null && !_currentTurnCaster.stats.IsDead() &&!_currentTurnCaster.DropOut && _currentTurnCaster == GameStage.instance.currentMember )
        {
            
			_currentTurnCaster.FinishTurn();
		}
        
	}
	
	/// <summary>
	/// Handles passive skills that hit no target. It resumes only Player0 or Opponent0 casters and
	/// does not show highlights again.
	/// </summary>
	IEnumerator CoResumeStartTurnWhenBattleStateEndsNotAttack()
	{
		yield return StartCoroutine( CoWaitUntilBattleStateEnds() );
        if (_currentTurnCaster != null && !_currentTurnCaster.DropOut && !_currentTurnCaster.stats.IsDead() &&_currentTurnCaster == GameStage.instance.currentMember)
        {
            {
                if (_currentTurnCaster.camp.campType == GameCampType.Player0 || _currentTurnCaster.camp.campType == GameCampType.Opponent0)
                {
                    _currentTurnCaster.ResumeStartTurn();
                }
			}
		}
	}
	
	/// <summary>
	/// If the caster's opposing camp is empty, the turn is finished instead. Otherwise live targets
	/// are highlighted again and the turn resumes.
	/// </summary>
	IEnumerator CoResumeStartTurnWhenBattleStateEnds()
	{
		yield return StartCoroutine( CoWaitUntilBattleStateEnds() );
        if (_currentTurnCaster != null && !_currentTurnCaster.DropOut && !_currentTurnCaster.stats.IsDead() && _currentTurnCaster == GameStage.instance.currentMember)
        {
            {
                if (_currentTurnCaster.camp.campType == GameCampType.Player0 || _currentTurnCaster.camp.campType == GameCampType.Opponent0)
                {
                    if (_currentTurnCaster.opponentCamp.Count > 0)
                    {
                        ShowReconizeTarget();
                        _currentTurnCaster.ResumeStartTurn();
                    }
                    else
                    {
                        _currentTurnCaster.FinishTurn();
                    }
				}
			}
		}
	}

	
	// when active attack is not exist but Dying IS occurred
	private bool AddMoribundCasteeAll (Character castee)
	{
		// Returns false when both lists are empty, which makes RegisterMoribundCastee run
		// DyingState at once.
		if( _endBattleList.Count == 0 && _activeBattleList.Count == 0 ) return false;

		if( _activeBattleList.Count > 0 )
		{
			int lastIndex = _activeBattleList.Count - 1;
			_activeBattleList[lastIndex].AddMoribundCastee(castee);
			return true;
		}
		else if( _endBattleList.Count > 0 )
		{
			int lastIndex = _endBattleList.Count - 1;
			_endBattleList[lastIndex].AddMoribundCastee(castee);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only ending batches are checked; active ones are still in progress.
	/// </summary>
	private void CheckMoribundCasteesAll ()
	{
		for( int index = 0; index < _endBattleList.Count; index++ )
		{
			_endBattleList[index].CheckMoribundCastees();
		}
	}


    /// <summary>
    /// Joins an existing batch only when it is a normal attack whose main caster is both the turn
    /// caster and coopHost. For example, when A's normal attack creates a batch with main caster A,
    /// partner B registering with coopHost A is added to that same batch. Otherwise a new batch is
    /// made with the turn caster, not the attacker, as main caster.
    /// </summary>
    public BattleAttackInfo RegisterBattleInfo( Character attacker, Character coopHost, GameState attackState, bool mainAttackIsNormalAttack )
	{
        // For Passive Attack State is not saved this battle info.
        if (attackState == null) return null;
        // Co Op Attacking State has only one battle info.
        for ( int index = 0; index < _activeBattleList.Count; index++ )
		{
			BattleAttackInfo currentBattle = _activeBattleList[index];
			if( currentBattle.mainAttackIsNormalAttack && currentTurnCaster == currentBattle.MainCaster && currentBattle.MainCaster == coopHost )
			{
				// Finding Parent Battle Info with attacker
				currentBattle.RegisterAttacker( attacker, attackState );
				return currentBattle;
			}
		}
		// Try adding New Battle Info
		BattleAttackInfo myBattleInfo = RegisterNewBattleInfo( currentTurnCaster, attackState, mainAttackIsNormalAttack );
		
		if( myBattleInfo != null )
		{
			myBattleInfo.RegisterAttacker( attacker, attackState );
		}
		return myBattleInfo;
	}
	
	/// <summary>
	/// _currentTurnCaster is read below without a null check, so a turn must have started. The
	/// batch is returned even when AddActiveBattleList rejects it as a duplicate.
	/// </summary>
	public BattleAttackInfo RegisterNewBattleInfo( Character mainCaster, GameState attackState, bool mainAttackIsNormalAttack )
	{
		// For Passive Attack State is not saved this battle info.
		if( attackState == null ) return null;

     
	    BattleAttackInfo battleInfo = new BattleAttackInfo( mainCaster, attackState, mainAttackIsNormalAttack );
        AddActiveBattleList( battleInfo );
        // Last Critical hit Character info [좌측 상단의 아이콘과 사운드 처리를 위함]
        {
            // The lead hit comes from the turn caster, whatever mainCaster was passed.
            var currentCharacterData = _currentTurnCaster.data as CreatureDataContainer;

            if (currentCharacterData != null)
            {
                _lastLeadHitCreatureId = currentCharacterData.data.creatureId;

                _lastLeadHitCreatureCampType = _currentTurnCaster.camp.campType;
            }
        }

        return battleInfo;
	}

	
	
	/// <summary>
	/// Allows at most one active batch per main caster. A second one is reported through DebugUI
	/// and not added.
	/// </summary>
	private void AddActiveBattleList( BattleAttackInfo battle )
	{
		bool hasAlready = false;
		if( _activeBattleList.Count > 0 )
		{
			for( int index = 0; index < _activeBattleList.Count; index++ )
			{
				BattleAttackInfo currentBattle = _activeBattleList[index];
				if( currentBattle.MainCaster == battle.MainCaster )
				{
					hasAlready = true;
					break;
				}
			}
		}
		if( hasAlready )
		{
			string errorString = "RegisterNewBattleInfo() ERROR! hasAlready == true";
			DebugUI.SendLogAndStackToServer(errorString);
		}
		else
		{
			_activeBattleList.Add( battle);
		}
	}
	
	/// <summary>
	/// Removes the batch from whichever list holds it, or from both.
	/// </summary>
	public void RemoveBattleInfo( BattleAttackInfo battleInfo )
	{
        if (_activeBattleList.Contains(battleInfo))
        {
            _activeBattleList.Remove(battleInfo);
        }
		
         if (_endBattleList.Contains(battleInfo))
        {
            _endBattleList.Remove(battleInfo);
        }
    }
	
	/// <summary>
	/// Remove does nothing if the batch is not active; the Contains check keeps the end list free
	/// of duplicates.
	/// </summary>
	public void SetBattleInfoActiveToEnd( BattleAttackInfo battleInfo )
	{
		_activeBattleList.Remove( battleInfo );
		if( _endBattleList.Contains( battleInfo ) ) return;
		
		_endBattleList.Add( battleInfo );
	}
	
	private bool IsRemainEndBattleList()
	{
		if( _endBattleList.Count > 0 )
		{
			// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
			for( int index = _endBattleList.Count - 1; index >= 0; index-- )
			{
				if( _endBattleList[index].IsCasteesDropOut() )
				{
					_endBattleList[index].EndBattleInfo();
					_endBattleList.RemoveAt(index);
				}
			}
		}
		
		if( _endBattleList.Count > 0 )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// CoopOffenseState is skipped here. MapObjectAttackState gets a new batch flagged as normal,
	/// and PassiveAttackState gets one flagged as not normal. Every other state joins or creates a
	/// batch through RegisterBattleInfo, with the owner as its own co-op host; in that branch
	/// newState is expected to derive from AttackState.
	/// </summary>
	public void SetBattleInfo(Character stateOwner, GameState newState)
	{
		if( newState.IsEqualType( typeof(CoopOffenseState) ) )
		{
			// This case is already done on other case.
		}
		else if( newState.IsEqualType( typeof(MapObjectAttackState) ) )
		{
			// For Lord Skill and Such.
			MapObjectAttackState addressState = newState as MapObjectAttackState;
			// Always regist battle info of null coop host.
			BattleAttackInfo newInfo = RegisterNewBattleInfo( stateOwner, newState, true );
			// Save for use on Complete
			addressState.SetCurrentBattleInfo( newInfo );
		}
		else
		{
			AttackState addressState = newState as AttackState;
			
			if( newState.IsEqualType( typeof(PassiveAttackState) ) )
			{
				// Passive Attack State is always a attack.
				BattleAttackInfo newInfo = RegisterNewBattleInfo( stateOwner, newState, false );
				// Save for use on Complete
				addressState.SetCurrentBattleInfo( newInfo );
			}
			else
			{
                // For BattleInfo is equal to lord's skill's.
                BattleAttackInfo newInfo = RegisterBattleInfo(stateOwner, stateOwner, newState, true);
				// Save for use on Complete
				addressState.SetCurrentBattleInfo( newInfo );
			}
			
		}
	}
	

	
	public IEnumerator CoWaitUntilBattleStateEnds()
	{
		// The one-frame wait lets completions in the same frame register before the checks start.
		yield return null;
		
		CheckMoribundCasteesAll();

		while( isOnFight )
		{
	        yield return null;
	    }

        // If the stage, mission manager or turn controller is missing, waiting stops right after
        // the fight ends.
        GameStage stage = GameStage.instance;
        if (stage == null) yield break;

        GameMissionManager missionMgr = stage.missionMgr;
        if (missionMgr == null) yield break;

        TurnController turnController = stage.turnController;
        if (turnController == null) yield break;

        // Guild raid dungeons also wait while member turns are stopped, unless the battle is
        // exiting or a mission has completed. Other stages wait for mercenary tag events and map
        // object action events.
        if (stage.stageType == GameStageType.GuildRaidDungeon)
        {
            while (turnController.IsStopMemberTurn)
            {
                if (stage.IsBattleExitState || missionMgr.isCheckMssionCompleted) break;

                yield return null;
            }
        }
        else
        {
            while (turnController.IsProgressMacenaryTagEvent == true ||
                turnController.IsProgressMapObjctActionEvent == true)// Map Object Action Event Progress!!;
            {
                yield return null;
            }
        }
    }

	
	/// <summary>
	/// Returns false at the first dead character still on the map. If that character has neither a
	/// MoribundState nor a dying state by GameRule, it is first sent to DeathState when
	/// doUndeathToDeath is true. Because it stops there, at most one character changes per call; it
	/// returns true when no dead character remains.
	/// </summary>
	private bool IsAllOutOfDying(bool doUndeathToDeath = true)
	{
	    foreach ( Camp camp in GameStage.instance.allCamps )
	    {
	        if ( camp == null ) continue;
	
	        foreach( Character self in camp )
	        {
	            if ( self == null ) continue;

	            if ( self.DropOut == true ) continue;
	
	            if( self.stats.IsDead() )
	            {
	                if ( self.states.HasState<MoribundState>() == false && GameRule.HasDyingState(self) == false )
	                {
						if(doUndeathToDeath)
							self.states.ExecuteState<DeathState>();		
	                }
	
	                return false;
	            }
	        }
	    }
	    return true;
	}
	
	public void SetCharacterMoving( bool isMoving )
	{
		_isCharacterMoving = isMoving;
	}
	
	public void SetReserveLordSkill( bool isReserve )
	{
		_isReserveLordSkill = isReserve;
	}
	
	public void SetUsedResurrection( bool isUsed )
	{
		_isUsedResurrection = isUsed;
	}
	
	
	public void SetAssigendSkillIndex( int skillIndex )
	{
		_assignedSkillIndex = skillIndex;
	}
	
	/// <summary>
	/// A target without assets or a tile, or one that has dropped out, is stored as null, and the
	/// speech check runs only for a target that is kept.
	/// </summary>
	public void SetAssigendTarget( Character character )
	{
		if( character != null )
		{
			if( character.assets == null || character.assets.tile == null || character.DropOut )
			{
				character = null;
			}
		}
		_assignedTarget = character;
		
		if( character != null )
        {
            SpeakMonsterManager.instance.CheckSpeakWhenTargetSelf(_assignedTarget);
       }
	}
	
	/// <summary>
	/// Records the tile and turns its effect on; HideReconizeTarget and ShowReconizeTarget toggle
	/// it later.
	/// </summary>
	public void AddReconizeTarget(GameMapTile tile, TileAttribute tileAttribute)
	{
		_recongnzationTiles.Add( tile );
		tile.SetEffectEnableSkillTarget( tileAttribute );
		tile.ShowHideReconizeTileEffect( true );
	}
	
	/// <summary>
	/// Unlike HideReconizeTarget, this clears each tile's effect and forgets the tiles.
	/// </summary>
	public void ClearReconizeTarget()
	{
		for( int index = 0 ; index < _recongnzationTiles.size; index++ )
		{
			_recongnzationTiles[index].ClearReconizeTileEffect();
		}
		
		_recongnzationTiles.Clear();
	}
	
	private void HideReconizeTarget()
	{
		for( int index = 0; index < _recongnzationTiles.size; index++ )
		{
			_recongnzationTiles[index].ShowHideReconizeTileEffect( false );
		}
	}
	
	/// <summary>
	/// Shows the highlight again only on tiles holding a living character that has not dropped out.
	/// </summary>
	private void ShowReconizeTarget()
	{
		for( int index = 0; index < _recongnzationTiles.size; index++ )
		{
			if( _recongnzationTiles[index].character != null && !_recongnzationTiles[index].character.DropOut &&
				!_recongnzationTiles[index].character.stats.IsDead() )
			{
				_recongnzationTiles[index].ShowHideReconizeTileEffect( true );
			}
		}
	}

	
	
	/// <summary>
	/// Call once per portal hop so the three stacks stay in step.
	/// </summary>
	public void PushGameMapTile (GameMapTile orgTile, GameMapTile assetTile, int usingDis)
	{	
		restoreOrgTile.Push(orgTile);
		usedPortalTile.Push(assetTile);
		usedDistance.Push(usingDis);
	}
	
	/// <summary>
	/// Stack.Pop throws InvalidOperationException on an empty stack, so callers should check
	/// IsUsingPortal first.
	/// </summary>
	public GameMapTile PopGameMapTile ()
	{
		usedPortalTile.Pop();
		usedDistance.Pop();
		
		return restoreOrgTile.Pop();
	}
	
	/// <summary>
	/// Compares assetTile with the linked tile of the most recent portal hop; it is false when no
	/// hop is recorded.
	/// </summary>
	public bool IsRetractPortal (GameMapTile assetTile)
	{
		if(usedPortalTile.Count <= 0)
			return false;
		
		GameMapTile tile = usedPortalTile.Peek();
		if(tile.linkedTile.IsEqualTile(assetTile))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Also false after PortalDataClear has set the stacks to null.
	/// </summary>
	public bool IsUsingPortal ()
	{
		if(null == usedPortalTile)
			return false;
		
		if(usedPortalTile.Count > 0)
			return true;
		else
			return false; 
	}
	
	public GameMapTile TagMercenaryTile ()
	{
		GameMapTile org = null;
		// Enumerating a Stack goes from top to bottom, so this loop ends on the first tile pushed;
		// it returns null when the stack is empty.
		foreach (GameMapTile tile in restoreOrgTile)
		{
			org = tile;
		}
		
		return org;
	}
	
	/// <summary>
	/// Sums every recorded hop, so pushes of 3 and then 2 give 5.
	/// </summary>
	public int GetUsedDistance ()
	{
		int calculatedDistance = 0;		
		foreach (int dis in usedDistance)
		{			
			calculatedDistance += dis;
		}
		
		return calculatedDistance;
	}
	
	/// <summary>
	/// Empties the stacks but keeps them allocated, unlike PortalDataClear.
	/// </summary>
	public void ClearPortalTileInformation ()
	{
		if(null != restoreOrgTile)
		{
			restoreOrgTile.Clear();
		}
		if(null != usedPortalTile)
		{
			usedPortalTile.Clear();
		}
		if(null != usedDistance)
		{
			usedDistance.Clear();
		}
	}
	
	public void InitUsePortalData ()
	{
		if(null == restoreOrgTile) restoreOrgTile = new Stack<GameMapTile>();
		if(null == usedPortalTile) usedPortalTile = new Stack<GameMapTile>();
		if(null == usedDistance) usedDistance = new Stack<int>();
	}
	
	/// <summary>
	/// Sets the stacks to null; InitUsePortalData, called from StartGame, recreates them.
	/// </summary>
	private void PortalDataClear()
	{
		if(null != restoreOrgTile) {
			restoreOrgTile.Clear();
			restoreOrgTile = null;
		}
		if(null != usedPortalTile) {
			usedPortalTile.Clear();
			usedPortalTile = null;
		}
		if(null != usedDistance) {
			usedDistance.Clear();
			usedDistance = null;
		}
	}

    // 전투마다 추가 되는 점수
    public void GuildRaidAddScoreEvent(int reduceHpPoint)
    {
        // The argument is added directly as score.
        raidScoreManager.AddScore(reduceHpPoint);
    }

    public void GuildRaidScoreStartTurn()
    {
        {
			raidScoreManager.StartTurnDirectingScore();
		}
    }

	public void ResetBossReserveData()
	{
		ReserveCreatureId = -1;
		ReserveBonusLevel = 0;
	}

    public void GuildRaidScoreDyingEvent(Character dyingCharacter)
    {
        // Characters without a raid boss table entry add no score; clearScore is cast to int
        // before it is added.
        GuildRaidBossTable clientData = GuildRaidBossTableManager.GetDataWithCreatureID(dyingCharacter.data.id);
        if (clientData != null)
        {
            raidScoreManager.AddScore((int)clientData.clearScore);
            raidScoreManager.DyingStateDirectingScore(dyingCharacter);
        }
    }

    /// <summary>
    /// Unknown tags are ignored; a matching entry stays flagged until replaced.
    /// </summary>
    public void DestroyTarget(string tagname)
    {
        tagname = tagname.Trim();
        tagname = tagname.ToUpper();
        if (dicDestroyRelatedTargets.ContainsKey(tagname))
        {
            dicDestroyRelatedTargets[tagname].IsDestroy = true;
        }
    }

    /// <summary>
    /// Returns the flag of the first entry whose related target matches the character's tag; false
    /// when no entry matches.
    /// </summary>
    public bool IsDestroyForAction(Character targetobject)
    {
        GameTag targettag = targetobject.gametag;
        foreach (KeyValuePair<string, DestroyObjectRelatedTargets> item in this.dicDestroyRelatedTargets)
        {
            DestroyObjectRelatedTargets destroy = item.Value;
            if (!targettag.IsEqualTagName(destroy.relatedTarget))
            {
                continue;
            }
            else
            {
                if (destroy.IsDestroy)
                {
                    return true;
                }

                return false;
            }
        }

        return false;
    }
}

/// <summary>
/// Pairs a related target tag with a destroy flag that starts false and is set by DestroyTarget.
/// </summary>
public class DestroyObjectRelatedTargets
{
	public bool IsDestroy;
	public string relatedTarget = string.Empty;

    public DestroyObjectRelatedTargets()
	{ }
	public DestroyObjectRelatedTargets(string target)
	{
		relatedTarget = target;
	}
}

#region CharacterEnumerator
/// <summary>
/// Walks a live list, so changes to the list during iteration are seen. MoveNext starts from -1,
/// and Current outside the range throws InvalidOperationException, as IEnumerator expects.
/// </summary>
public class CharacterEnumerator : System.Collections.IEnumerator
{
	List<Character> characters;
	int index = -1;

	public CharacterEnumerator(List<Character> list) 
	{
		characters = list;
	}
	
	object System.Collections.IEnumerator.Current 
	{ 
		get { return Current; } 
	}
	
	public bool MoveNext()
	{
		index++;
		return index < characters.Count;
	}
	
	public void Reset()
	{
		index = -1;
	}
	
	public Character Current
	{
		get 
		{
			try 
			{
				return characters[index]; 
			}
			catch(System.ArgumentOutOfRangeException)
			{
				throw new System.InvalidOperationException();
			}
		}
	}
}
#endregion
