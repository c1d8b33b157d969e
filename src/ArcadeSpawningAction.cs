/*
 * Lets the player place arcade team pairs onto four named spawn tiles through the arcade spawn
 * selection window. The first UpdateAction opens the window, hooks OnDoSpawn to the pair-touch
 * event and tints tiles where spawning is not allowed. Each accepted touch spawns two members half
 * a second apart and counts one pair. Once maxCharacterCount pairs are placed, a confirmation box
 * opens. Cancelling keeps the action open, while confirming unhooks input, restores tile colors
 * and sets IsCompleted, which lets DoComplete destroy the window. IsSapwining stays true while a
 * spawn is in progress and makes OnDoSpawn ignore further touches.
 */
using UnityEngine;
using System.Collections;

public class ArcadeSpawningAction : SpawningAction {

	//EditData
	[SerializeField] public int[]	  SpawnDirections	= new int[4];
	/// <summary>
	/// Tile texts looked up on the current map; pair n uses entries 2n and 2n+1.
	/// </summary>
	[SerializeField]public string[] ArcadespawnPoints	= new string[4];
	
	public InventoryCreatureData spawnCharacterItem;
	
	private DirectionType[] lookAtDirections;

	private bool InitSetup;
	private bool IsCompleted;
	private GameMapTile[] SpawnTiles = new GameMapTile[4];
	private ArcadeSpawnSelectItemGUI spawnSelectedGUI;
	private int sequenceCount;
	/// <summary>
	/// Counts pairs, not characters: it is compared with sequenceCount and replaced by the window's
	/// maxSpawnCount when the UI opens.
	/// </summary>
	private int maxCharacterCount = 2;
	/// <summary>
	/// Original tile colors, stored in the same order as the map's unableToSpawnTiles so that
	/// ResetTileColors can restore them by index.
	/// </summary>
	private System.Collections.Generic.List<Color> restoreColor = new System.Collections.Generic.List<Color>();
	
	bool IsActionCompletion;
	float tutorialDelytime;
	bool IsMessageShow;
	bool IsSapwining;

	public override void Start()
	{
		base.Start();
		_objectType = StageObjectType.Player;
		sequenceCount = 0;
	}

	protected override void UpdateAction()
	{
		// InitSetup makes the UI open only on the first update.
		if (InitSetup == false)
		{
			InitSetup = true;
			OpenSpawnUI();
		}
	}

	/// <summary>
	/// 게임 시작 팝업 UI
	/// </summary>
	private void OpenSpawnUI()
	{
		//터치 무시 해제 
		InputController.instance.RemoveInputEventUser();
		//시스템터치만가능(전체메뉴, 자동전투) 
		InputController.instance.InitInpuControllerBattleUser();

		//기존에  설정된 터치 이벤트 제거
		EventGenerator.instance.RemoveArcadeSpawnActionEvent();

		//제단 영웅 선택시 발생
		EventGenerator.instance.OnTouchPairSpawn += OnDoSpawn;

		//새로 스폰할 팀 시리얼 전부 초기화
		ArcadeDungeonManager.instance.myArcadeTeam.ResetSelectedPair();

		// 스폰 UI 열기
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ArcadeSpawnSelectItemGUI);

		// 선택 UI 에 아이콘 연결
		spawnSelectedGUI = GUIManager.instance.GetWindow(WindowType.ArcadeSpawnSelectItemGUI) as ArcadeSpawnSelectItemGUI;
		spawnSelectedGUI.CreateSelectIcon();
		spawnSelectedGUI.OpenWindow();

		//열린 UI의 에 아이콘 연결
		spawnSelectedGUI.UpdateSelectIcon();
		// The pair limit comes from the window, so CheckCompletedSpawning ends placement at the
		// window's maxSpawnCount.
		maxCharacterCount = spawnSelectedGUI.maxSpawnCount;
		//터치 불가능 지역 표시
		ChangeTileColorUnableToSpawnTile();
	}

	protected override bool IsCompletable()
	{
		if (IsCompleted == true)
		{
			return true;
		}
		
		return false;
	}

	protected override void DoComplete()
	{
		//게임 시작 팝업 닫기
		if (spawnSelectedGUI != null)
		{
			UtilFunc.Destroy(spawnSelectedGUI.gameObject);	
		}
	}

	//세개의  Area 중 하나를 누르면 발생
	private bool OnDoSpawn(int SelectedIndex, int Target)
	{
		// 아무런 선택이 없음
		if (SelectedIndex < 0)
		{
			// A negative index clears the selection: the pair count returns to zero, pending
			// DelayedSpawn coroutines are stopped and the spawn pause is released.
			sequenceCount = 0;
			StopAllCoroutines();
			IsSapwining = false;
			return false;
		}
		
		if (IsSapwining == true) 
		{
			return false;
		}
		// Rear front 2개 구덩이씩에 대해서
		for (int i = 0; i < 2; ++i)
		{
			// 0 1 2 3 
			int currentSequence = sequenceCount * 2 + i;

			// Example: with sequenceCount 1 the two slots are 2 and 3; an index outside the array
			// is logged and that half of the pair is skipped.
			if(currentSequence < 0 || currentSequence >= ArcadespawnPoints.Length)
			{
				DebugUI.SendLogAndStackToServer(string.Format("index < 0 || index >= ArcadespawnPoints.Length. index : {0}", currentSequence));
				continue;
			}
				

			GameMapTile pointTile = GameStage.currentMap.FindTileWithText(ArcadespawnPoints[currentSequence]);

			if (pointTile == null)
			{
				// 타일을 못찾는경우
				GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.NoTile));
				return false;
			}

			// Only tiles on height level 2 are accepted; this and each check below return false
			// without counting the pair.
			if (pointTile.indexY != 2 )
			{
				// 높이가 다른 곳 
				GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.DisableSpawn));
				return false;
			}

			if (pointTile.decorationCount > 0)
			{
				// 데코가 깔려있음  
				GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.HasDecoration));
				return false;
			}

			if (pointTile.IsPropUnableToSpawn == true )
			{
				// 스폰설정 Type Invisible이면서 Block이 설정 됨  
				GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.CanNotSpawn));
				return false;
			}

			// delayIndex picks which member of the selected pair goes to each tile. For an odd
			// Target the order is swapped, so with Target 3 the first tile (i 0) gets member 1 and
			// the second tile gets member 0.
			int delayIndex = i;
			if ( Target % 2 != 0)
			{
				delayIndex = 1 - delayIndex;
			}
			InventoryCreatureData spawnCreatureData = ArcadeDungeonManager.instance.myArcadeTeam.GetSpawningCurrentMember0(SelectedIndex, delayIndex);
			
			if (spawnCreatureData != null)
			{
				// The slot index is computed before sequenceCount is incremented. The first member
				// spawns with no wait and the second after 0.5 seconds, and only the second asks
				// for the camera to move on to the next pair.
				StartCoroutine(DelayedSpawn(pointTile, spawnCreatureData, sequenceCount * 2 + i, i * 0.5f, i == 1));
			}
		}
		// Incremented right away, before the delayed spawns run, so DoSpawn's tag fallback and
		// DelayedCameraMoveToSpawn see the new count.
		sequenceCount++;
		if (CheckCompletedSpawning() == true)
		{
			// When the last pair is placed by hand, the pause is also released after 0.5 seconds
			// here.
			if(spawnSelectedGUI.IsAutoPlaceSpawning == false)
				StartCoroutine(ReleaseSpawnPause());
		}
		return true;
	}

	/// <summary>
	/// Places one character on the given tile. It returns false for a null tile, and for an
	/// occupied tile unless the window is auto-placing, in which case the occupied tile is used
	/// anyway.
	/// </summary>
	private bool DoSpawn(GameMapTile pointTile, InventoryCreatureData creatureData,int index, bool moveCameraToNext = false)
	{
		if(pointTile == null)	
			return false;
		actualSpawnPoint = pointTile;
		if(actualSpawnPoint.HasCharacterIgnoreItem)
		{
			if(spawnSelectedGUI.IsAutoPlaceSpawning == false)
			{
				GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.HasSomethingOnTile));
				return false;
			}
		}

		if(spawnSelectedGUI.IsAutoPlaceSpawning == false)
		{//자동배치시에는 멈추지않음
			SpawnPause(true);
		}
	
		DirectionType directionTo = (DirectionType)SpawnDirections[index];

		// With no tag set, the tag is the pair count as it stands when the spawn runs.
		string memberTag = tagname;
		if(string.IsNullOrEmpty(memberTag))
			memberTag = sequenceCount.ToString();

		CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(creatureData.dataId);
		bool[] isShowSoulGear = creatureOption.isShowSoulGear;
		Character newSpawnCharacter = GameStage.instance.SpawnObject(_objectType, creatureData.dataId, actualSpawnPoint, directionTo, spawnScale, memberTag, true, specialSpawnData, creatureData, false, isShowSoulGear, true);
		if(newSpawnCharacter != null && newSpawnCharacter.gameObject != null) 
		{
			// Example: a spawned object named "Unit" with membernameindex 3 becomes "Unit3", and
			// the counter moves to 4.
			string tempName = newSpawnCharacter.gameObject.name;
			if(string.IsNullOrEmpty(tempName) == false)
			{//캐릭터 스폰시 겹치는 이름 고유키부여(이벤트 타겟팅문제)
				newSpawnCharacter.gameObject.name = tempName + GameStage.instance.membernameindex.ToString();
				GameStage.instance.membernameindex++;
			}
		} 
		
		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(actualSpawnPoint);
		}
		else if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile)
		{
			if (cameraPosition)
				GameCamera.MoveTo(cameraPosition);
		}

		spawnSelectedGUI.SpawnAction();
		

		if(moveCameraToNext == true)
			StartCoroutine(DelayedCameraMoveToSpawn());

		if(spawnSelectedGUI.IsAutoPlaceSpawning == false)
		{//자동배치시에는 풀리지않음(pressedAny로 풀림)
			StartCoroutine(ReleaseSpawnPause());
		}
		return true;
	}

	/// <summary>
	/// Keeps the local touch guard and the window's auto-spawn pause flag equal.
	/// </summary>
	void SpawnPause(bool IsPause)
	{
		IsSapwining = IsPause;
		spawnSelectedGUI.IsAutoSpawnPause = IsPause;
	}

	private IEnumerator DelayedSpawn(GameMapTile pointTile, InventoryCreatureData creatureData, int index, float delay, bool moveCameraToNext)
	{
		yield return new WaitForSeconds(delay);
		DoSpawn(pointTile, creatureData, index, moveCameraToNext);
	}

	private IEnumerator DelayedCameraMoveToSpawn()
	{
		yield return new  WaitForSeconds(0.5f);

		// After the first pair sequenceCount is 1, so the camera moves to ArcadespawnPoints[2],
		// the first tile of the second pair, and only in MoveToSpawningObject mode.
		if (sequenceCount == 1)
		{
			GameMapTile mapTile = GameStage.currentMap.FindTileWithText(ArcadespawnPoints[sequenceCount * 2]);
			if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
			{
				GameCamera.MoveTo(mapTile);
			}

		}

	}

	/// <summary>
	/// Waits 0.5 seconds, then lifts the pause and reports to EventGenerator that the spawn has
	/// finished.
	/// </summary>
	private IEnumerator ReleaseSpawnPause()
	{ //중간 정리시간(0.5초)
		yield return new WaitForSeconds(0.5f);
		SpawnPause(false);
		EventGenerator.instance.UpdateArcadeSpawnCompleted();
	}

	private bool CheckCompletedSpawning()
	{
		// The InputBreaker window blocks input until OpenAlramBox closes it after GameRule's
		// GuildRaidSpawnAlramBoxOpenTime and shows the confirmation.
		if (sequenceCount >=  maxCharacterCount)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
			StartCoroutine(OpenAlramBox());			
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// 스폰 연출 후 알림창 
	/// </summary>
	private IEnumerator OpenAlramBox()
	{
		yield return new WaitForSeconds(GameRule.instance.GuildRaidSpawnAlramBoxOpenTime);
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		string title = StringTableManager.instance.GuildBattleText(GuildBattleStringMessage.SpawnMessageBoxTitle);
		string message = StringTableManager.instance.GuildBattleText(GuildBattleStringMessage.SpawnMessageBoxMessage);

		AlarmManager.instance.AlarmClientMessageSelectType(title, message, OnCompletedAction);
	}

	private void OnCompletedAction(MessageBoxResult result)
	{
		// Both answers reset the map tiles. Cancel resets the window's creature data and clears
		// tagname but leaves IsCompleted false, so the action keeps waiting; confirmation
		// continues below.
		GameStage.currentMap.InitMapTiles(false);
		//취소시,
		if (result.resultType == MessageBoxResultType.Cancel)
		{
			spawnSelectedGUI.ResetCreatureData();
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ArcadeSelectFirstPair), 0f);
			tagname = string.Empty;
			return;	
		}
		InputController.instance.RemoveInputEventUser();
		
		EventGenerator.instance.RemoveArcadeSpawnActionEvent();
		ResetTileColors();
		spawnSelectedGUI.CloseWindow(); //스폰 선택 ui 닫기
		ArcadeDungeonManager.instance.IsGameStarted = true;
		IsCompleted = true;
		GameStage.instance.RegisterPlayerOnEvent();
	}



	/// <summary>
	/// Spawns into SpawnTiles at the given slot with no camera follow-up.
	/// </summary>
	private bool OnAutoPlacementSpawn(int index, InventoryCreatureData creatureData)
	{

		return DoSpawn(SpawnTiles[index], creatureData, index, moveCameraToNext:false);
	}

	/// <summary>
	/// The base class's area-based spawn does nothing here; spawning only happens through touches.
	/// </summary>
	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
	}
	private void ChangeTileColorUnableToSpawnTile()
	{
		// 스폰 불가능한 지역 "딱" 표시하기
		System.Collections.Generic.List<GameMapTile> tiles = GameStage.currentMap.unableToSpawnTiles;
		if (tiles == null || tiles.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < tiles.Count; ++i)
		{
			restoreColor.Add(tiles[i].tile.color);
			tiles[i].tile.color = ResourceManager.instance.touchSpawnColor;
		}
	}
	
	/// <summary>
	/// Restores each tile by index from restoreColor, then clears the map's own lists and drops
	/// restoreColor, so a later call finds nothing to restore.
	/// </summary>
	private void ResetTileColors()
	{
		System.Collections.Generic.List<GameMapTile> tiles = GameStage.currentMap.unableToSpawnTiles;
		if (tiles != null)
		{
			for (int i = 0; i < tiles.Count; ++i)
			{
				tiles[i].tile.color = restoreColor[i];
			}

			tiles.Clear();
			tiles = null;
		}

		if (restoreColor != null)
		{
			restoreColor.Clear();
			restoreColor = null;
		}

		// Tiles listed with a TileColorInfo get back the color stored in its currentColor.
		System.Collections.Generic.List<TileColorInfo> unableToSpawnTileProperty = GameStage.currentMap.unabltToSpawnCreatureProprty;
		if (unableToSpawnTileProperty != null)
		{
			for (int i = 0; i < unableToSpawnTileProperty.Count; ++i)
			{
				TileColorInfo info = unableToSpawnTileProperty[i];
				info.currentTileSprite.color = info.currentColor;
			}
			
			unableToSpawnTileProperty.Clear();
			unableToSpawnTileProperty = null;
		}
	}

	/// <summary>
	/// Ignores spawnTile and returns the stored direction at index.
	/// </summary>
	private DirectionType GetDirectionLookAtTile(GameMapTile spawnTile, int index)
	{
		return lookAtDirections[index];
	}




	
	/// <summary>
	/// The writer loops over the arrays' lengths while SelfSetupData reads exactly four of each, so
	/// the two match only while both arrays keep four entries.
	/// </summary>
	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();

		for (int i = 0; i < SpawnDirections.Length; ++i)
		{
			setupData += GameEventParser.StrdataSpliter(SpawnDirections[i].ToString());
		}

		for (int i = 0; i < ArcadespawnPoints.Length; ++i)
		{
			setupData += GameEventParser.StrdataSpliter(ArcadespawnPoints[i]); 
		}
		return setupData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int curStrIndex = base.SelfSetupData(datas);
				
		for (int i = 0; i < 4; ++i)
		{
			SpawnDirections[i] = GameEventParser.GetStrTypeInt(datas, curStrIndex++);
		}

		for (int i = 0; i < 4; ++i)
		{
			ArcadespawnPoints[i] = GameEventParser.GetStrDataCheck(datas, curStrIndex++);
		}

		return 0;

	}

	public override void OnSkipEventScript()
	{
	}

	void LoadPreposition()
	{
		string dgIDStr = string.Empty;
		string setDataFilePath = string.Empty;

		dgIDStr = DungeonManager.instance.curDungeon.dgId.ToString();

		setDataFilePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuildUserData, dgIDStr);

		// Returns early when no save exists for this dungeon, when the save is empty, or when its
		// first '|' field is not the current lord's ID.
		if(false == ES2.Exists(setDataFilePath))	return;

		string readData = ES2.Load<string>(setDataFilePath);

		if(string.IsNullOrEmpty(readData))	return;

		string[] splitBuf = readData.Split('|');

		string currentUserLordId = LordUserManager.instance.myLordData.lordID.ToString();

		if(false == splitBuf[0].Equals(currentUserLordId))	return;

	}
}
