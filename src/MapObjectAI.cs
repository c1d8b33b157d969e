/*
 * Casts a map object's skills according to the turn settings in its odata. Each Execute may show a
 * portent effect. It then casts the death skill and queues a DeathState once deathTurn is reached,
 * and otherwise casts the live skill. Every cast goes through TakSkillAction and
 * AfterCameraMovingCompletedUsingSkill, which select the skill and push a MapObjectAttackState
 * whose exit handler matches the trigger and releases any turn-control hold. Game events cast
 * through EventTakeSkillAction and EventSequenceTakeSkillAction, and CampEndTurnForEvent decides
 * whether a camp's turn end triggers a cast. In several byte fields, 255 is a special value
 * meaning unlimited, immediate or never.
 */
using UnityEngine;

public class MapObjectAI : DefaultAI
{
    //=====Services Type Value=====//
    private MapObject mapObj;                           // 맵 상의 물건에 대한 정보.
    private MapObjectPropertyType casterType;           // 속성물건에 대한 정보 타입.

    private EndTurnOfCamp curEndTurnOfCamp;             // 스킬을 가동하는 턴에 대한 시간.
    private byte IntervalTurn;                          // 어느 턴 대 에 발동할 것인지에 대한 정보.
    private byte OccurTurn;                             // 어느 턴 대 에 발동할 것인지에 대한 정보.
    private byte usingSkillCount;                       // 스킬 사용 횟수.
    private byte deathTurn;                             // 죽기 직전 턴.
    private bool isSelfDestory;                         // 자기 죽이 스킬 허용 여부.
    private EffectableType getEffectablType;            // 발동하는 스킬의 종류.

    private GameObject portentEffectObj;                // 현재 발동 대시작한 이펙트.
    private PortentEffect portentEffectData = new PortentEffect();
    private bool IsOnceEffectExecute;                   // 예고 이펙트 스크립트 상에 단 1회만 실행.
    private bool _IsUsingStateSkill;                          // 오브젝트의 형태 해체 턴이 되었는지의 여부 타입. 처음에는 AI 에 작동이 되지 않는다.

    public enum EffectableType : byte
    {
        SelfAttack      = 0,
        IsAttacked      = 1,
        EventForAction  = 2,
        EventForSeqAction = 3,
        SelfDestroy     = 4
    }

    public enum EndTurnOfCamp : byte
    {
        PlayerCamp      = 0,
        Opponent        = 1
    }

	public MapObjectAI(Character owner)
		: base(owner)
	{
		// mapObj is dereferenced straight away, so the owner must be a MapObject.
		mapObj = owner as MapObject;

		curEndTurnOfCamp = (EndTurnOfCamp)mapObj.odata.skillTurnTiming;
		IntervalTurn = mapObj.odata.lifeSkillUseTurn;
		usingSkillCount = mapObj.odata.lifeSkillUseTime;
		deathTurn = mapObj.odata.lifeSkillEnd;

		// -1 means no death skill; OnDyingEvent removes this hook when it runs.
		if (mapObj.odata.deathSkill != -1)
            owner.OnDieEvent += OnDyingEvent;

        IsOnceEffectExecute = false;
	}

	public delegate void EventActionHander();

	/// <summary>
	/// Fired once and cleared by OnExitStateForSequenceGameEvntAct.
	/// </summary>
	private event EventActionHander OnActionCompleteEvent;

	#region ======================================== | SettingType | ========================================

	public bool IsUsingStateSkill
	{
		get
		{
			// Once latched true, it stays true for the rest of the object's life.
			if (_IsUsingStateSkill == true)
				return true;
            
            if (mapObj.odata.lifeSkillStart == 255)					// 255 값은 항상 최상위 스킬 임으로 지금 턴에 바로 스킬사용.
			{
                // Resetting to 0 makes the next IsOccurSkillTurn fire at once, because 0 minus 1
                // wraps the byte to 255.
                OccurTurn = 0;
                _IsUsingStateSkill = true;

                return true;
			}
            else
            {
                byte curTurn = GameStage.instance.currentTurnNo;

                if (mapObj.odata.lifeSkillStart <= curTurn)
                {
                    OccurTurn = 0;
                    _IsUsingStateSkill = true;

                    return true;
                }
            }

            return false;
		}
	}

	public bool IsRemainSkillCount
	{
		get
		{
			// 255 means unlimited uses; otherwise any positive count remains.
			if (usingSkillCount == 255)
				return true;
			else if (usingSkillCount > 0)
				return true;

			return false;
		}
	}

	public bool IsOccurSkillTurn
	{
		get
		{
            // Reading this property has a side effect, because it decrements OccurTurn. An
            // interval of 255 fires every read and leaves the counter alone.
            if (IntervalTurn == 255)
                return true;

            OccurTurn -= 1;

            // The counter fires on reaching 0 or on wrapping to 255, then reloads. For example,
            // interval 3 starting at 3 gives reads of 2 false, 1 false, 0 fire, so it fires on
            // every third read.
            if (OccurTurn <= 0 || OccurTurn == 255)
            {
                OccurTurn = IntervalTurn;
                return true;
            }

            return false;
		}
	}

	/// <summary>
	/// Whether the next IsOccurSkillTurn check fires; reading this changes nothing.
	/// </summary>
	public bool IsOccurSkillTurnNext
	{
		// A counter of 1 or 0 reaches 0 or wraps on the next decrement, which matches the firing
		// test in IsOccurSkillTurn.
		get { return IntervalTurn == 255 || OccurTurn <= 1; }
	}

	private bool IsDeathSkill
	{
		get
		{
			// 255 means the death skill never triggers by turn; otherwise it triggers from
			// deathTurn onward.
			if (deathTurn == 255)
				return false;

			byte curTurn = GameStage.instance.currentTurnNo;

			if (deathTurn <= curTurn)
				return true;

			return false;
		}
	}
     
	#endregion

	#region ======================================== | DetailTurn | ========================================
	public override void StartGame()
	{
        base.StartGame();
	}

	public override void StartTurn()
	{
		base.StartTurn();
	}

	public override void Execute()
	{
        byte curTurn = GameStage.instance.currentTurnNo;
        // The turn after the current one is what gets passed to the portent step.
        curTurn += 1;

        ExecuteProtentEffect(curTurn);

        if (IsDeathSkill == true)
        {
            // Marking self-destruction lets OnDyingEvent skip a second death cast when this death
            // fires it.
            isSelfDestory = true;

            TakSkillAction(SkillTypeWithState.Death, false, EffectableType.SelfDestroy);
            return;
        }

        // Otherwise the live skill is cast through the delayed camera path.
        TakSkillAction(SkillTypeWithState.Live, false, EffectableType.SelfAttack);
	}
	#endregion

    //=====Action=====//
    #region ======================================== | EventFunction | ========================================

    private void OnExitState(GameState exitedState)
    {
        bool IsAttackState = exitedState is MapObjectAttackState;

        // Only a death during the attack state releases the member hold and queues a DeathState;
        // the owner's own exit handling always runs afterward.
        if (IsAttackState && owner.stats.IsDead())
        {
            ReleaseMemeberTurn();

            owner.states.PushToBack<DeathState>(null, new object[] { true });
        }

        owner.OnExitState(exitedState);
    }

	private void OnExitStateForGameEvntAct(GameState exitedState)
	{
        // Ends the WaitCampTurnForMapObject hold set before an event-driven cast.
        ReleaseCampTurn();
        owner.OnExitState(exitedState);
	}

	private void OnExitStateForSequenceGameEvntAct(GameState exitedState)
	{
		// The handler is copied and cleared before it is invoked, so each registration fires once
		// and a handler that registers again is not wiped out.
		EventActionHander completeHandler = OnActionCompleteEvent;
		OnActionCompleteEvent = null;

		if (completeHandler != null)
			completeHandler();

		owner.OnExitState(exitedState);
	}

	private void ReleaseMemeberTurn()
	{
		GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoWaitMemberMapObjectActionState);
	}

	private void ReleaseCampTurn()
	{
		GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoCampTurnForMapObject);
	}
    #endregion
    
    #region ======================================== | Event | ========================================
    // 맵상의 오브젝트가 죽을때 진행.
    private void OnDyingEvent(Character owner)
    {
        // Unsubscribing first ensures the handler runs once per object.
        owner.OnDieEvent -= OnDyingEvent;

        // A self-destruct has already cast its death skill from Execute.
        if (isSelfDestory == true)
        {
            return;
        }

        // The member turn is held until the death skill's attack state exits; OnExitState, or the
        // out-of-range path in AfterCameraMovingCompletedUsingSkill, releases it.
        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberMapObjectActionState);
        TakSkillAction(SkillTypeWithState.Death, true, EffectableType.IsAttacked);
    }

	// 현재 스킬이 발동되는 부분은 자신의 턴이 오면 스킬을 방동한다.
	// 단 설정에 의해서 상대방 턴이 끝나면 자신의 스킬이 발동된다.
	public bool CampEndTurnForEvent(GameTurnQueryType queryType, GameCampType campType, int curTurn, int interval)
	{
		// Only matching pairs count: player camp end with camp value 0, opponent end with
		// Opponent0, and system end with System0. For interval 3, turns 3, 6 and 9 qualify.
		if ((queryType == GameTurnQueryType.PlayerCampEnd && (byte)campType == 0) ||
			(queryType == GameTurnQueryType.OpponentCampEnd && campType == GameCampType.Opponent0) ||
			(queryType == GameTurnQueryType.SystemCampEnd && campType == GameCampType.System0))
		{
			if (curTurn % interval == 0                     // 나누어 떨어져야 하며,
				&& !Global.IsInvalidValue(curTurn)        // Global.INVALID_VALUE 00 값이 아니여야 하며, 
                && curTurn != 255)                        // 단 255 없는 값이여 한다.           
			{
				// The hold is released by OnExitStateForGameEvntAct or by the out-of-range path in
				// AfterCameraMovingCompletedUsingSkill.
				GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampTurnForMapObject);
				return true;
			}

			return false;
		}

        return false;
	}

	private void TakSkillAction(SkillTypeWithState skillType, bool isInstanceTakeSkill, EffectableType effectableType)
	{
        // Counts down unless the count is unlimited (255) or already 0. The skill still fires even
        // when the count is already 0.
        if (usingSkillCount != 255 && usingSkillCount > 0)
			--usingSkillCount;

		// The normal path uses a 0.2 s camera move and a 0.3 s delay; the instant path used for
		// on-hit deaths uses a 0.1 s move and no delay.
		if (isInstanceTakeSkill == false)
		{
            if (mapObj.IsActCameraMove == true)
				GameCamera.MoveTo(owner.assets.tile, 0.2f);

			AfterCameraMovingCompletedUsingSkill(skillType, 0.3f, effectableType);
		}
		else
		{
			if (mapObj.IsActCameraMove == true)
				GameCamera.MoveTo(owner.assets.tile, 0.1f);

			AfterCameraMovingCompletedUsingSkill(skillType, 0.0f, effectableType);
		}
	}

	private void AfterCameraMovingCompletedUsingSkill(SkillTypeWithState skillType, float time, EffectableType effectableType)
	{
		owner.SelectSkillWithId(owner.data.skillId((byte)skillType));

		// When out of range, the hold that matches the trigger is released so the turn can
		// continue. SelfAttack, SelfDestroy and EventForSeqAction release nothing here, and a
		// sequence event's completion handler is not called.
		if (owner.skills.currentSkill.IsCastableRange(owner.assets.tile) == false)
		{
			if (effectableType == EffectableType.IsAttacked)
				ReleaseMemeberTurn();
			else if (effectableType == EffectableType.EventForAction)
				ReleaseCampTurn();

			return;			// 사거리 밖 이므로 스킬을 실행 하지 않는다.
		}

		getEffectablType = effectableType;

		// The 0.09 threshold lets a time of 0.0 skip DelayState, while 0.3 queues a 0.3 s delay
		// before the attack.
		if (time >= 0.09f)
			owner.states.ExecuteState<DelayState>(null, time);

		switch (getEffectablType)
		{
			case EffectableType.SelfAttack:
                owner.states.PushToBack<MapObjectAttackState>(OnExitState, owner.assets.tile, false);
				break;
            case EffectableType.IsAttacked:		// QTE 스킬이 있을 시.
                // An on-hit cast uses a different push from the other cases and passes
                // SkillAttackType.Passive.
                owner.states.PushAsPreEndWithRemoval<MapObjectAttackState>(OnExitState, owner.assets.tile, false, SkillAttackType.Passive);
                break;
			case EffectableType.SelfDestroy:
				// The attack and the DeathState are both queued without exit handlers, so no turn
				// hold is released on this path.
				owner.states.PushToBack<MapObjectAttackState>(null, owner.assets.tile, false);
				owner.states.PushToBack<DeathState>(null);
				break;
			case EffectableType.EventForAction:
				// Event-driven casts pass true where self-triggered casts pass false.
				owner.states.PushToBack<MapObjectAttackState>(OnExitStateForGameEvntAct, owner.assets.tile, true);
				break;
			case EffectableType.EventForSeqAction:
                owner.states.PushToBack<MapObjectAttackState>(OnExitStateForSequenceGameEvntAct, owner.assets.tile, true);
				break;
			default:
				break;
		}
	}

	//=====Game Event Function=====//
	
	public void EventTakeSkillAction() 
	{
		// The hold is set before casting and released on exit by OnExitStateForGameEvntAct.
		GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampTurnForMapObject);
		TakSkillAction(SkillTypeWithState.Live, false, EffectableType.EventForAction);
	}

	public void EventSequenceTakeSkillAction(EventActionHander OnActionEvent)
	{
		// Removing before adding keeps at most one subscription per handler, even when this is
		// called again before completion.
		OnActionCompleteEvent -= OnActionEvent;
		OnActionCompleteEvent += OnActionEvent;

		TakSkillAction(SkillTypeWithState.Live, false, EffectableType.EventForSeqAction);
	}
	

	#endregion

	/// <summary>
	/// Replaces the data and destroys any effect already shown; a new effect appears only on a
	/// later ExecuteProtentEffect.
	/// </summary>
	public void SetPortentEffect(PortentEffect getPortentInfo)
	{
		portentEffectData = getPortentInfo;

		if (portentEffectObj != null)			// 이전 보구에 이펙트가 발동 중일 시.
		{
			UtilFunc.Destroy(portentEffectObj);
			portentEffectObj = null;
		}
	}

	private void ExecuteProtentEffect(int curTurn)
	{
		// The effect is shown only when the occurrence counter equals the configured
		// beforeOccurTurn.
		if (portentEffectData.beforeOccurTurn != OccurTurn)
			return;

        // 이펙트를 한번만 보여줄 경우 첫 대시작에는 이펙트가 나와야함.
        if (portentEffectData.isRepeatEffect == false && IsOnceEffectExecute == true)
            return;

        if (portentEffectObj != null)			// 이전 보구에 이펙트가 발동 중일 시.
        {
            UtilFunc.Destroy(portentEffectObj);
            portentEffectObj = null;
        }

	    // Always true at this point, because the block above clears any previous effect.
	    if (portentEffectObj == null)
	    {
            IsOnceEffectExecute = true;
            GameMapTile mapTile = GameStage.currentMap.FindTileWithText(portentEffectData.mapTileName);

            // 카메라의 위치 정보가 입력 되어 있을 시.
            if (portentEffectData.isCameraMove == true)
                GameCamera.MoveTo(mapTile, 0.1f);

	        portentEffectObj = EffectManager.PlayEffect(portentEffectData.effectName, mapTile.gameObject);
            
            // The scale is read before reparenting and reapplied as the local scale, so attaching
            // to the tile keeps the effect's size before the configured offset and scale factor
            // are applied.
            Vector3 localScale = portentEffectObj.transform.localScale;
            Transform effectTransform = portentEffectObj.transform;

	        effectTransform.parent = mapTile.transform;
	        effectTransform.localPosition = Vector3.zero;
            effectTransform.localScale = localScale;

            effectTransform.localPosition += portentEffectData.adjustPos;
            effectTransform.localScale *= portentEffectData.adjustScale;

            portentEffectObj.SetActive(true);
	    }


	}
}
