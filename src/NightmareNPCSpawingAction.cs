/*
 * Spawns a nightmare NPC on a tile chosen from an area once delay has elapsed. DoSpawn needs both
 * area corners, picks the tile, and refuses an occupied one with a HUD message. The monster id is
 * the configured id converted with ConverHexToDec if the monster table knows it, or else the
 * current nightmare dungeon's NPC for the spawn sequence. Without nightmare dungeon data or a
 * valid id, nothing spawns. The sequence and then the monster id follow the base fields in the
 * string setup data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 몬스터 특수 스폰 액션 : 특정 타일에 몬스터를 소환합니다.
/// </summary>
public class NightmareNPCSpawingAction : SpawningAction
{

	[SerializeField]
    protected int _monsterId;
    [SerializeField]
    protected int _spawinsequence;

    public int monsterId
    {
        get { return _monsterId; }
        set { _monsterId = value; }
    }

    public int spawinsequence
    {
        get { return _spawinsequence; }
        set { _spawinsequence = value; }
    }

    public override void Start()
	{
		base.Start();

		_objectType = StageObjectType.NightmareNPCPlayer;
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		if (currentAccumTime < delay) { return false; }
		return true;
	}

	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// Both corners are required; there is no spawn-point fallback here.
		if (areaStartPoint == null || areaEndPoint == null) { return; }
		actualSpawnPoint = null;
		if (areaStartPoint == areaEndPoint)
		{
			// A one-tile area is re-read from the current map by its indices and used without the
			// IsEnableToSpawn check.
			actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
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

			// If nothing in the area can be spawned on, actualSpawnPoint stays null and the method
			// returns below.
			if (enableSpawingTiles.Count > 0)
			{
				int findIndex = Random.Range(0, enableSpawingTiles.Count - 1);
				actualSpawnPoint = enableSpawingTiles[findIndex];
			}
		}

		if (actualSpawnPoint == null) { return; }
		// Items on the tile are ignored by this check; any other character there stops the spawn.
		if (actualSpawnPoint.HasCharacterIgnoreItem)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD("There was one there.");
			return;
		}

		DirectionType positionDirection = (direction == (int)DirectionType.NotSet) ?
			(DirectionType)Random.Range((int)DirectionType.NOE, (int)DirectionType.WOE)
			: (DirectionType)direction;

        // An empty tag name is derived from the sequence, so sequence 0 becomes tag "1".
        if (tagname == string.Empty)
		{
			tagname = (_spawinsequence + 1).ToString();
        }

		var currentNightmareData = NightmareDungeonDataManager.GetDataWithCurrentDungeon();

		if(currentNightmareData == null)
		{
			return;
		}

		int monsterId = -1;
		// An invalid configured id skips the table lookup, leaving monsterId at -1 for the
		// fallback below.
		if (Global.IsInvalidValue(_monsterId))
		{
			// 아이디가 인밸리드면 탐색하지 않음.
		}
		else
		{
			// 아이디 컨버트 후 테이블에 몬스터가 있으면 사용
			int tempID = DataFunc.ConverHexToDec(_monsterId);
			if (MonsterDataManager.GetData(tempID) != null)
			{
				// GameTable에 저장된 몬스터 데이터를 이용
				monsterId = tempID;
			}
		}

		// Falls back to the dungeon's NPC for this sequence when no configured id was used.
		if (Global.IsInvalidValue(monsterId))
		{
			monsterId = currentNightmareData.GetNPCId(_spawinsequence);
		}
		if(Global.IsInvalidValue(monsterId))
		{
			return;
        }

        //어떤 식으로라도 몬스터가 결정되었다면, 스폰해줘!
        Character createCharacter = GameStage.instance.SpawnObject(StageObjectType.NightmareNPCPlayer, monsterId, actualSpawnPoint,
																	positionDirection, spawnScale, tagname, true, specialSpawnData, null, false, new bool[3]);
		// Only the transform is kept; the post-spawn handling below reads the character from the
		// tile instead.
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

		if (GameStage.instance.isStartGame)
		{
			// The character to post-process is read back from the spawn tile rather than taken
			// from the SpawnObject result.
			Character target = actualSpawnPoint != null ? actualSpawnPoint.character : null;
			if (target != null)
			{
				GameStage.instance.PostProcessIntrudedSpawnObject(target);
			}
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		// The sequence is written before the monster id, and SelfSetupData reads them in the same
		// order.
		ret += GameEventParser.StrdataSpliter(_spawinsequence.ToString());
        ret += GameEventParser.StrdataSpliter(_monsterId.ToString());
        return ret;
	}

	public override int SelfSetupData(params string[] datas)
	{
		//부모 까지 다 세팅해준다.
		int curCnt = base.SelfSetupData(datas);
		_spawinsequence = GameEventParser.GetStrTypeInt(datas, curCnt++);
        _monsterId = GameEventParser.GetStrTypeInt(datas, curCnt++);

		return 0;
	}
}
