/*
 * Moves a map object, found by its tag, through a list of named tiles, but only on camp end turns
 * that match an interval. The action listens to GameStage's spawn-member event and binds to the
 * first matching MapObject that has not dropped out. It registers that object with the
 * MapObjectSequenceTrigger on the same GameObject and subscribes to the trigger's camp end-turn
 * event. That event sets IsExcuteActionAsInterval, which gates both IsCompletable and
 * OnMoveComplete. An enabled step moves the object, optionally runs a skill through the AI with a
 * callback, then advances the index. Death, or the end of a non-repeating list, unbinds the object
 * and sets IsRemoveDestroy, after which the action completes at once.
 */
using UnityEngine;

/// <summary>
/// 맵오브젝트 가 지정된 타일로 행동하게 하는 이벤트
/// </summary>
public class MapObjectSequenceAction : EventAction
{
	[SerializeField]
	private float speed = 0.07f;
	[SerializeField]
	private string[] movetilename;
	[SerializeField]
	private int[] direction;
	[SerializeField]
	private bool[] isUseSkill;
	[SerializeField]
	private bool IsRepeat;
	[SerializeField]
	private GameMapTile[] moveTile;
	[SerializeField]
	private string mapObjectTag;
	[SerializeField]
	private int excuteInterval;

	private bool IsActing = false;
	private bool IsComplete = false;
	private int curActCount = 0;
	private GameMapTile toMoveTile;
	private bool isNoMoreMove = false;
	private MapObjectSequenceTrigger mapObjTrigger;
	private MapObjectAI mapObjAI;
	private bool IsSkillAction = false;
	private bool IsCameraActionMove = false;
	/// <summary>
	/// Set from the trigger's camp end-turn event. While false, IsCompletable finishes at once and
	/// OnMoveComplete does nothing.
	/// </summary>
	private bool IsExcuteActionAsInterval = false;

	public MapObject mapObject
	{
		get;
		private set;
	}

	public override void Setup()
	{
		base.Setup();
		InitMapObjectAction();
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}
	protected override bool IsCompletable()
	{
		if (IsRemoveDestroy) { return true; }

		// Without an enabled interval the action completes at once, and this turn's step is
		// neither run nor advanced.
		if (IsExcuteActionAsInterval == false) { return true; }

		if (IsComplete) { return true; }

		if (currentAccumTime < delay) { return false; }

		// Pins the timer just past delay, so every later call also passes the delay check.
		currentAccumTime = delay + 1f;

		if (IsActing == false)
		{
			if (isNoMoreMove)
			{
				IsActing = true;
				IsSkillAction = isUseSkill[curActCount];

				OnMoveComplete(null);
				return false;
			}

			toMoveTile = GameStage.currentMap.FindTileWithText(movetilename[curActCount]);
			// An unknown tile name ends the action without moving or advancing the index.
			if (toMoveTile == null) { return true; }

			MapObject seqMapObj = toMoveTile.character as MapObject;

			// Only another map object on the target tile skips the step; any other character there
			// does not.
			bool isSeqObject = (seqMapObj == mapObject) ? true : false;

			//이동하려는 타일에 다른 시즌오브젝트 캐릭터가 있는 경우 더이상 이벤트를 하지 말고 넘어간다.!
			if (seqMapObj != null && isSeqObject == false)
			{
				IsActing = true;
				IsSkillAction = false;

				OnMoveComplete(null);
				return false;
			}
			//방향을 설정
			DirectionType posDirection = (direction[curActCount] == (int)DirectionType.NotSet) ?
				(DirectionType)Random.Range((int)DirectionType.NOE, (int)DirectionType.WOE)
				: (DirectionType)direction[curActCount];

			movestateinfo movestruct;

			movestruct.IsCamera = IsCameraActionMove;
			movestruct.movespeed = speed;

			// The skill flag is set before the move starts so OnMoveComplete knows whether to run
			// the skill.
			IsSkillAction = isUseSkill[curActCount];

			{
				// Relies on mapObject already being bound by OnFindMapObject. When the object
				// already stands on the tile, null is passed as the move target.
				if (toMoveTile.IsEqualTile(mapObject.assets.tile))
				{
					mapObject.states.ExecuteState<MapObjectEventMoveState>(OnMoveComplete, null, posDirection, movestruct);
				}
				else
				{
					mapObject.states.ExecuteState<MapObjectEventMoveState>(OnMoveComplete, toMoveTile, posDirection, movestruct);
				}
				// 캠프 턴은 Idle로 전환해주는데 그거 에메하므로 캠프턴 머시기 상황은 해지한다.
				mapObject.camp.StartMemberTurn(mapObject);

				IsActing = true;
			}
		}

		if (IsActing) { return false; }

		return true;
	}
	/// <summary>
	/// Runs for every registered spawn. It unsubscribes itself once an object is bound, or when
	/// there is no tag to match, so later spawns stop being checked.
	/// </summary>
	private void OnFindMapObject(StageObjectType stageObjectType, Character chr)
	{
		MapObject curMapObject = mapObject as MapObject;
		if (curMapObject != null)
		{
			GameStage.instance.OnRegisterSpawnMemberEvent -= OnFindMapObject;
			return;
		}

		if (string.IsNullOrEmpty(mapObjectTag))
		{
			GameStage.instance.OnRegisterSpawnMemberEvent -= OnFindMapObject;
			return;
		}

		// Dropped-out characters are ignored but leave the subscription in place for later spawns.
		if (chr.DropOut == true) { return; }

		MapObject findMapObject = chr as MapObject;
		if (findMapObject == null) { return; }
		if (!findMapObject.gametag.IsEqualTagName(mapObjectTag)) { return; }

		//찾았다.
		mapObject = findMapObject;

		//캐릭터가 죽으면 처리
		mapObject.OnDieEvent -= OnDestroyMapObject;
		// Removing before adding keeps only one die handler if this runs again for the same
		// object.
		mapObject.OnDieEvent += OnDestroyMapObject;

		GameStage.instance.OnRegisterSpawnMemberEvent -= OnFindMapObject;

		mapObject.InitActionEvent(true);
		mapObjAI = (MapObjectAI)mapObject.ai;

		IsCameraActionMove = mapObject.IsActCameraMove;

		//이벤트 몹을 트리커에 등록해준다.
		mapObjTrigger = gameObject.GetComponent<MapObjectSequenceTrigger>();
		// Without a sequence trigger the object stays bound, but it is not registered and no
		// end-turn handler is attached.
		if (mapObjTrigger == null) { return; }
		mapObjTrigger.RegisterMpaobject(mapObject);

		mapObjTrigger.OnCampEndTurnEvent -= OnCampEndTurnEnableAction;
		mapObjTrigger.OnCampEndTurnEvent += OnCampEndTurnEnableAction;
	}

	/// <summary>
	/// Handles both the object's death and the end of a non-repeating list. It detaches the
	/// handlers and the trigger registration, then sets IsRemoveDestroy so IsCompletable returns
	/// true from then on.
	/// </summary>
	private void OnDestroyMapObject(Character diedCharacter)
	{
		mapObject.OnDieEvent -= OnDestroyMapObject;

		mapObjTrigger.OnCampEndTurnEvent -= OnCampEndTurnEnableAction;

		mapObjTrigger.RemoveMpaobject(mapObject);

		IsRemoveDestroy = true;
	}

	public void OnCampEndTurnEnableAction(int turn)
	{
		//0이면 1턴 마다 이벤트 발동
		if (excuteInterval == 0)
		{
			IsExcuteActionAsInterval = true;
			return;
		}

		// Turn 6 with interval 3 gives 6 % 3 == 0, which enables the action; turn 7 gives 1, which
		// disables it.
		if (turn % excuteInterval == 0)
		{
			IsExcuteActionAsInterval = true;
		}
		else
		{
			IsExcuteActionAsInterval = false;
		}
	}

	protected override void DoComplete()
	{
	}

	private void InitMapObjectAction()
	{

		IsActing = false;
		IsComplete = false;
		currentAccumTime = 0f;

		// Subscribes only while no object is bound. Removing first keeps a single subscription if
		// Setup runs again.
		if (mapObject == null)
		{
			GameStage.instance.OnRegisterSpawnMemberEvent -= OnFindMapObject;
			GameStage.instance.OnRegisterSpawnMemberEvent += OnFindMapObject;
		}
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void OnMoveComplete(GameState exitedState)
	{
		// If the flag is false when the move ends, the index does not advance and IsComplete stays
		// unset.
		if (IsExcuteActionAsInterval == false) { return; }

		if (IsSkillAction)
		{
			MapObjectEventMoveState moveState = exitedState as MapObjectEventMoveState;

			// A move that failed to find a path skips the skill and finishes the step directly.
			if (moveState != null && moveState.FailFindPath == true)
			{
				OnCompletedAction();
			}
			else
				mapObjAI.EventSequenceTakeSkillAction(OnCompletedAction);
		}
		else
		{
			OnCompletedAction();
		}
	}

	/// <summary>
	/// Common end of a step, reached either directly or as the AI's callback after the skill.
	/// </summary>
	private void OnCompletedAction()
	{
		//스킬이든 뭐든 타야지만 좀 기존이랑 처리가 다르다.
		IsSkillAction = false;

		//다음 카운트로 넘겨준다.
		curActCount++;

		if (IsRepeat)
		{
			//퀘스트가 Repeat 상태.
			//반복호출한다.
			if (curActCount >= movetilename.Length)
			{
				curActCount = 0;
			}
		}
		else
		{
			//퀘스트가 Repeat 가 아닌 상태.
			if (curActCount >= movetilename.Length)
			{
				curActCount = 0;
				isNoMoreMove = true;

				// The non-repeating list is used up, so the object is unbound and the action is
				// marked for removal.
				OnDestroyMapObject(mapObject);
			}
		}

		IsComplete = true;
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		ret += GameEventParser.StrdataSpliter(speed.ToString());
		ret += GameEventParser.StrdataSpliter(IsRepeat.ToString());
		ret += GameEventParser.StrdataSpliter(movetilename.Length.ToString());
		for (int i = 0; i < movetilename.Length; ++i)
		{
			ret += GameEventParser.StrdataSpliter(movetilename[i].ToString());
			ret += GameEventParser.StrdataSpliter(direction[i].ToString());
			ret += GameEventParser.StrdataSpliter(isUseSkill[i].ToString());
		}

		ret += GameEventParser.StrdataSpliter(mapObjectTag);

		ret += GameEventParser.StrdataSpliter(excuteInterval.ToString());

		// The current step index is saved so that SelfSetupData resumes from the same step.
		ret += GameEventParser.StrdataSpliter(curActCount.ToString());
		return ret;
	}

	public override int SelfSetupData(params string[] datas)
	{
		IsRemoveDestroy = false;

		//부모 까지 다 세팅해준다.
		int curCnt = base.SelfSetupData(datas);

		speed = GameEventParser.GetStrTypeFloat(datas, curCnt++);
		IsRepeat = GameEventParser.GetStrTypeBool(datas, curCnt++);

		int strSize = GameEventParser.GetStrTypeInt(datas, curCnt++);
		movetilename = new string[strSize];
		moveTile = new GameMapTile[strSize];
		direction = new int[strSize];
		isUseSkill = new bool[strSize];

		for (int i = 0; i < strSize; ++i)
		{
			movetilename[i] = GameEventParser.GetStrDataCheck(datas, curCnt++);
			direction[i] = GameEventParser.GetStrTypeInt(datas, curCnt++);
			isUseSkill[i] = GameEventParser.GetStrTypeBool(datas, curCnt++);
		}

		mapObjectTag = GameEventParser.GetStrDataCheck(datas, curCnt++);

		if (GameStage.currentMap != null)
		{
			for (int i = 0; i < strSize; ++i)
			{
				moveTile[i] = GameStage.currentMap.FindTileWithText(movetilename[i]);
			}
		}

		excuteInterval = GameEventParser.GetStrTypeInt(datas, curCnt++);

		curActCount = GameEventParser.GetStrTypeInt(datas, curCnt++);

		// An int.MaxValue read for the step index is treated as step 0.
		if (curActCount == int.MaxValue)
		{
			curActCount = 0;
		}
		return 0;
	}

	/// <summary>
	/// Because of the Conditional attribute, calls to this method are dropped unless
	/// LOG_MAP_OBJECT_SEQUENCE is defined.
	/// </summary>
	[System.Diagnostics.Conditional("LOG_MAP_OBJECT_SEQUENCE")]
	private void CheckSequence(string sequenceString)
	{
	}
}
