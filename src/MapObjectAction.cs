/*
 * Moves a map object through a list of named target tiles, one step per completion cycle; the
 * object comes from the MapObjectTrigger on the same GameObject. Each step starts after delay:
 * IsCompletable looks the tile up by its text and starts a MapObjectEventMoveState. OnMoveComplete
 * then either has the AI take a skill or sets turn control, advances the step index and marks the
 * action complete. With IsRepeat the index wraps; without it, every cycle after the last tile
 * skips movement. The tile-name, direction and skill arrays share one index, so they must stay the
 * same length.
 */
using UnityEngine;

/// <summary>
/// 맵오브젝트 가 지정된 타일로 행동하게 하는 이벤트
/// </summary>
public class MapObjectAction : EventAction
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

	private MapObject mapObject;
	private bool IsActing = false;
	private bool IsComplete = false;
	private int curActCount = 0;
	private GameMapTile toMoveTile;
	private bool isNoMoreMove = false;
	private MapObjectTrigger mapObjTrigger;
	private MapObjectAI mapObjAI;
	private bool IsSkillAction = false;
	private bool IsCameraActionMove = false;

	public override void Setup()
	{
		base.Setup();

		InitMapObjectAction();
		// FindMapObjectInTrigger returns early once mapObject is set, so the repeated call in
		// IsCompletable only retries while it is still missing.
		FindMapObjectInTrigger();
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		// IsComplete is set only in OnMoveComplete, so completion waits for the move, or the
		// skipped move, to finish.
		if (IsComplete) { return true; }

		if (currentAccumTime < delay) { return false; }

		if (IsActing == false)
		{
			FindMapObjectInTrigger();

			// Once a non-repeating list is used up, no move starts. OnMoveComplete runs at once,
			// using the skill flag of step 0 because the index was reset to 0.
			if (isNoMoreMove)
			{
				IsActing = true;
				IsSkillAction = isUseSkill[curActCount];

				OnMoveComplete(null);
				return false;
			}

			toMoveTile = GameStage.currentMap.FindTileWithText(movetilename[curActCount]);

			// A tile held by another map object does not block the move. Any other character there
			// skips the step straight to OnMoveComplete without a skill.
			bool isMapOBj = toMoveTile != null && toMoveTile.character is MapObject;

			//이동하려는 타일에 다른 캐릭터가 없을까요?
			if (toMoveTile != null && toMoveTile.character != null && !isMapOBj)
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

			// If the named tile is not found, nothing starts and IsActing stays false, so this
			// call returns true.
			if (toMoveTile != null)
			{
				// When the object already stands on the target tile, null is passed as the move
				// target instead of the tile.
				if (toMoveTile.IsEqualTile(mapObject.assets.tile))
				{
					mapObject.states.ExecuteState<MapObjectEventMoveState>(OnMoveComplete, null, posDirection, movestruct);
				}
				else
				{
					mapObject.states.ExecuteState<MapObjectEventMoveState>(OnMoveComplete, toMoveTile, posDirection, movestruct);
				}

				IsSkillAction = isUseSkill[curActCount];

				IsActing = true;
			}
		}

		// IsActing stays true while the move runs, so this returns false until OnMoveComplete sets
		// IsComplete on a later call.
		if (IsActing) { return false; }

		return true;
	}

	private void FindMapObjectInTrigger()
	{
		if (mapObject != null) { return; }

		//자신의 트리거에 지정된 MapObject를 사용한다.
		if (mapObjTrigger == null)
		{
			mapObjTrigger = gameObject.GetComponent<MapObjectTrigger>();
		}

		if (mapObjTrigger == null) { return; }

		mapObject = mapObjTrigger.tagObject;

		if (mapObject == null) { return; }

		mapObjAI = (MapObjectAI)mapObject.ai;

		IsCameraActionMove = mapObject.IsActCameraMove;
	}

	protected override void DoComplete()
	{
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	/// <summary>
	/// Called by the move state when it exits, or directly with null when a step is skipped.
	/// </summary>
	private void OnMoveComplete(GameState exitedState)
	{
		// A skill step lets the map object's AI act; any other step sets turn control to
		// UndoCampTurnForMapObject.
		if (IsSkillAction)
		{
			mapObjAI.EventTakeSkillAction();
		}
		else
		{
			GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoCampTurnForMapObject);
		}
		IsSkillAction = false;

		//다음 카운트로 넘겨준다.
		curActCount++;
		// With three tiles and IsRepeat, the index runs 0, 1, 2 and then back to 0.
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
			}
		}

		IsComplete = true;
	}

	private void InitMapObjectAction()
	{
		IsActing = false;
		IsComplete = false;
		currentAccumTime = 0f;

		if (mapObjTrigger == null)
		{
			mapObjTrigger = gameObject.GetComponent<MapObjectTrigger>();
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		ret += GameEventParser.StrdataSpliter(speed.ToString());
		ret += GameEventParser.StrdataSpliter(IsRepeat.ToString());
		// The count is written before the per-step triples so SelfSetupData can size its arrays
		// before reading them.
		ret += GameEventParser.StrdataSpliter(movetilename.Length.ToString());
		for (int i = 0; i < movetilename.Length; ++i)
		{
			ret += GameEventParser.StrdataSpliter(movetilename[i].ToString());
			ret += GameEventParser.StrdataSpliter(direction[i].ToString());
			ret += GameEventParser.StrdataSpliter(isUseSkill[i].ToString());
		}

		return ret;
	}

	public override int SelfSetupData(params string[] datas)
	{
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


		// Tiles are resolved here only if a map is loaded; IsCompletable looks each tile up by
		// name again anyway.
		if (GameStage.currentMap != null)
		{
			for (int i = 0; i < strSize; ++i)
			{
				moveTile[i] = GameStage.currentMap.FindTileWithText(movetilename[i]);
			}
		}
		return 0;
	}
}
