/*
 * Spawns a monster-type event character once the delay has elapsed. The tile comes from a
 * rectangular area, or else from a random empty tile near the configured spawn point. DoSpawn
 * resolves the tile and rejects an occupied one. It then builds the extra spawn data from the
 * current dungeon's bonus levels and the serialized AI settings, asks GameStage to spawn, and
 * moves the camera as configured. ExtractionSetupDataToStr and SelfSetupData write and read three
 * extra values in the same order after the base fields, so the two must change together.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfinitySpawningAction : SpawningAction
{
	[SerializeField]
	private SpawnMoveType _spawnMoveType;
	[SerializeField]
	private ChangeAIType _changeAiType;
	[SerializeField]
	private bool _IsActivateDamage;
	[SerializeField]
	private string attackTargetTag = string.Empty;

	protected SpawnMoveType spawnMoveType
	{
		get { return _spawnMoveType; }
		set { _spawnMoveType = value; }
	}
	protected ChangeAIType changeAiType
	{
		get { return _changeAiType; }
		set { _changeAiType = value; }
	}

	public bool IsActivateDamage
	{
		get { return _IsActivateDamage; }
		set { _IsActivateDamage = value; }
	}

	public override void Start()
	{
		base.Start();

		//아직은 Monster 밖에 없다.
		_objectType = StageObjectType.Monster;
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	/// <summary>
	/// Completes once accumulated frame time reaches delay; with delay 2 this takes about two
	/// seconds of UpdateAction calls.
	/// </summary>
	protected override bool IsCompletable()
	{
		if (currentAccumTime < delay) { return false; }
		return true;
	}

	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		Character createCharacter = null;

		// With no area given, the spawn point is replaced by a random empty tile in a size-3
		// square around it. If that finds nothing, or there was no spawn point, nothing spawns.
		if (areaStartPoint == null || areaEndPoint == null)
		{
			if (spawnPoint != null)
			{
				//안전장치임

				spawnPoint = AIManager.instance.GetRandomEmptyMapTile( 3, FindShapeType.Square, spawnPoint );
			}

			if (spawnPoint == null) { return; }
		}

		actualSpawnPoint = spawnPoint;

		// A one-tile area uses that tile directly, without the IsEnableToSpawn check that larger
		// areas get.
		if (areaStartPoint == areaEndPoint && areaStartPoint != null)
		{
			actualSpawnPoint = areaStartPoint;
		}
		else if (areaStartPoint != null && areaEndPoint != null)
		{
			// Only the start tile's layer is scanned. Min and max make corner order irrelevant:
			// corners (z5, x2) and (z3, x4) scan z 3..5 and x 2..4, which is nine tiles.
			int y = areaStartPoint.indexY;

			int minIndexZ = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int maxIndexZ = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);

			int minIndexX = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
			int maxIndexX = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);

			List<GameMapTile> enableSpawingTiles = new List<GameMapTile>();

			for (int z = minIndexZ; z <= maxIndexZ; ++z)
			{
				for (int x = minIndexX; x <= maxIndexX; ++x)
				{
					if (GameStage.currentMap[y, z, x].IsEnableToSpawn())
					{
						enableSpawingTiles.Add(GameStage.currentMap[y, z, x]);
					}
				}
			}

			// If no tile in the area can be spawned on, actualSpawnPoint keeps the spawn point
			// assigned above.
			if (enableSpawingTiles.Count > 0)
			{
				int findIndex = Random.Range(0, enableSpawingTiles.Count - 1);
				actualSpawnPoint = enableSpawingTiles[findIndex];
			}
		}

		if (actualSpawnPoint == null) { return; }

		// Map items are blocked by any character on the tile; other types use
		// HasCharacterIgnoreItem, so an item lying there does not block them.
		if (objectType == StageObjectType.MapItem)
		{
			if (actualSpawnPoint.character != null)
			{
				return;
			}
		}
		else
		{
			if (actualSpawnPoint.HasCharacterIgnoreItem)
			{
				return;
			}
		}

		// A NotSet direction is replaced by a random value from the NOE..WOE range.
		DirectionType positionDirection = (direction == (int)DirectionType.NotSet) ?
			(DirectionType)Random.Range((int)DirectionType.NOE, (int)DirectionType.WOE)
			: (DirectionType)direction;

		InventoryCreatureData creatureData = null;

		//스폰아이디를 등급에 맞는 아이디로 변경
		dataId = GetDtatId(dataId);

		DungeonData currentDungeonData = DungeonManager.instance.curDungeon;

		{
			// The extra spawn data is rebuilt on every spawn, so it reflects the current AI fields
			// and the current dungeon.
			_specialSpawnData = new SpawnContainerAdditionalData(SpawnType.InfinityDungeonType);
			if(currentDungeonData != null)
			{
				_specialSpawnData.creatureBonusLevel = currentDungeonData.extraLevel;
				_specialSpawnData.creatureBonusSkillLevel = currentDungeonData.extraSkillLevel;
            }
			else
			{
				//던전 정보가 없는 친구는 최대치로 보너스를 준다.
				_specialSpawnData.creatureBonusLevel = 100;
				_specialSpawnData.creatureBonusSkillLevel = 100;
			}
			_specialSpawnData.aIStateDataType = new AIStateTypeData();
			_specialSpawnData.aIStateDataType.moveType = spawnMoveType;
			_specialSpawnData.aIStateDataType.changeAiType = changeAiType;
			_specialSpawnData.aIStateDataType.moveToTargetTag = attackTargetTag;
			_specialSpawnData.HasActivationDamage = IsActivateDamage;
		}

		createCharacter = GameStage.instance.SpawnObject(objectType, dataId, actualSpawnPoint,
		positionDirection, spawnScale, tagname, IsTurnOnVfxEffect, specialSpawnData, creatureData);

		if (createCharacter != null)
		{
			transCharacter = createCharacter.transform;
		}

		//카메라 액션 타입에 의한 결과 처리
		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(actualSpawnPoint);
		}
		else
			if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile)
		{
			if (cameraPosition)
			{
				GameCamera.MoveTo(cameraPosition);
			}
		}

		// Characters spawned after the game has started get extra handling from GameStage.
		if (GameStage.instance.isStartGame)
		{
			Character target = createCharacter;
			if (target != null)
			{
				GameStage.instance.PostProcessIntrudedSpawnObject(target);
			}
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		// Enums are written as byte values, matching the GetStrTypeByte reads in SelfSetupData.
		ret += GameEventParser.StrdataSpliter(((byte)spawnMoveType).ToString());
		ret += GameEventParser.StrdataSpliter(((byte)changeAiType).ToString());
		ret += GameEventParser.StrdataSpliter(IsActivateDamage.ToString());
		return ret;
	}

	/// <summary>
	/// Returns the index after the last consumed entry, so the next reader can continue from there.
	/// </summary>
	public override int SelfSetupData(params string[] datas)
	{
		//부모 까지 다 세팅해준다.
		int curCnt = base.SelfSetupData(datas);

		spawnMoveType = (SpawnMoveType)GameEventParser.GetStrTypeByte(datas, curCnt++);
		changeAiType = (ChangeAIType)GameEventParser.GetStrTypeByte(datas, curCnt++);

		IsActivateDamage = GameEventParser.GetStrTypeBool(datas, curCnt++);
		return curCnt;
	}
}
