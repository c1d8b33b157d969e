/*
 * Lets the player place their team by touching map tiles, or by auto placement, through the
 * spawn-select window. On the first update the window is opened, OnDoSpawn and
 * OnAutoPlacementSpawn are subscribed to the event generator, and the map's unable-to-spawn tiles
 * are tinted. Each touch is checked against several tile rules and then handed to DoSpawn, which
 * spawns the window's current creature facing the boss or a configured tile. When the player
 * sequence reaches the window's maximum count, a confirm box is shown. Confirming restores the
 * tiles and completes the action, while cancelling leaves placement open. The RaidAttackTeam
 * tutorial gates touches by step and holds off completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchTeamSpawiningAction : SpawningAction
{
	//============================================================
	[SerializeField]
	string[] autoPlacementSpawnTiles = new string[6];		//스폰 타일의 위치를 텍스트로 저장
	[SerializeField]
	string lookAtTileInfo = string.Empty;		//스폰하면 바스라볼 타일의 정보

	// Spawn시 자동배치로 spawn 될 타일
	GameMapTile[] autoSpawnTiles = new GameMapTile[6];

	/// <summary>
	/// Overwritten on every spawn by GetDirectionLookAtTile, so the value set in SelfSetupData only
	/// matters until then.
	/// </summary>
	GameMapTile lookAtTile;

	// 소환물 정보
	public InventoryCreatureData spawnCharacterItem;

	/// <summary>
	/// Makes sure OpenSpawnUI runs only once, on the first update that gets past the tutorial wait.
	/// </summary>
	bool InitSetup;
	/// <summary>
	/// Set only when the confirm box is accepted; IsCompletable returns it once the tutorial flag
	/// is off.
	/// </summary>
	bool IsCompleted;
	SpawnSelectItemGUI spawnSelectedGUI;

	/// <summary>
	/// The default of 6 is replaced by the window's maxSpawnCount when the UI opens.
	/// </summary>
	int maxCharacterCount = 6;

	/// <summary>
	/// The player sequence, copied before each spawn; it drives tag fallback, message choice and
	/// the completion check.
	/// </summary>
	int sequenceCount;

	bool IsStartTutorial = false;
	bool IsActionCompletion = false;

	float tutorialDelytime = 0.0f;

	bool IsMessageShow;
	/// <summary>
	/// True from a touch spawn until ReleaseSpawnPause runs 0.5 s later; while it is true, further
	/// touches are rejected.
	/// </summary>
	bool IsSapwining;
	//============================================================

	//============================================================
	List<Color> restoreColor = new List<Color>();		// 타일 색 복구용

	public override void Start()
	{
		base.Start();

		_objectType = StageObjectType.Player;

		// The tutorial mode flag comes from the server tutorial request; when it is on,
		// SkipBattleTutorial(true) is also called.
		IsStartTutorial = TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.RaidAttackTeam, -1) == true ? true : false;
		if(IsStartTutorial == true)
		{
			tutorialDelytime = 0.0f;
			GameStage.instance.SkipBattleTutorial(true);
		}
	}

	protected override void UpdateAction()
	{
		if(IsStartTutorial == true)
		{
			tutorialDelytime += Time.deltaTime;
			// In the tutorial the UI opens only after 0.3 s have built up. The timer is then
			// clamped to 0.3, so every later frame passes straight through and resets tutorial
			// step 5 to 0.
			if (tutorialDelytime < 0.3f) return;
			tutorialDelytime = 0.3f;
			if (spawnSelectedGUI != null && spawnSelectedGUI.tutorialStep == 5) spawnSelectedGUI.tutorialStep = 0;
		}

		if(InitSetup == false)
		{
			InitSetup = true;
			OpenSpawnUI();
		}
	}

	// 스폰 관련 UI 오픈
	void OpenSpawnUI()
	{
		// Input users and old touch-spawn handlers are cleared before subscribing, so a handler is
		// never attached twice.
		InputController.instance.RemoveInputEventUser();
		InputController.instance.InitInpuControllerBattleUser();

		EventGenerator.instance.RemoveTouchTileSpawnActionEvent();

		EventGenerator.instance.OnTouchTileSpawnEvent += OnDoSpawn;
		EventGenerator.instance.OnAutoPlacementToSpawn += OnAutoPlacementSpawn;

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SpawnSelectItemGUI);

		spawnSelectedGUI = GUIManager.instance.GetWindow(WindowType.SpawnSelectItemGUI) as SpawnSelectItemGUI;

		spawnSelectedGUI.CreateSelectIcon();
		spawnSelectedGUI.OpenWindow();

		// Read after the window is created, since the cap comes from the window.
		maxCharacterCount = spawnSelectedGUI.maxSpawnCount;

		// This fills restoreColor, which ResetTileColors later depends on to put the colors back.
		ChangeTileColorUnableToSpawnTile();

		if (IsStartTutorial == true)
		{
			AutoGridBoxGUI autoGridBox = GUIManager.instance.tutorialGUIManager.autoGridBox.GetComponent<AutoGridBoxGUI>();
			autoGridBox.UpdateGridBox(AutoGridBoxType.SpwnSelectGUI, spawnSelectedGUI.transform);

			spawnSelectedGUI.tutorialStep = 2;
		}

		if(IsStartTutorial == false)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadyFirstSpawn), 0.8f);
		}
	}

	//============================================================
	protected override bool IsCompletable()
	{
		// While the tutorial runs, the action never completes; OnCompletedAction and
		// OnSkipEventScript clear this flag.
		if(IsStartTutorial == true)
		{
			return false;
		}

		if(IsCompleted == true)
		{
			return true;
		}

		return false;
	}

	//============================================================
	protected override void DoComplete()
	{
		if (spawnSelectedGUI != null)
		{
			UtilFunc.Destroy(spawnSelectedGUI.gameObject);
		}
	}

	// mapTile에 스폰
	bool OnDoSpawn(GameMapTile mapTile)
	{
		if(IsStartTutorial == true)
		{
			// During the tutorial, touches are accepted only on tutorial steps 1 and 3.
			if(spawnSelectedGUI.tutorialStep != 1 && spawnSelectedGUI.tutorialStep != 3)
			{
				return false;
			}
		}

		// Rejects a touch while an earlier touch spawn is still paused or while auto placement is
		// running.
		if (IsSapwining == true || spawnSelectedGUI.IsAutoPlaceSpawning == true)
		{
			return false;
		}

		if (mapTile == null)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.NoTile));
			return false;
		}
		// Only tiles in row indexY 2 accept a touch spawn; for example, a tile at indexY 3 shows
		// the DisableSpawn message.
		if (mapTile.indexY != 2)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.DisableSpawn));
			return false;
		}
		if (mapTile.decorationCount > 0)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.HasDecoration));
			return false;
		}
		if (mapTile.IsPropUnableToSpawn == true)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.CanNotSpawn));
			return false;
		}

		Character character = spawnSelectedGUI.GetSpawningCurrentMember();
		InventoryCreatureData data = spawnSelectedGUI.GetCreatureData();

		if (character == null || data == null)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ErrorSpawnCharacter));
			return false;
		}

		// A non-movable tile is rejected silently, with no HUD message, unlike the checks above.
		if (mapTile.IsMovableTile(character, true) == false)
		{
			return false;
		}

		if(IsStartTutorial == true)
		{
			// Step 1 moves on to step 2; step 3 spawns without changing the step.
			if(spawnSelectedGUI.tutorialStep == 1)
			{
				spawnSelectedGUI.tutorialStep = 2;
			}
			return DoSpawn(mapTile, data);
		}
		
		return DoSpawn(mapTile, data);
	}

	//============================================================
	bool DoSpawn(GameMapTile pointTile, InventoryCreatureData creatureData)
	{
		if (pointTile == null) return false;

		actualSpawnPoint = pointTile;

		// The occupied-tile check applies only to touch spawns; auto placement skips it.
		if (actualSpawnPoint.HasCharacterIgnoreItem && spawnSelectedGUI.IsAutoPlaceSpawning == false)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.HasSomethingOnTile));
			return false;
		}

		// Touch spawns pause further touches; both exits below start ReleaseSpawnPause to undo
		// this.
		if (spawnSelectedGUI.IsAutoPlaceSpawning == false)
		{
			SpawnPause(true);
		}

		DirectionType directionType = GetDirectionLookAtTile(pointTile);

		if(GameStage.instance != null)
		{
			// The sequence is read before spawning, so it counts the members already placed at
			// that point.
			sequenceCount = GameStage.instance.playerSequence;
		}

		string memberTag = tagname;
		// The tag is chosen in this order: mercenaries get a fixed tag, otherwise tagname is used,
		// and if that is empty the sequence number is used (for example "3").
		if(spawnSelectedGUI.IsMercenaryCreature(creatureData) == true)
		{
			memberTag = "MercenaryTag";
		}

		if (string.IsNullOrEmpty(memberTag))
		{
			// -> to sequence
			memberTag = sequenceCount.ToString();
		}

		CreatureOption option = CreatureOptionManager.instance.GetCreatureOption(creatureData.dataId);
		bool[] isShowSoulGear = option.isShowSoulGear;
		Character chr = GameStage.instance.SpawnObject(_objectType, creatureData.dataId, actualSpawnPoint, directionType, spawnScale, memberTag, true, specialSpawnData, creatureData, false, isShowSoulGear, true);

		if(chr != null && chr.gameObject != null)
		{
			string name = chr.gameObject.name;

			if(string.IsNullOrEmpty(name) == false)
			{
				// The running member index is appended to make GameObject names distinct; a name X
				// with index 2 becomes X2, and the index then advances.
				chr.gameObject.name = name + GameStage.instance.membernameindex.ToString();
				GameStage.instance.membernameindex++;
			}
		}

		if (spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(actualSpawnPoint, 0.0f, 0.0f, false);
		}
		else if (spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && cameraPosition)
		{
			GameCamera.MoveTo(cameraPosition, 0.0f, 0.0f, false);
		}

		spawnSelectedGUI.SpawnAction();

		// When the team is full, the next-spawn messages are skipped and only the pause release
		// remains.
		if(CheckCompletedSpawning() == true)
		{
			if (spawnSelectedGUI.IsAutoPlaceSpawning == false)
			{
				StartCoroutine(ReleaseSpawnPause());
			}
			return true;
		}

		// seqCount is the one-based number of the spawn just made. For example, sequenceCount 0
		// gives 1, which shows the second-spawn prompt. Only values 1 to 4 show a message.
		int seqCount = sequenceCount + 1;

		GameGUI gameGUI = GUIManager.instance.uiGameGUI;

		if (gameGUI.isOpened == true)
		{
			if (spawnSelectedGUI.IsAutoPlaceSpawning == false)
			{
				// If the next member is a mercenary, the sixth-spawn prompt is shown instead of
				// the numbered one.
				InventoryCreatureData nextMember = spawnSelectedGUI.GetSpawningNextMemeber();
				if(nextMember != null && spawnSelectedGUI.IsMercenaryCreature(nextMember) == true)
				{
					gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadySixthSpawn), 0.5f);
				}
				else
				{
					switch (seqCount)
					{
						case 1:
							gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadySecSpawn), 0.5f);
							break;
						case 2:
							gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadyThirdSpawm), 0.5f);
							break;
						case 3:
							gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadyFourthSpawn), 0.5f);
							break;
						case 4:
							gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetSpawnEventString(SpawnEventMessage.ReadyFifthSpawn), 0.5f);
							break;
					}
				}
			}

			if(memberTag.Equals("MercenaryTag") == true)
			{
				// After a mercenary spawn, an empty message with a 0.01 s duration is shown.
				gameGUI.ShowSystemMessageOnHUD(string.Empty, 0.01f);
			}
		}

		if (spawnSelectedGUI.IsAutoPlaceSpawning == false)
		{
			StartCoroutine(ReleaseSpawnPause());
		}

		return true;
	}

	//============================================================
	void SpawnPause(bool IsPause)
	{
		IsSapwining = IsPause;
		spawnSelectedGUI.IsAutoSpawnPause = IsPause;
	}

	IEnumerator ReleaseSpawnPause()
	{
		yield return new WaitForSeconds(0.5f);
		SpawnPause(false);
	}

	//============================================================
	bool CheckCompletedSpawning()
	{
		// Completion is reached when sequenceCount + 1 reaches the cap; for example, with a cap of
		// 6 this happens when sequenceCount is 5.
		if(sequenceCount + 1 >= maxCharacterCount)
		{
			if(IsStartTutorial == true)
			{
				spawnSelectedGUI.tutorialStep = 4;
			}
			// The input breaker stays open until OpenAlramBox closes it, after
			// GuildRaidSpawnAlramBoxOpenTime seconds.
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
			StartCoroutine(OpenAlramBox());
			return true;
		}
		return false;
	}

	//============================================================
	IEnumerator OpenAlramBox()
	{
		yield return new WaitForSeconds(GameRule.instance.GuildRaidSpawnAlramBoxOpenTime);

		GUIManager.instance.CloseWindow(WindowType.InputBreaker);

		string title = StringTableManager.instance.GuildBattleText(GuildBattleStringMessage.SpawnMessageBoxTitle);
		string message = StringTableManager.instance.GuildBattleText(GuildBattleStringMessage.SpawnMessageBoxMessage);

		AlarmManager.instance.AlarmClientMessageSelectType(title, message, OnCompletedAction, false);
	}

	//============================================================
	void OnCompletedAction(MessageBoxResult result)
	{
		IsStartTutorial = false;
		// The tutorial flag and the map tiles are reset for both answers.
		GameStage.currentMap.InitMapTiles(false);

		// On Cancel the window and its handlers stay in place and IsCompleted stays false.
		// Clearing tagname makes later spawns fall back to sequence-number tags.
		if (result.resultType == MessageBoxResultType.Cancel)
		{
			spawnSelectedGUI.InitTutorial();
			tagname = string.Empty;
			return;
		}

		// On confirm the handlers are removed, colors are restored and the window closes; setting
		// IsCompleted lets IsCompletable return true.
		InputController.instance.RemoveInputEventUser();
		EventGenerator.instance.RemoveTouchTileSpawnActionEvent();

		ResetTileColors();

		spawnSelectedGUI.CloseWindow();
		IsCompleted = true;
		GameStage.instance.RegisterPlayerOnEvent();
	}
	//============================================================
	bool OnAutoPlacementSpawn(int index, InventoryCreatureData creatureData)
	{
		// The index goes straight into the six-entry name array. A name that matches no tile gives
		// null, and DoSpawn then returns false.
		GameMapTile mapTile = GameStage.currentMap.FindTileWithText(autoPlacementSpawnTiles[index]);
		return DoSpawn(mapTile, creatureData);
	}

	//============================================================
	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// 여기서 할거 없음.
	}
	//============================================================

	void ChangeTileColorUnableToSpawnTile()
	{
		List<GameMapTile> unableToStpawns = GameStage.currentMap.unableToSpawnTiles;
		// A null or empty list tints nothing and leaves restoreColor empty.
		if (unableToStpawns == null || unableToStpawns.Count <= 0) return;

		for (int i = 0; i < unableToStpawns.Count; i++)
		{
			restoreColor.Add(unableToStpawns[i].tile.color);
			unableToStpawns[i].tile.color = ResourceManager.instance.touchSpawnColor;
		}
	}

	void ResetTileColors()
	{
		// Each tile gets back the color saved at the same index, and the map's list is then
		// cleared. Saved sprite colors in unabltToSpawnCreatureProprty are restored and cleared
		// the same way.
		List<GameMapTile> temp = GameStage.currentMap.unableToSpawnTiles;
		if(temp != null)
		{
			for(int i=0; i<temp.Count; ++i)
			{
				temp[i].tile.color = restoreColor[i];
			}
			temp.Clear();
			temp = null;
		}

		if(restoreColor != null)
		{
			restoreColor.Clear();
			restoreColor = null;
		}

		List<TileColorInfo> temp2 = GameStage.currentMap.unabltToSpawnCreatureProprty;
		if(temp2 != null)
		{
			for(int i=0; i<temp2.Count; ++i)
			{
				TileColorInfo colorInfo = temp2[i];
				colorInfo.currentTileSprite.color = colorInfo.currentColor;
			}
			temp2.Clear();
			temp2 = null;
		}
	}
	//============================================================

	// 타일의 방향을 구한다.
	//============================================================
	DirectionType GetDirectionLookAtTile(GameMapTile spawnTile)
	{
		bool hasTile = false;

		Camp campInfo = GameStage.instance.opponentCamp;
		// The first opponent tagged Boss sets the look-at tile. If there is none, the tile named
		// by lookAtTileInfo is used, and if that is missing too, the spawn faces Back.
		foreach (Character chr in campInfo)
		{
			if (chr.gametag.IsEqualTagName("Boss") == true)
			{
				lookAtTile = chr.assets.tile;
				hasTile = true;
				break;
			}
		}

		if (hasTile == false)
		{
			lookAtTile = GameStage.currentMap.FindTileWithText(lookAtTileInfo);
		}

		if (lookAtTile == null)
		{
			return DirectionType.Back;
		}

		// The direction is taken from the look-at tile's FindDirectionType for the spawn tile.
		return lookAtTile.FindDirectionType(spawnTile);
	}

	//============================================================
	// To Server
	//============================================================
	public override string ExtractionSetupDataToStr()
	{
		string str = base.ExtractionSetupDataToStr();

		// Exactly six tile names are written, followed by the look-at name, in the order
		// SelfSetupData reads them.
		for (int i=0; i<6; ++i)
		{
			str += GameEventParser.StrdataSpliter(autoPlacementSpawnTiles[i]);
		}

		str += GameEventParser.StrdataSpliter(lookAtTileInfo);

		return str; 
	}

	public override int SelfSetupData(params string[] datas)
	{
		int idx = base.SelfSetupData(datas);

		// Each name is resolved to a tile right away, so GameStage.currentMap must already be
		// loaded when this runs.
		for (int i = 0; i < 6; ++i)
		{
			autoPlacementSpawnTiles[i] = GameEventParser.GetStrDataCheck(datas, idx++);
			autoSpawnTiles[i] = GameStage.currentMap.FindTileWithText(autoPlacementSpawnTiles[i]);
		}

		lookAtTileInfo = GameEventParser.GetStrDataCheck(datas, idx++);
		lookAtTile = GameStage.currentMap.FindTileWithText(lookAtTileInfo);

		return 0;
	}

	//============================================================
	public override void OnSkipEventScript()
	{
		// Skipping ends tutorial mode, resets the window's tutorial if it is mid-step, and reports
		// step 0 to the server.
		IsStartTutorial = false;

		if(spawnSelectedGUI != null)
		{
			if(spawnSelectedGUI.tutorialStep != 0)
			{
				spawnSelectedGUI.tutorialStep = 0;
				spawnSelectedGUI.InitTutorial();
			}
		}
		
		NetworkManager.instance.SendTutorialStep(TutorialNumbering.RaidAttackTeam, 0L, 0L);
	}

	/// <summary>
	/// Reads a saved '|'-separated string for the current dungeon id: the lord ID followed by one
	/// tile name per slot. The saved names replace autoPlacementSpawnTiles only if the first part
	/// equals the player's own lord ID and the count is exactly 7 parts (six slots plus one).
	/// </summary>
	void LoadPreposition()
	{
		string skey = string.Empty;
		string filePath = string.Empty;

		skey = DungeonManager.instance.curDungeon.dgId.ToString();

		filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuildUserData, skey);
		if (!ES2.Exists(filePath)) return;

		string saveData = ES2.Load<string>(filePath);
		if (string.IsNullOrEmpty(saveData)) return;

		string[] splitStr = saveData.Split('|');
		string lord = LordUserManager.instance.myLordData.lordID.ToString();

		if (!splitStr[0].Equals(lord)) return;
		if (autoPlacementSpawnTiles.Length + 1 != splitStr.Length) return;

		for (int i = 0; i < autoPlacementSpawnTiles.Length; ++i)
		{
			autoPlacementSpawnTiles[i] = splitStr[i + 1];
		}
	}
}
