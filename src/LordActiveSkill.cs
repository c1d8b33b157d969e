/*
 * Holds what every lord active skill shares, working from its table rows and the lord's data. Init
 * stores the lord's data and applies matching masteries. Action spawns the lord character and
 * hands it a LordPlayerAction. TakeLordSkill then runs once per hit, with a zero-based hitCount.
 * The healing and damage skills fill _multiTargets from one camp, store each target's full amount
 * in excuteSkillValue and call CalcMultiTargetHit on each hit to split it. ProcessEndLordSkill
 * runs revive checks on the final hit and empties the list; skills with lasting effects use the
 * turn fields, which ReadyToActive resets.
 */
using UnityEngine;
using System.Collections.Generic;
using GameStateEvent;
using static GameSnapShotSystem;

//====================================================
// LordActiveSkill :
// LordActiveSkill Container
//====================================================

public class LordActiveSkill
{
    protected readonly ActiveData									_activeData;
    protected readonly ActiveSkillValue								_activeSkillValue;
    protected readonly LordActiveSkillFlag							_flag;
	private float													_resultSkillValue;
	
	/// <summary>
	/// Filled by ReadyAllyMultiTargets or ReadyEnemyMultiTargets, read by CalcMultiTargetHit and
	/// CheckRevive, and emptied on the final hit by ProcessEndLordSkill.
	/// </summary>
	protected List< MultiTarget >									_multiTargets = new List<MultiTarget>();

    private bool													_isRemainTurnInflunce = false;							//  Remain Turn Influnce
    /// <summary>
    /// Number of turns a lasting effect runs; TakeLordSkill derives remainTurn from it, and
    /// IsFinishRemainTurnInflunce compares the turn distance against it.
    /// </summary>
    private int														_affectTurnCount = 2;
	private int 													_remainTurn = 0;										//	for Influence AffetTurnCount	
    private byte													_startTurnNo = 0;
	
	private LordData												_lordData;

	//================================================
	//
	// Ready & Apply
	//
	//================================================

	private LordActiveSkill() 
	{

	}

	/// <summary>
	/// Only stores the table rows; lordData stays null until Init, so Init must run before anything
	/// that reads lordData.
	/// </summary>
	public LordActiveSkill(ActiveData activeData, ActiveSkillValue activeSkillValue, LordActiveSkillFlag skillFlag)
	{
        int userLv = LordUserManager.instance.lordData.lordLevel;

		_activeData			= activeData;
        _flag = skillFlag;
		_activeSkillValue	= activeSkillValue;
	}

    /// <summary>
    /// 초기화
    /// </summary>
	public void Init( LordData lordData )
	{
		// Must be assigned before ApplyLordMastery, which walks lordData.lordMasteryPower.
		_lordData = lordData;
		ApplyLordMastery();
	}

	/// <summary>
	/// Subclasses with a stat bonus extend this to zero that bonus as well; the manager calls it
	/// whenever it drops an effect.
	/// </summary>
	public virtual void ReadyToActive()
	{
        _isRemainTurnInflunce = false;
        _remainTurn = 0;
        _startTurnNo = 0;
	}

	private void ApplyLordMastery()
	{
		// A mastery applies when either of its two affected skill ids equals this skill's id, and
		// each match receives this skill through ApplyLordActiveSkill.
		foreach ( LordMastery lordMastery in lordData.lordMasteryPower.masteryContainer )
		{
			if ( activeData.lordskillId != lordMastery.masteryData.affectLordskillid1 &&
				 activeData.lordskillId != lordMastery.masteryData.affectLordskillid2 )
			{
				continue;
			}
			lordMastery.ApplyLordActiveSkill( this );
		}
	}

    /// <summary>
    /// 로드 콜
    /// </summary>
	public virtual bool Action()
	{
        // The title appears only after the lord character was spawned and set up; any failure
        // returns false with no UI.
        if (!CallLordPlayer())
            return false;

        GUIManager.instance.uiGameGUI.ShowLordSkillTitle(_activeData.name.ToString());
		return true;
	}

    /// <summary>
    /// 로드 스킬 종료 주의 : hitCount는 0부터 시작 
    /// </summary>
    protected void ProcessEndLordSkill(int hitCount, int totalHitCount)
    {
        // hitCount is zero based, so with totalHitCount 3 the hits arrive as 0, 1, 2 and only hit
        // 2 gets through (2 + 1 = 3).
        if (hitCount+1 < totalHitCount)
            return;

        CheckRevive();
        _multiTargets.Clear();
    }

    void CheckRevive()
    {
        //멀티힛의 경우 여기에 도달하기 전에 이미 카오스 적중당한 유닛의 경우 부활하는 부분이 추가됨
        //결과,  카오스 스킬로 사망했지만 캐릭터 컴포넌트는 DropOut하지 않아 부활처리가 되어 부활 오류가 됨
        //아래의 부활처리의 DropOut처리를 추가해본다.
        foreach (var item in _multiTargets)
        {
            if (item.target == null)
                continue;

            if (item.target.DropOut)
                continue;

            // Only units of the Player0 or Opponent0 camps are considered for revive.
            if( item.target.camp.campType == GameCampType.Player0 ||
                item.target.camp.campType == GameCampType.Opponent0)
            {
                // A unit is revived only when it has neither a MoribundState nor a dying state by
                // GameRule.
                if (item.target.states.HasState<MoribundState>() == false && !GameRule.HasDyingState(item.target))
                {
                    item.target.ProcessRevive();
                }
            }
        }
    }

    public virtual void SelectTile(GameMapTile tile) { }

    /// <summary>
    /// Skill Power Value
    /// </summary>
    public virtual float GetSkillPower(Character target)
    {
        return 0.0f;
    }

    public virtual void TakeLordSkill(int hitCount, int totalHitCount)
    {
        // Runs on every hit, so startTurnNo ends as the turn of the last hit; with the default
        // affectTurnCount of 2, remainTurn becomes 1.
        _startTurnNo = GameStage.instance.currentTurnNo;
		_remainTurn = affectTurnCount - 1;
    }

	//================================================
	//
	// Multi Target Supervisor
	//
	//================================================

    /// <summary>
    /// 아군 멀티타겟 설정
    /// </summary>
	protected void ReadyAllyMultiTargets()
	{
		// Rebuilds the list with accruedValue at 0, so sums from an earlier cast do not carry
		// over.
		int targetCount = GameStage.instance.playerCamp.Count;

		_multiTargets.Clear();

		for ( int i = 0; i < targetCount; ++i )
		{
			MultiTarget multiTarget = new MultiTarget();
			multiTarget.target = GameStage.instance.playerCamp[ i ];
			multiTarget.accruedValue = 0f;
			_multiTargets.Add( multiTarget );
		}
	}

    /// <summary>
    /// 적군 멀티타겟 설정
    /// </summary>
	protected void ReadyEnemyMultiTargets()
	{
		int targetCount = GameStage.instance.opponentCamp.Count;

		_multiTargets.Clear();

		for ( int i = 0; i < targetCount; ++i )
		{
			MultiTarget multiTarget = new MultiTarget();
			multiTarget.target = GameStage.instance.opponentCamp[ i ];
			multiTarget.accruedValue = 0f;
			_multiTargets.Add( multiTarget );
		}
    }

    /// <summary>
    /// Each hit deals floor(excuteSkillValue / totalHitCount) and adds it to accruedValue; the
    /// final hit also gets the remainder. Example: 100 over 3 hits gives 33, 33, then 33 + 1
    /// because accruedValue is 99, for 100 in all.
    /// </summary>
    protected void CalcMultiTargetHit( int hitCount, int totalHitCount )
    {
        bool isLastCalc = false;

        if (hitCount + 1 >= totalHitCount)
            isLastCalc = true;

        foreach( MultiTarget multiTarget in _multiTargets )
        {
            multiTarget.hitValue = Mathf.Floor(multiTarget.excuteSkillValue / totalHitCount);
            multiTarget.accruedValue += multiTarget.hitValue;

            if (!isLastCalc)
                continue;

            if(multiTarget.excuteSkillValue > multiTarget.accruedValue)
            {
                multiTarget.hitValue += (multiTarget.excuteSkillValue - multiTarget.accruedValue);
            }
        }
    }

    public virtual void OnEndTurnCamp( GameCampType campType, int turnNo )
    {
		// Only the end of the System0 camp's turn counts, and remainTurn stops at 0.
		if ( campType != GameCampType.System0 )
		{
			return;
		}

		if ( remainTurn > 0 )
		{
			remainTurn = remainTurn - 1;
		}
    }

	protected bool IsFinishRemainTurnInflunce( GameCampType campType, int turnNo )
	{
		if ( campType != GameCampType.System0 )
		{
			return false;
		}

		// Example: started on turn 5 with affectTurnCount 2; turn 6 gives 1 < 2 and keeps going,
		// turn 7 gives 2 and ends it, clearing the flag so the caller drops its bonus once.
		if ( _affectTurnCount > turnNo - startTurnNo )
		{
			return false;
		}

		_isRemainTurnInflunce = false;
		return true;
	}

	/// <summary>
	/// Each failed step returns false, which makes the manager clear currentSkill again.
	/// </summary>
	private bool CallLordPlayer()
	{
        Character currentCharacter = GameStage.instance.currentMember;

        if (currentCharacter == null )
        {
		    return false;
        }

        if (currentCharacter.DropOut)
            return false;

		currentCharacter.UnsetGameObjectMarks( true );

		GameMapTile spawnTile = AIManager.instance.FindTileFromPlayer();

        if( spawnTile == null )
        {
            return false;
        }

		LordGenderData lordGenderData = lordData.lordGenderData;

		GameCamera.MoveTo( spawnTile, 0f, 0f, false );

		Character spawnedObject = GameStage.instance.SpawnObject(
			StageObjectType.LordCharacter, lordGenderData.creatureId,
			spawnTile, DirectionType.Front, 1.0f, "Lord", true,
			null, null, false, null );

        if( spawnedObject == null )
        {
            return false;
        }

		LordPlayer lordPlayer = spawnedObject as LordPlayer;

		LordPlayerDataContainer lordPlayerData = lordPlayer.data as LordPlayerDataContainer;

		// The spawned object's data id must equal the gender data's creature id, otherwise the
		// skill is refused.
		if( lordPlayerData.id != lordGenderData.creatureId )
		{
			Debug.LogError("==== CretureID, datacontainID Diffent Data ====");
			return false;
		}


        if (lordPlayer == null)
            return false;
        

		LordPlayerAction lordPlayerAction = lordPlayer.gameObject.GetComponent<LordPlayerAction>();

		if ( lordPlayerAction == null )
		{
			lordPlayerAction = lordPlayer.gameObject.AddComponent<LordPlayerAction>();
		}

		GameCampType campType = GameCampType.MaxNum;
		// shaderOff picks the camp given to the action: 1 Player0, 2 Opponent0, 3 System0; any
		// other value leaves MaxNum.
		switch (_activeData.shaderOff)
		{
			case 1:
				campType = GameCampType.Player0;
				break;
			case 2:
				campType = GameCampType.Opponent0;
				break;
			case 3:
				campType = GameCampType.System0;
				break;
			
			default:
				break;
		}

		lordPlayerAction.Init( lordPlayer, _activeSkillValue.lordskillId, this, campType);

		LordUserManager.instance.InitLordGause();

		return true;
	}

	private void OnCompleteSpawning( Character spawnedObject, List< object > parameters )
	{
		if ( spawnedObject == null )
		{
			Debug.LogError( " No LordPlayer" );
			return;
		}

		LordPlayer lordPlayer = spawnedObject as LordPlayer;
		LordPlayerAction lordPlayerAction = lordPlayer.gameObject.GetComponent<LordPlayerAction>();

		if ( lordPlayerAction == null )
		{
			lordPlayerAction = lordPlayer.gameObject.AddComponent<LordPlayerAction>();
		}
		
		GameCampType campType = GameCampType.MaxNum;
		switch (_activeData.shaderOff)
		{
			case 1:
				campType = GameCampType.Player0;
				break;
			case 2:
				campType = GameCampType.Opponent0;
				break;
			case 3:
				campType = GameCampType.System0;
				break;
			
			default:
				break;
		}


		lordPlayerAction.Init( lordPlayer, _activeSkillValue.lordskillId, this, campType );
		LordUserManager.instance.InitLordGause();
	}

    public virtual void RestoreInfluence(InGameSnapInfo.LordSkillInfluenceSnapInfo lordSkillInfluenceSnapInfo)
    {

    }


    //=====================================================================================
    // property
    //=====================================================================================
    public ActiveData activeData
	{
		get { return _activeData;	}
	}

	public ActiveSkillValue activeSkillValue
	{
		get { return _activeSkillValue;	}
	}

	public LordActiveSkillFlag flag
	{
		get { return _flag; }
	}

    public float resultSkillValue
    {
        get { return _resultSkillValue; }
        set { _resultSkillValue = value; }
    }

	/// <summary>
	/// Returns the live list, not a copy, so callers see and change the targets in place.
	/// </summary>
	public List< MultiTarget > multiTargets
	{
		get { return _multiTargets; }
	}


    /// <summary>
    /// isRemainTurnInfluence
    /// </summary>
    public bool isRemainTurnInfluence
    {
        get { return _isRemainTurnInflunce; }
        set { _isRemainTurnInflunce = value; }
    }

    public int affectTurnCount
    {
        get { return _affectTurnCount; }
        set { _affectTurnCount = value; }
    }

    /// <summary>
    /// for Influence AffetTurnCount
    /// </summary>
	public int remainTurn
	{
		get { return _remainTurn; }
		protected set { _remainTurn = value; }
	}

	public byte startTurnNo
	{
        get { return _startTurnNo; }
        set { _startTurnNo = value; }
    }

    public bool isNeedTile
    {
        get
        {
            if (UtilFunc.HasFlag(_flag, LordActiveSkillFlag.NeedTile))
            {
                return true;
            }
            return false;
        }
    }

    public LordData lordData
    {
        get { return _lordData; }
    }
}
