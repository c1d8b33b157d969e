using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameStage : MonoBehaviour {
	#region event handler
	public delegate void OnLoadProgressHandler(float percent);
	public delegate void OnReadyGameHandler();
	public delegate void OnStartTurnHandler(GameCampType campType, int turnNo);
	public delegate void OnEndTurnHandler(GameCampType campType, int turnNo);
	public delegate void OnEndGameHandler();
	public delegate void OnRegisterMissionMemberHandler(StageObjectType stageObjectType, Character chr);	// Spawn된 캐릭터 리스트를 갱신하기 위한 핸들

	#endregion

	#region methods

	/// <summary>
	/// Builds a character, map object, item, lord or guild lorder of the given type, seats it on
	/// spawnPoint and registers it with the mission and trigger systems. Returns null when the type
	/// has no case here or the factory returns null, and nothing else is then set up.
	/// </summary>
	T CreateSpawningObject<T>(StageObjectType objectType, int dataId, GameMapTile spawnPoint, DirectionType direction, float scale, string tagName, bool isShowVfx, SpawnContainerAdditionalData specialSpawnData, InventoryCreatureData characterItem, bool isCallStartGame, bool[] isActiveEquip) where T : Character
	{
		Character createChr = null;
		switch(objectType) {
			case StageObjectType.Player:
			case StageObjectType.Monster:
			case StageObjectType.Npc:
			case StageObjectType.TutorialPlayer:
			case StageObjectType.NpcPlayer:
			case StageObjectType.NpcLordCharacter:
			case StageObjectType.PVPMonster:
			case StageObjectType.NightmareNPCPlayer:
				createChr = ResourceManager.CreateCharacter(typeof(T), dataId, specialSpawnData, isActiveEquip, characterItem);
				break;
			case StageObjectType.MapObject:
				createChr = ResourceManager.CreateMapObject(dataId);
				break;
			case StageObjectType.MapItem:
				createChr = ResourceManager.CreateMapItem(dataId);
				break;
			case StageObjectType.LordCharacter:
				createChr = ResourceManager.CreateLordCharacter(dataId);
				break;
			case StageObjectType.GuildLorder:
				createChr = ResourceManager.CreateGuildLoader(dataId);
				break;
			case StageObjectType.CrystalSkillPlayer:
				createChr = ResourceManager.CreateCrystalSkillPlayer();
				break;
		}

		if (createChr == null) {
			return null;
		}

		Transform tr = createChr.transform;
		Vector3 scale_ = tr.localScale;
		// The prefab's own localScale is read before reparenting, so the final scale is prefab
		// scale times the spawn scale, e.g. 1.2 * 0.5 = 0.6.
		tr.parent = spawnPoint.transform;
		tr.localPosition = Vector3.one;			// 이동, 크기 수정시, one 이 나음
		tr.localScale = scale_ * scale;			// 워프포인트 생성 크기도 같이 고려할 것
		// Runs after reparenting because the position and rotation resets are relative to the tile
		// the object now sits on.
		createChr.assets.ResetPositionOnTile();
		createChr.assets.ResetRotationOnTile(direction);

		createChr.gametag.Init(tagName);

		if (objectType == StageObjectType.Player || objectType == StageObjectType.Monster || objectType == StageObjectType.TutorialPlayer || objectType == StageObjectType.NightmareNPCPlayer || objectType == StageObjectType.PVPMonster || objectType == StageObjectType.MapObject || objectType == StageObjectType.MapItem)
			createChr.assets.CreateHud();	// 몬스터 상황창 추가. 상황창의 위치는 계산에 의존하니까 꼭 지정된 타일에 위치시키고 호출할 수 있도록 하자.
		// Each spawned object gets its own NGUI panel whose depth is the tile number, so objects
		// on higher-numbered tiles draw over lower ones.
		UIPanel panel = createChr.gameObject.AddComponent<UIPanel>();
		if(panel != null)
		{
			// Tile names are expected as prefix-number; every part after the first dash is joined,
			// so "Tile-12" gives depth 12 and "Tile-1-2" also gives 12. A name with no digits
			// after the dash makes int.Parse throw.
			string[] splitStr = createChr.assets.tile.name.Split('-');
			string finalString = string.Join(string.Empty, splitStr, 1, splitStr.Length-1);
			int tileNumber = int.Parse(finalString);
			panel.depth = tileNumber;
		}

		// 돌격출발점에서 캐릭터의 소환
		if (isShowVfx) {
			createChr.states.PushToBack<SpawnState>(createChr.OnExitState);//캐릭터스폰시 도착하기까지minDurationToReady에 적용받아서 세팅해줌.
		}

		// 스폰된 캐릭터의 크기를 계산해 놓는 것이 좋겠다. 연결된 타일에 의존해서 동등할 수 있는 타일에 세팅된 것이 아니라면, 지정된 크기로 계산해 놓도록 한다.
		createChr.spawningScale = scale;
		// Bounds are computed from spawningScale, so that field must be set first.
		createChr.CalculateBounds();

		// 캐릭터 외곽선 처리
		GameRule.CharacterOutlineOnOff( createChr.gameObject, (GameConfig.instance.optionGraphicQuality == 0) ? false : true, ResourceTemplate.MaterialMode.Game );

		// 진영에 따른 초기설정을 구분 (플레이어는 이벤트 구조상 GameEvent.cs 에서 처리)
		if (objectType == StageObjectType.MapItem) {
			createChr.OnDieEvent += OnUsingItem;
			createChr.OnDeadEvent += OnUsedMember;
		}
        
		if (isCallStartGame) {
			createChr.StartGame();
		}

		// 던전에 따른 점수기능 등록
		var dungeonType = (DungeonType)(DungeonManager.instance.curDungeon == null ? 0 : DungeonManager.instance.curDungeon.dgType);
		// In a guild raid players are never announced to mission listeners or triggers; in every
		// other dungeon all spawn types are.
		if(dungeonType == DungeonType.GuildRaid) {
			if( objectType != StageObjectType.Player ) {
				// The delegate is copied to a local before the null check so a listener removed
				// meanwhile cannot null it between check and call.
				OnRegisterMissionMemberHandler e = OnRegisterSpawnMemberEvent;
				if (e != null) {
					e(objectType, createChr);						// 소환된 캐릭터 정보를 보낸다.
				}
				EventGenerator.instance.UpdateTriggerRegisterCharacter(objectType, createChr);
				// Only boss-tagged spawns carry the guild raid score hooks; scoring for minions is
				// left to their own tags.
				if (createChr.gametag.IsContainName("Boss")) {		// 단일보스몬스터만 해당됨. 하위몬스터 죽을때마다 얻은 점수는 하위몬스터태그에서 처리
					createChr.OnGuildRaidScoreEvent += OnGuildRaidAddPoint;
					createChr.OnDieEvent += OnGuildRaidScoreDyingEvent;		//몬스터 사망했을때 점수처리해준다.
				}
			}
		} else {
			// World boss bosses get a score offset before the score hook; plain monsters get the
			// hook without an offset, and other non-boss types get none.
			if (dungeonType == DungeonType.WorldBoss && objectType != StageObjectType.Player) {
				if (createChr.gametag.IsContainName("Boss")) {										// 단일보스몬스터만 해당됨. 하위몬스터 죽을때마다 얻은 점수는 하위몬스터태그에서 처리
					createChr.SetWorldBossRaidScoreOffset();
					createChr.OnWorldBossRaidScoreEvent += OnWorldBossRaidAddPoint;
				} else if (objectType == StageObjectType.Monster) {
					createChr.OnWorldBossRaidScoreEvent += OnWorldBossRaidAddPoint;
				}
			}
			OnRegisterMissionMemberHandler e = OnRegisterSpawnMemberEvent;
			if (e != null) {
				e(objectType, createChr);						// 소환된 캐릭터 정보를 보낸다.
			}
			EventGenerator.instance.UpdateTriggerRegisterCharacter(objectType, createChr);
		}
		return createChr as T;
	}

	/// <summary>
	/// Completion callback for an asynchronous spawn; parameters are positional and their casts
	/// must match the order the caller packed them in: callback, its list, type as byte, tile,
	/// direction as int, scale, tag, vfx flag, start flag.
	/// </summary>
	private void OnCompleteCreatingSpawningObject(Character spawningObject, List<object> parameters) {
		GameDelegate.OnCompleteSpawningObjectHandler completeSpawningObject = parameters[0] as GameDelegate.OnCompleteSpawningObjectHandler;
		List<object>                                 parameterList         = parameters[1] as List<object>;
		StageObjectType                              objectType            = (StageObjectType)(byte)parameters[2];
		GameMapTile                                  spawnPoint            = parameters[3] as GameMapTile;
		DirectionType                                direction             = (DirectionType)(int)parameters[4];
		float                                        scale                 = (float)parameters[5];
		string                                       tagName               = (string)parameters[6];
		bool                                         isShowVfx             = (bool)parameters[7];
		bool                                         isCallStartGame       = (bool)parameters[8];

		// A null spawn still reaches the caller's callback below, so the caller must handle null.
		if (spawningObject != null) {
			Transform tr     = spawningObject.transform;
			Vector3   scale_ = tr.localScale;
			tr.parent        = spawnPoint.transform;
			tr.localPosition = Vector3.one; // 이동, 크기 수정시, one 이 나음
			tr.localScale    = scale_ * scale; // 워프포인트 생성 크기도 같이 고려할 것
			spawningObject.assets.ResetPositionOnTile();
			spawningObject.assets.ResetRotationOnTile(direction);

			spawningObject.gametag.Init(tagName);

			if (objectType == StageObjectType.Player || objectType == StageObjectType.Monster ||
				objectType == StageObjectType.TutorialPlayer || objectType == StageObjectType.NightmareNPCPlayer ||
				objectType == StageObjectType.PVPMonster ||
				objectType == StageObjectType.MapObject || objectType == StageObjectType.MapItem)
				spawningObject.assets.CreateHud(); // 몬스터 상황창 추가. 상황창의 위치는 계산에 의존하니까 꼭 지정된 타일에 위치시키고 호출할 수 있도록 하자.

			UIPanel panel = spawningObject.gameObject.AddComponent<UIPanel>();
			if (panel != null) {
				string[] splitStr   = spawningObject.assets.tile.name.Split('-');
				string   finalString = string.Join(string.Empty, splitStr, 1, splitStr.Length - 1);
				int      tileNumber  = int.Parse(finalString);
				panel.depth = tileNumber;
			}

			// 돌격출발점에서 캐릭터의 소환
			if (isShowVfx) {
				spawningObject.states.PushToBack<SpawnState>(spawningObject.OnExitState); //캐릭터스폰시 도착하기까지minDurationToReady에 적용받아서 세팅해줌.
			}

			// 스폰된 캐릭터의 크기를 계산해 놓는 것이 좋겠다. 연결된 타일에 의존해서 동등할 수 있는 타일에 세팅된 것이 아니라면, 지정된 크기로 계산해 놓도록 한다.
			spawningObject.spawningScale = scale;
			spawningObject.CalculateBounds();

			// 캐릭터 외곽선 처리
			GameRule.CharacterOutlineOnOff(spawningObject.gameObject, (GameConfig.instance.optionGraphicQuality == 0) ? false : true, ResourceTemplate.MaterialMode.Game);

			// 진영에 따른 초기설정을 구분 (플레이어는 이벤트 구조상 GameEvent.cs 에서 처리)
			if (objectType == StageObjectType.MapItem) {
				spawningObject.OnDieEvent += OnUsingItem;
				spawningObject.OnDeadEvent += OnUsedMember;
			}

			if (isCallStartGame) {
				spawningObject.StartGame();
			}

			// 던전에 따른 점수기능 등록
			var dungeonType = (DungeonType)(DungeonManager.instance.curDungeon == null ? 0 : DungeonManager.instance.curDungeon.dgType);
			if (dungeonType == DungeonType.GuildRaid) {
				if (objectType != StageObjectType.Player) {
					OnRegisterMissionMemberHandler e = OnRegisterSpawnMemberEvent;
					if (e != null) {
						e(objectType, spawningObject); // 소환된 캐릭터 정보를 보낸다.
					}
					EventGenerator.instance.UpdateTriggerRegisterCharacter(objectType, spawningObject);
					// Here the boss check is an exact tag match, while the synchronous path uses a
					// contains test; this path also adds no world boss scoring.
					if (spawningObject.gametag.IsEqualTagName("Boss")) {
						// 단일보스몬스터만 해당됨. 하위몬스터 죽을때마다 얻은 점수는 하위몬스터태그에서 처리
						spawningObject.OnGuildRaidScoreEvent += OnGuildRaidAddPoint;
						spawningObject.OnDieEvent += OnGuildRaidScoreDyingEvent; //몬스터 사망했을때 점수처리해준다.
					}
				}
			} else {
				OnRegisterMissionMemberHandler e = OnRegisterSpawnMemberEvent;
				if (e != null) {
					e(objectType, spawningObject); // 소환된 캐릭터 정보를 보낸다.
				}
				EventGenerator.instance.UpdateTriggerRegisterCharacter(objectType, spawningObject);
			}
		}
		if (completeSpawningObject != null) {
			completeSpawningObject(spawningObject, parameterList);
		}
	}

	/// <summary>
	/// True only for the stage types listed here.
	/// </summary>
	public bool IsEnableDungeonPassiveSkillStage()
	{
		if( stageType == GameStageType.GuildRaidDungeon || 
					stageType == GameStageType.NightMare || 
					stageType == GameStageType.TicketDungeon || 
					stageType == GameStageType.TowerOfGodEventDungeon || 
					stageType == GameStageType.Defense ) {
			return true;
		} else {
			return false;
		}
	}
	#endregion
}
