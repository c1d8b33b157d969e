/*
 * Carries out skill effects on the stage grid and manages the stage lifecycle around waves, turns
 * and game end. Skill helpers turn a skill's range type and range into grid points through
 * AIManager.GetTypeTiles, look each point up in currentMap in [Y, Z, X] order, and filter by tile
 * state and the skill's IsAffectableRange before changing terrain, spawning objects or returning
 * targets. Tiles whose terrain is changed are recorded in currentMap.TypeChangedTiles, and
 * IEPostProcessWave reverts and empties that list when a wave ends. Wave flow runs SetupWave for
 * the win condition, PostProcessWave for cleanup and result sending, then ResetTurn for
 * repositioning and turn restart. Dropped-out characters wait in dropOutCharacterList until
 * DestoryDropOutObject destroys them, and DestroyStage tears down the singleton and its battle
 * managers.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

public partial class GameStage : MonoBehaviour {
  //#! 지형 변경 실제 지형속성 변경
  public void ChangeTileType(Character caster, Skill castSkill, GameMapTile castTargetTile, int ChangeMovingType) {
    RangeType rangeType = (RangeType)castSkill.data.skillEffectRangeType;

    // A centre type of 0 centres the area on the caster's own tile; reassigning castTargetTile
    // also makes the later IsAffectableRange and IsEqualTile checks use the caster tile.
    if (AIManager.instance.GetCenterAttackType(rangeType) == 0) {
      castTargetTile = caster.assets.tile;
    }

    var skillRange = castSkill.GetSkillEffectRange();
    var pathPoint = new PathPoint {
      X = castTargetTile.indexX, Y = castTargetTile.indexY, Z = castTargetTile.indexZ
    };
    // A null list means the range produced no area, so no tile is changed.
    BetterList<PathPoint> tileList = AIManager.instance.GetTypeTiles(rangeType, skillRange, pathPoint, findTileOptions.OnlyEnableTileRange);
    if (tileList == null) {
      return;
    }

    // 변경하려는 지형 이름.
    string sTileName = GameMapTile.GetTileNameByMoveType((MovingType)ChangeMovingType);
    // Returning here, before the loop, keeps a moving type with no tile name from changing any
    // tile.
    if (sTileName == null) {
      return;
    }

    // 스킬 범위 탐색후 해당 타일들에 설정
    for (int i = 0; i < tileList.size; i++) {
      // currentMap is indexed as [Y, Z, X], so the PathPoint fields must be passed in that order,
      // not X, Y, Z.
      GameMapTile tile = currentMap[tileList[i].Y, tileList[i].Z, tileList[i].X];

      if (tile == null || tile.tile == null) {
        continue;
      }

      // Only tiles that report both IsPropsMoving and IsEnableToChaneTile are changed; every other
      // tile in the area stays as it is.
      if (tile.IsPropsMoving && tile.IsEnableToChaneTile()) {
        if (!castSkill.IsAffectableRange(caster, castTargetTile, tile)) {
          continue;
        }

        // The centre tile is skipped only for Piercing1; result starts true and only that case
        // clears it, so every other range type changes the centre tile too.
        if (castTargetTile.IsEqualTile(tile)) {
          bool result = true;

          RangeType type = (RangeType)castSkill.data.skillEffectRangeType;
          switch (type) {
            case RangeType.Piercing1:
              result = false;
              break;
          }

          if (!result) {
            continue;
          }
        }

        // For a tile name "Name" this yields "Tile_Name_01_01", and "Tile_Name_01" in the deep
        // water case below.
        string tileResPath = string.Format("Tile_{0}_01_01", sTileName);
        // Deep water (tile 10) uses a resource name with one fewer "_01" suffix than every other
        // moving type.
        if ((MovingType)ChangeMovingType == MovingType.DeepWater) {
          tileResPath = string.Format("Tile_{0}_01", sTileName);
        }

        // The tile is given the skill's turnEnd plus one and the caster; a turnEnd of 2 passes 3.
        tile.ChangeTileMovingType((MovingType)ChangeMovingType, tileResPath,
                                  castSkill.data.turnEnd + 1, caster);
        // The Exists check keeps the list free of duplicates, so a tile hit by two casts is
        // reverted only once when the wave ends.
        if (
          !currentMap.TypeChangedTiles.Exists(delegate(GameMapTile e) {
                                                return e == tile;
                                              })) {
          currentMap.TypeChangedTiles.Add(tile);
        }
      }
    }
  }

  /// <summary>
  /// Returns the skill's area around destTile, gathered with the ByCharacter option and then
  /// filtered; null means there is no destination or no area. The list returned by GetTypeTiles is
  /// edited in place, not copied.
  /// </summary>
  public BetterList<PathPoint> GetTargetTileList(Character caster, Skill castSkill, GameMapTile destTile) {
    if (destTile == null) {
      return null;
    }

    BetterList<PathPoint> tileList;

    var skillRange = castSkill.GetSkillEffectRange();
    bool isTargetAlly = castSkill.IsTargetTypeAlly();
    var rangeType = (RangeType)castSkill.data.skillEffectRangeType;
    var pathPoint = new PathPoint();
    pathPoint.X = destTile.indexX;
    pathPoint.Y = destTile.indexY;
    pathPoint.Z = destTile.indexZ;
    tileList = AIManager.instance.GetTypeTiles(rangeType, skillRange, pathPoint, findTileOptions.ByCharacter);
    if (tileList == null) {
      return null;
    }


    // Walking backwards lets RemoveAt drop an entry without shifting the entries not yet visited.
    for (int i = tileList.size - 1; i >= 0; i--) {
      PathPoint pp = tileList[i];
      GameMapTile tile = currentMap[pp.Y, pp.Z, pp.X];

      if (tile == null || tile.tile == null) {
        tileList.RemoveAt(i);
        continue;
      }

      // Points outside the map and points the skill cannot affect from destTile are dropped, so
      // what remains is the list of tiles the skill actually reaches.
      if (!castSkill.IsAffectableRange(caster, destTile, tile)) {
        tileList.RemoveAt(i);
        continue;
      }
    }


    return tileList;
  }

  //#! 특정 범위에 SpawnObject 소환
  public void SummonObjectToTargetAround(Character caster, Skill castSkill,
                                         GameMapTile castTargetTile, int spawnObjectGroup) {
    // A random value in [0, 1] and the skill level pick one object record from the spawn group;
    // with no matching record nothing is spawned.
    var rand = GameRule.RandomRangeByFSR(0F, 1F);
    MapObjectData objectData = MapObjectDataManager.instance.GetRandomMapObjectData(spawnObjectGroup, castSkill.level, rand);
    if (objectData == null) {
      return;
    }

    // An objectType of 0 spawns a map object, and any other value spawns a map item.
    var stageObjectType = objectData.objectType == 0 ? StageObjectType.MapObject : StageObjectType.MapItem;
    var objectId = objectData.objectId;

    var skillRangeType = (RangeType)castSkill.data.skillEffectRangeType;
    var skillRange = castSkill.GetSkillEffectRange();
    var pathPoint = new PathPoint {
      X = castTargetTile.indexX, Y = castTargetTile.indexY, Z = castTargetTile.indexZ
    };
    BetterList<PathPoint> tileList = AIManager.instance.GetTypeTiles(skillRangeType, skillRange, pathPoint, findTileOptions.OnlyEnableTileRange);
    if (tileList == null) {
      return;
    }

    var spawnableTiles = new List<GameMapTile>(tileList.size);
    // Starting at 1 leaves the first point of tileList out of the spawn candidates.
    for (var i = 1; i < tileList.size; ++i) {
      var tile = currentMap[tileList[i].Y, tileList[i].Z, tileList[i].X];

      if (tile == null || tile.tile == null) {
        continue;
      }

      if (tile.IsPropsMoving && tile.IsEnableToSpawn()) {
        spawnableTiles.Add(tile);
      }
    }

    if (spawnableTiles.Count == 0) {
      return;
    }

    // One candidate is chosen at random; with three candidates the index is drawn with bounds 0
    // and 3.
    var spawnTile = spawnableTiles[GameRule.RandomRangeByFSR(0, spawnableTiles.Count)];
    var spawnDirection = DirectionType.FrontRight;
    instance.SpawnObject(stageObjectType, objectId, spawnTile,
                         spawnDirection, 1F, string.Empty, true, null, null, false);
  }

  /// <summary>
  /// Spawns the object with the given data id on the given tile, facing FrontRight; returns null
  /// when the id has no data, otherwise whatever SpawnObject returns.
  /// </summary>
  public Character SummonMapObjToTargetPosition(GameMapTile spawnPoint, int spawnObjectDataId) {
    MapObjectData objectData = MapObjectDataManager.GetData(spawnObjectDataId);
    if (objectData == null) {
      return null;
    }

    var stageObjectType = objectData.objectType == 0 ? StageObjectType.MapObject : StageObjectType.MapItem;

    var spawnDirection = DirectionType.FrontRight;
    return instance.SpawnObject(stageObjectType, spawnObjectDataId, spawnPoint, spawnDirection);
  }


  /// <summary>
  /// Finds the tile the castee moves to. The angle between two grid points is reduced by 45, cut to
  /// a multiple of 45 and wrapped into [0, 360); dividing by 45 then gives the DirectionType. Move
  /// types other than Rush, BackStep, Pull and Push leave the angle at 0, so they use direction 0.
  /// </summary>
  public GameMapTile GetSkillMoveDestTile(Character caster, Character castee,
                                          Skill castSkill, GameMapTile castTargetTile,
                                          SkillMoveType skillMoveType, int skillMoveRange) {
    GameMapTile orgTile = caster.assets.tile;
    GameMapTile targetTile = castee.assets.tile;
    float angle = 0F;
    if (skillMoveType == SkillMoveType.Rush) {
      angle = UtilFunc.GetAngle(new Vector2(castTargetTile.indexX, castTargetTile.indexZ),
                                new Vector2(orgTile.indexX, orgTile.indexZ)) - 45F;

      // The int cast truncates toward zero: an angle of 100 becomes 55, then 45, which is
      // direction 1. An angle of -100 becomes -145, then -135, and wraps to 225, which is
      // direction 5.
      angle = (int)(angle / 45F) * 45F;
      angle = angle >= 0F ? angle : 360F + angle;
    } else {
      if (skillMoveType == SkillMoveType.BackStep) {
        angle = UtilFunc.GetAngle(new Vector2(castTargetTile.indexX, castTargetTile.indexZ),
                                  new Vector2(orgTile.indexX, orgTile.indexZ)) - 45F;

        // Subtracting 180 reverses the Rush direction: 55 becomes 45, then -135, which wraps to
        // 225.
        angle = (int)(angle / 45F) * 45F - 180F;
        angle = angle >= 0F ? angle : 360F + angle;
      } else {
        RangeType type = (RangeType)castSkill.data.skillEffectRangeType;
        switch (type) {
          case RangeType.Cross:
          case RangeType.Cross_Self:
          case RangeType.Bearing:
          case RangeType.Bearing_Self:
          case RangeType.XCross:
          case RangeType.XCross_Self:
            // For cross, bearing and x-cross range types, the direction is measured toward the
            // castee's tile instead of the cast target tile.
            castTargetTile = targetTile;
            break;
        }

        if (skillMoveType == SkillMoveType.Pull) {
          // The larger of the Z and X gaps, minus one, is how many tiles lie between caster and
          // target. With the caster at (0,0) and the target at (3,1) this is 2, so a pull range of
          // 5 is clamped to 2 and the target stops next to the caster.
          int distance =
            Mathf.Max(
                      Mathf.Abs(targetTile.indexZ - orgTile.indexZ),
                      Mathf.Abs(targetTile.indexX - orgTile.indexX)) - 1;

          if (skillMoveRange > distance) {
            skillMoveRange = distance;
          }

          // For Pull the vector runs from the caster to the target. Push, Rush and BackStep
          // run it from the target to the caster, which flips the direction.
          angle = UtilFunc.GetAngle(new Vector2(orgTile.indexX, orgTile.indexZ),
                                    new Vector2(castTargetTile.indexX, castTargetTile.indexZ)) - 45F;

          angle = (int)(angle / 45F) * 45F;
          angle = angle >= 0F ? angle : 360F + angle;
        } else {
          if (skillMoveType == SkillMoveType.Push) {
            angle = UtilFunc.GetAngle(new Vector2(castTargetTile.indexX, castTargetTile.indexZ),
                                      new Vector2(orgTile.indexX, orgTile.indexZ)) - 45F;

            angle = (int)(angle / 45F) * 45F;
            angle = angle >= 0F ? angle : 360F + angle;
          }
        }
      }
    }

    var direction = (DirectionType)(int)(angle / 45F);
    // The search runs from the farthest step down to 1 and returns the first empty tile the castee
    // can move onto. Tiles off the map, occupied or not movable are skipped rather than ending the
    // search, and the tiles between are not checked: with range 3, if step 3 is blocked and step 2
    // is free, step 2 is returned.
    for (int i = skillMoveRange; i > 0; i--) {
      GameMapTile curTile = GetDirectionFarTile(targetTile, direction, i);

      if (curTile == null || curTile.tile == null) {
        continue;
      }

      if (curTile.character == null) {
        if (curTile.IsMovableTile(castee, false)) {
          return curTile;
        }
      }
    }

    // When no step qualifies, or skillMoveRange is 0 or less, the castee stays on its own tile.
    return targetTile;
  }

  //#! distance 만큼 direction 에 위치한 타일을 갖고옴
  private GameMapTile GetDirectionFarTile(GameMapTile tile, DirectionType direction, int distance) {
    var pathPoint = new PathPoint();
    pathPoint.Y = tile.indexY;
    pathPoint.Z = tile.indexZ;
    pathPoint.X = tile.indexX;

    switch (direction) {
      case DirectionType.Front:
        pathPoint.Z = tile.indexZ - distance;
        pathPoint.X = tile.indexX - distance;
        break;
      case DirectionType.FrontRight:
        pathPoint.Z = tile.indexZ - distance;
        pathPoint.X = tile.indexX;
        break;
      case DirectionType.Right:
        pathPoint.Z = tile.indexZ - distance;
        pathPoint.X = tile.indexX + distance;
        break;
      case DirectionType.BackRight:
        pathPoint.Z = tile.indexZ;
        pathPoint.X = tile.indexX + distance;
        break;
      case DirectionType.Back:
        pathPoint.Z = tile.indexZ + distance;
        pathPoint.X = tile.indexX + distance;
        break;
      case DirectionType.BackLeft:
        pathPoint.Z = tile.indexZ + distance;
        pathPoint.X = tile.indexX;
        break;
      case DirectionType.Left:
        pathPoint.Z = tile.indexZ + distance;
        pathPoint.X = tile.indexX - distance;
        break;
      case DirectionType.FrontLeft:
        pathPoint.Z = tile.indexZ;
        pathPoint.X = tile.indexX - distance;
        break;
    }

    if (pathPoint.Z < 0 || pathPoint.Z > currentMap.mapLength - 1) {
      return null;
    }

    if (pathPoint.X < 0 || pathPoint.X > currentMap.mapWidth - 1) {
      return null;
    }

    return currentMap[pathPoint.Y, pathPoint.Z, pathPoint.X];
  }

  /// <summary>
  /// Each frame eases the camera's orthographic size toward 1.45 with iTween.FloatUpdate at speed
  /// 1.5, and ends once the size is within 0.001 of the target.
  /// </summary>
  private IEnumerator IeWorldBossCamera() {
    GameCamera cam = GameCamera.instance;

    while (true) {
      cam.SetOrthoSize(iTween.FloatUpdate(cam.orthoSize, 1.45F, 1.5F));

      if (cam.orthoSize >= 1.449F && cam.orthoSize <= 1.451F) {
        break;
      }

      yield return null;
    }
  }

  /// <summary>
  /// Same easing as IeWorldBossCamera, but with a target size of 1.75 and a 0.001 tolerance around
  /// it.
  /// </summary>
  private IEnumerator IeGuildRaidCamera() {
    GameCamera cam = GameCamera.instance;

    while (true) {
      cam.SetOrthoSize(iTween.FloatUpdate(cam.orthoSize, 1.75F, 1.5F));

      if (cam.orthoSize >= 1.749F && cam.orthoSize <= 1.751F) {
        break;
      }

      yield return null;
    }
  }

  /// <summary>
  /// Clears the player camp and the resurrection slots before players are placed again.
  /// </summary>
  public void InitPlayerSpawnPlacement() {
    if (playerCamp.Count <= 0) {
      return;
    }

    _playerSequence = 0;
    // The members are copied into an array first because RemoveMember changes playerCamp while the
    // removal loop runs.
    var members = new Character[playerCamp.Count];
    for (int i = 0; i < playerCamp.Count; i++) {
      members[i] = playerCamp[i];
    }

    for (int i = 0; i < members.Length; i++) {
      // Unsubscribing before removal keeps OnDieEventPlayer from firing for members being cleared
      // out.
      members[i].OnDeadEvent -= OnDieEventPlayer;
      members[i].InstantlyDestroyEffect();
      playerCamp.RemoveMember(members[i], true);
    }

    _resurrectablePlayerCount = 0;
    // Every slot goes back to its empty defaults: a dataId of -1, no tile, Back facing, scale 1
    // and no tag or item.
    for (var i = 0; i < _resurrectablePlayers.Length; ++i) {
      _resurrectablePlayers[i].dataId = -1;
      _resurrectablePlayers[i].spawnTile = null;
      _resurrectablePlayers[i].directionType = DirectionType.Back;
      _resurrectablePlayers[i].spawningScale = 1F;
      _resurrectablePlayers[i].tagName = string.Empty;
      _resurrectablePlayers[i].creatureItemData = null;
    }

    DestoryDropOutObject();
  }

  public void RegisterPlayerOnEvent() {
    // Each player member is announced both to OnRegisterSpawnMemberEvent subscribers and to the
    // EventGenerator triggers.
    foreach (Character member in playerCamp) {
      if (OnRegisterSpawnMemberEvent != null) {
        OnRegisterSpawnMemberEvent(StageObjectType.Player, member);
      }

      EventGenerator.instance.UpdateTriggerRegisterCharacter(StageObjectType.Player, member);
    }
  }

  /// <summary>
  /// Sets the wave's win condition and its restart flag from the first monster record of the biased
  /// stage for this dungeon and wave.
  /// </summary>
  public void SetupWave(int waveCount = 1) {

    //? 웨이브 스테이지 정보
    int dungeonId = DungeonManager.instance.curDungeonId;
    var missionType = WaveMissionType.None;
    DefenseStageInfo defenseStageInfo = DefenseStageInfoManager.instance.GetDefenseStageInfo(dungeonId);
    if (defenseStageInfo != null) {
      int biasedStage = DefenseStageInfoManager.instance.GetBiasedStage(dungeonId, waveCount);
      List<DefenseStageMonsterData> defenseDataList = DefenseStageMonsterDataManager.instance.GetMonsterList(defenseStageInfo.monsterGroupId, biasedStage);

      // A clear type of 0 means KillAll and 1 means KillTargets; any other value leaves None,
      // which falls back to KillAll below.
      if ((defenseDataList != null) && (defenseDataList[0] != null)) {
        if(defenseDataList[0].stageClearType == 0) {
          missionType = WaveMissionType.KillAll;
        }else if(defenseDataList[0].stageClearType == 1) {
          missionType = WaveMissionType.KillTargets;
        }

        // A stageRestart of 1 makes IEResetTurn move players back to their initial tiles. When the
        // dungeon has no defense info, the flag keeps its previous value.
        if (Global.IsValidValue(defenseDataList[0].stageRestart) && defenseDataList[0].stageRestart == 1) {
          DungeonDefenseManager.instance.isSpawnInitPosition = true;
        } else {
          DungeonDefenseManager.instance.isSpawnInitPosition = false;
        }
      }
    }

    //? 웨이브 스테이지 승리 조건
    if (missionType == WaveMissionType.None) {
      DungeonDefenseManager.instance.waveMissionType = WaveMissionType.KillAll;
    } else {
      DungeonDefenseManager.instance.waveMissionType = missionType;
    }
  }

  /// <summary>
  /// 인자로 넘어온 캐릭터를 제외한 상대 캠프의 모든 사람 제거.
  /// </summary>
  /// <returns>상대 캠프에 멤버가 있었는지 여부</returns>
  public bool DestroyAllOpponentsExcept(Character chr) {
    if (opponentCamp != null && opponentCamp.Count > 0) {
      // The targets are collected first because RemoveMember changes opponentCamp during the
      // removal loop. A null chr removes everyone.
      var players = new List<Character>();
      for (int i = 0; i < opponentCamp.Count; i++) {
        if (chr == null || !chr.Equals(opponentCamp[i])) {
          players.Add(opponentCamp[i]);
        }
      }

      for (int i = 0; i < players.Count; i++) {
        if (players[i] != null) {
          players[i].InstantlyDestroyEffect();

          // Dead characters lose their effects but are not removed here.
          if (!GameRule.IsDeadCharacter(players[i])) {
            opponentCamp.RemoveMember(players[i], true);
          }
        }
      }

      players.Clear();

      // This also returns true when chr was the only member, since the check is on the camp's
      // size, not on removals.
      return true;
    }

    return false;
  }

  private IEnumerator IEPostProcessWave() {
    BattleManager.instance.ClearReconizeTarget();
    // The one-second pause and the wait for the battle state to end come before any cleanup, so
    // cleanup never runs while a battle action is still playing.
    yield return new WaitForSeconds(1F);

    yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());

    DestoryDropOutObject();

    // After annihilation the wave is not reported or reset: the preparing flag is cleared and the
    // coroutine stops.
    if (playerCamp.IsAnnihilated) {
      DungeonDefenseManager.instance.isPreparingNextWave = false;
      turnController.SetTurnControl(TurnControlState.UndoWaveCompletionEvent);
      yield break;
    } else {
      // The coroutine was started by name in ProcessEnableMemeberTurn, so it can only be stopped
      // by the same string.
      StopCoroutine("CoWaitForTurnMemberEvent");
      turnController.SetTurnControl(TurnControlState.UndoWaveCompletionEvent);

      LordActiveSkillManager.instance.RemoveAllLordBuff();

      // Each tile is reverted and removed from the end of the list backwards, which leaves
      // TypeChangedTiles empty for the next wave.
      for (var i = currentMap.TypeChangedTiles.Count - 1; i >= 0; --i) {
        currentMap.TypeChangedTiles[i].RevertTileChange();
        currentMap.TypeChangedTiles.RemoveAt(i);
      }

      // The result is sent only once. The preparing flag is then left set until IEResetTurn clears
      // it; if the result was already sent, it is cleared here instead.
      if (!DungeonDefenseManager.instance.isSentDungeonResult) {
        NetworkManager.instance.SendDefenseWaveGame(
            DungeonManager.instance.curDungeonId,
            DungeonDefenseManager.instance.currentWave,
            GameConfig.instance.isAutoPlay);

        yield return null;
      } else {
        DungeonDefenseManager.instance.isPreparingNextWave = false;
      }
    }
  }

  public void PostProcessWave() {
    StartCoroutine(IEPostProcessWave());
  }

  private IEnumerator IEResetTurn() {
    DungeonDefenseManager.instance.isPreparingNextWave = false;

    // Players are repositioned only when SetupWave marked this wave for restart at initial
    // positions.
    if (DungeonDefenseManager.instance.isSpawnInitPosition && playerCamp != null && playerCamp.Count > 0) {
      turnController.SetTurnControl(TurnControlState.WaitWaveInitPositionEvent);

      // The snapshot keeps the loops below off the live camp list.
      var players = new Character[playerCamp.Count];
      for (var i = 0; i < playerCamp.Count; ++i) {
        players[i] = playerCamp[i];
      }

      if (players != null) {
        for (var i = 0; i < players.Length; ++i) {
          if (players[i] != null) {
            EffectManager.PlayEffect(EffectId.Teleport, players[i].gameObject);
            players[i].gameObject.SetActive(false);
          }
        }

        yield return new WaitForSeconds(0.5F);

        for (var i = 0; i < players.Length; ++i) {
          if (players[i] == null) {
            continue;
          }

          players[i].gameObject.SetActive(true);

          var tileString = string.Empty;
          // A mercenary standing in for a tagged-out character who has not dropped out returns to
          // that original character's stored position, looked up by the original's instanceID.
          if (BattleManager.instance.tagManager != null &&
              BattleManager.instance.tagManager.isUsingMercenaryCharacter &&
              BattleManager.instance.tagManager.IsMercenaryCharacter(players[i]) &&
              BattleManager.instance.tagManager.tagOuttedOriginalCharacter != null &&
              !BattleManager.instance.tagManager.tagOuttedOriginalCharacter.DropOut) {
            long instanceID = BattleManager.instance.tagManager.tagOuttedOriginalCharacter.instanceID;
            tileString = DungeonDefenseManager.instance.GetInitSpawnPosition(instanceID);
          } else {
            tileString = DungeonDefenseManager.instance.GetInitSpawnPosition(players[i].instanceID);
          }

          if (!string.IsNullOrEmpty(tileString)) {
            GameMapTile mapTile = currentMap.GetMapTileOnTheMap(tileString);
            // A stored position that names no map tile leaves the player where it is, and it also
            // skips the spawn effect for that player.
            if (mapTile == null) {
              continue;
            }

            // The tile is assigned and the local position zeroed before ResetPositionOnTile, so
            // the placement starts from the new tile.
            players[i].ResetOrgPosition(mapTile);
            players[i].assets.tile = mapTile;
            players[i].transform.localPosition = Vector3.zero;
            players[i].assets.ResetPositionOnTile();
          }

          EffectManager.PlayEffect(EffectId.SpawnAlly, players[i].gameObject);
        }

        yield return new WaitForSeconds(0.5F);
      }

      turnController.SetTurnControl(TurnControlState.UndoWaveInitPositionEvent);
    }

    // The player camp ends its turn first; then every camp resets its turn, and the player camp
    // becomes current and starts a fresh turn counted from 0.
    playerCamp.CampMemberEndTurn();
    mapobjCamp.InitializeTurn();
    playerCamp.InitializeTurn();
    opponentCamp.InitializeTurn();

    _currentCampIndex = _playerCampIndex;
    playerCamp.StartTurn();

    ResetTurnOnly();

    var menuButtonGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
    if (menuButtonGUI != null) {
      menuButtonGUI.IsDisableExitBattle = false;
    }
  }

  public void ResetTurnOnly() {
    currentTurnNo = 0;
  }

  public void ResetTurn() {
    // The first wave and a restored session skip the reset. A restored session only finishes its
    // restoration here.
    if (DungeonDefenseManager.instance.currentWave == 1 || DungeonDefenseManager.instance.isRestored) {
      if (DungeonDefenseManager.instance.isRestored) {
        DungeonDefenseManager.instance.FinishRestoration();
      }

      return;
    }

    StartCoroutine(IEResetTurn());
  }

  public void SetVignetteGUI(bool show) {
    // The vignette is built from the widget prefab only the first time it is shown; hiding it
    // before then does nothing.
    if ((vignetteGUI == null) && show) {
      WidgetGUIPrefabs widgetGUIPrefabs =
        GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
      vignetteGUI = Instantiate(widgetGUIPrefabs.vignetteGUI) as GameObject;
      UtilFunc.SetTransform(vignetteGUI.gameObject, GUIManager.instance.uiAnchor.transform,
                            widgetGUIPrefabs.vignetteGUI.transform);
    }

    if (vignetteGUI != null) {
      vignetteGUI.gameObject.SetActive(show);
    }
  }

  public void DropOutCharacter(Character dropOutTarget) {
    if (dropOutTarget == null) {
      return;
    }

    // A character that already dropped out is only hidden again, so it is never added or removed
    // twice.
    if (dropOutCharacterList.Contains(dropOutTarget)) {
      dropOutTarget.gameObject.SetActive(false);
      return;
    }

    dropOutCharacterList.Add(dropOutTarget);

    if (dropOutTarget.camp != null && dropOutTarget.camp.GetMembers().Contains(dropOutTarget)) {
      dropOutTarget.camp.RemoveMember(dropOutTarget);
    }

    dropOutTarget.SetDropOut(true);
    // Detaching from the parent keeps the object from being destroyed with its former parent, so
    // it lives until DestoryDropOutObject runs.
    dropOutTarget.transform.parent = null;
    dropOutTarget.gameObject.SetActive(false);
  }

  public void DestoryDropOutObject() {
    for (int i = dropOutCharacterList.Count - 1; i >= 0; i--) {
      // Entries already destroyed compare equal to null in Unity and are skipped; the list is
      // cleared afterwards either way.
      if (dropOutCharacterList[i] == null) {
        continue;
      }

      UtilFunc.Destroy(dropOutCharacterList[i].gameObject);
    }

    dropOutCharacterList.Clear();
  }

  /// <summary>
  /// A death changes the battlefield, so passive invocations and tile preconditions are
  /// re-evaluated; the party combat-type count is updated only for the ally camp.
  /// </summary>
  private void OnDeadCampMember(Camp camp, Character deadMember) {
    UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
    UpdatePerAllyStandOnTilePrecondition(camp);

    if (camp.campType == GameCampType.Ally) {
      UpdatePerPlayerPartyCombatTypeCountPrecondition();
    }
  }

  /// <summary>
  /// Tears down the stage singleton and the battle managers. Each manager is null-checked, so this
  /// works when only some of them exist.
  /// </summary>
  public static void DestroyStage() {
    if (InputController.instance != null) {
      InputController.instance.RemoveInputEvent();
    }

    if (_instance != null) {
      _instance.RemoveCamp();
      // The members who dropped out (the dead, the helper who left) are off the camps: they go with the stage.
      _instance.DestoryDropOutObject();

      instance.tk2dcollectionData.DestroyCollectionData();
      instance.tk2dcollectionData = null;

      instance._backgroundmgr.ReleaseBackGround();
      instance._backgroundmgr = null;

      if (instance._skipButton != null) {
        UtilFunc.Destroy(instance._skipButton.gameObject);
      }

      if (instance._scenarioTitle != null) {
        UtilFunc.Destroy(instance._scenarioTitle.gameObject);
      }


      if (_instance.preserveSpawnList != null) {
        _instance.preserveSpawnList.Clear();
        _instance.preserveSpawnList = null;
      }
    }

    if (BattleManager.instance != null) {
      BattleManager.instance.ClearBattleManager();
    }

    if (EventGenerator.instance != null) {
      EventGenerator.instance.RemoveBattleEvents();
    }

    if (AIManager.instance != null) {
      AIManager.instance.ClearAIManager();
    }

    if (GuildSkillManager.instance != null) {
      GuildSkillManager.instance.DestroyInfo();
    }

    if (CrystalSkillManager.instance != null) {
      CrystalSkillManager.instance.DestroyInfo();
    }

    if (LordActiveSkillManager.instance != null) {
      LordActiveSkillManager.instance.DestroyInfo();
    }

    EffectManager.Dispose();
    GameCamera.Dispose();

    // The stage object is destroyed and the field nulled before UnloadUnusedAssets, so the assets
    // it held are no longer referenced when unloading runs.
    if (_instance != null) {
      UtilFunc.Destroy(_instance.gameObject);
      _instance = null;
    }

    Resources.UnloadUnusedAssets();
  }

  private void GameEndClearMapTileMark() {
    currentMap.InitMapTiles(true);

    currentMap.ClearAllMarks();
    BattleManager.instance.ClearReconizeTarget();
  }

  /// <summary>
  /// Returns -1 when the last hit is missing or did not come from an ally, 999 for a lord table id,
  /// and otherwise the creature's numbering.
  /// </summary>
  private int GetLastHitPlayerCreatureNumbering() {
    int tableId = BattleManager.instance.lastLeadHitCreatureId;
    GameCampType campType = BattleManager.instance.lastLeadHitCreatureCampType;
    if (Global.IsInvalidValue(tableId) || campType != GameCampType.Ally) {
      return -1;
    }

    if (GameRule.instance.IsLordTableID(tableId)) {
      return 999;
    }

    return (int)GameRule.GetCreatureNumbering(tableId).numbering;
  }

  public void WinnerActionPose(Camp camp) {
    // Scenario dungeons play no winner pose.
    if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
      return;
    }

    // In a world boss region, an empty player camp or an empty map object camp plays the loser
    // pose instead.
    if ((DungeonManager.instance.CurRegion != null) &&
        DungeonManager.instance.CurRegion.regionType == (int)RegionType.WorldBossDungeon) {
      if (playerCamp.Count <= 0) {
        LoserActionPose(camp);
        return;
      }

      if (mapobjCamp == null || mapobjCamp.Count <= 0) {
        LoserActionPose(camp);
        return;
      }
    }

    if (camp != null) {
      bool isPlayerCamp = camp.campType == GameCampType.Ally;
      // A voice line is played for the ally who landed the last hit.
      if (isPlayerCamp) {
        int creatureNumbering = GetLastHitPlayerCreatureNumbering();
        SpeakManager.GetRandomVoiceAtCreature(creatureNumbering);
      }

      foreach (Character player in camp) {
        if (player != null) {
          // Characters already in AppealState are not restarted; map objects pose only if they are
          // lord map objects.
          if (!player.states.HasState<AppealState>()) {
            player.states.ExecuteState<AppealState>(null, AnimationType.Appeal);
          }
        }
      }
    }

    if (npcs != null && npcs.Count > 0) {
      foreach (Character npc in npcs) {
        if (npc != null
            && !npc.states.HasState<AppealState>()) {
          npc.states.ExecuteState<AppealState>(null, AnimationType.Appeal);
        }
      }
    }

    if (mapobjCamp != null && mapobjCamp.Count > 0) {
      foreach (Character player in mapobjCamp) {
        if (player.IsLordMapObject() == false) {
          continue;
        }

        if (player != null
            && !player.states.HasState<AppealState>()) {
          player.states.ExecuteState<AppealState>(null, AnimationType.Appeal);
        }
      }
    }
  }

  /// <summary>
  /// Plays the Appeal state with the CC animation on the camp, on the NPCs and on lord map objects;
  /// only the map objects are checked for an existing AppealState.
  /// </summary>
  public void LoserActionPose(Camp camp) {
    if (camp != null) {
      foreach (Character player in camp) {
        if (player != null) {
          player.states.ExecuteState<AppealState>(null, AnimationType.CC);
        }
      }
    }

    if (npcs != null && npcs.Count > 0) {
      foreach (Character npc in npcs) {
        npc.states.ExecuteState<AppealState>(null, AnimationType.CC);
      }
    }

    if (mapobjCamp != null && mapobjCamp.Count > 0) {
      foreach (Character player in mapobjCamp) {
        if (player.IsLordMapObject() == false) {
          continue;
        }

        if (player != null
            && !player.states.HasState<AppealState>()) {
          player.states.ExecuteState<AppealState>(null, AnimationType.CC);
        }
      }
    }
  }

  public void ScenarioMission() {
    Transform missionTransform = UtilFunc.FindChildTransformWithName(missonPanelTrans, "mission");
    if (missionTransform == null) {
      return;
    }

    // Recruit scenarios complete the main mission directly; other scenarios clear through their
    // MissionScenario component. Both set isStartGame and register the game-over event first, and
    // nothing happens without a "mission" child.
    if (DungeonManager.instance.GetCurrentDungeonType() == DungeonType.RecruitScenario) {
      isStartGame = true;

      RegisterGameOverEvent();

      missionTransform.GetComponent<GameMissionManager>()
                      .CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, "mission");

      return;
    }

    var mis = missionTransform.GetComponent<MissionScenario>();
    if (mis == null) {
      return;
    }

    isStartGame = true;
    RegisterGameOverEvent();

    mis.ScenarioMissionClear();
  }

  public void MissionEndGameEvent() {
    if (OnEndGameEvent != null) {
      OnEndGameEvent();
    }
  }

  //#! 배틀 입력 준비 상태일때 예약 종료상태를 체크
  private void ResultInStopTurnState() {
    // A reserved exit is applied once and then reset to None, so it cannot fire again on the next
    // stop.
    if (BattleReserveExitState.None == battleExitState) {
      return;
    }

    switch (battleExitState) {
      case BattleReserveExitState.MenuExit:
        ExecuteExit();
        break;
      case BattleReserveExitState.MissionFail:
        EndGame(playerCamp.campType);
        break;
    }

    battleExitState = BattleReserveExitState.None;
  }

  public bool ProcessEnableMemeberTurn() {
    // The System0 camp only runs the automatic tag and always continues its turn.
    if (currentCamp.campType == GameCampType.System0) {
      BattleManager.instance.tagManager.DoAutoTagExecution();
      return true;
    }

    if (OnEndTurnMemberEvent != null) {
      OnEndTurnMemberEvent();
    }

    BattleManager.instance.tagManager.DoAutoTagExecution();

    // The annihilation check applies only when the turn number is not negative, the player camp is
    // empty and the mission is not cleared.
    if (currentTurnNo >= 0 && playerCamp.Count == 0 && !isClearMission) {
      RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonAnnihilation);

      GUIManager.instance.uiGameGUI.ResetUIAsPlayerCampAnhilated();
      turnController.SetTurnControl(TurnControlState.WaitPlayerCampAnhilated);

      if (!IsBattleExitState) {
        int resurrectionCount = ResurrectionCount();

        // In a guild raid, or in a resurrection dungeon whose resurrection has not been used, no
        // mission result is reported. The resurrection offer is free when resurrections remain and
        // costs cash otherwise.
        bool needToFinish = false;
        if (stageType == GameStageType.GuildRaidDungeon) {
          needToFinish = true;
        }

        if (IsReserrectionDungeon() && (false == IsUsedReserrection())) {
          needToFinish = true;

          if (resurrectionCount > 0) {
            ResurrectionShowMessageBox();
          } else {
            ResurrectionShowMessageBoxWithCash();
          }
        }

        if (needToFinish == false) {
          // The third argument differs by stage type: Defense stages pass true and every other
          // stage passes false.
          if (stageType == GameStageType.Defense) {
            missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true,
                                             StringTableManager.GetString(UIText.AllDiedInMainMission));
          } else {
            missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false,
                                             StringTableManager.GetString(UIText.AllDiedInMainMission));
          }
        }
      }
    }

    // When member turns are stopped, the turn waits in a coroutine started by name, which
    // IEPostProcessWave stops with the same string, and false tells the caller not to continue.
    if (turnController.IsStopMemberTurn) {
      StartCoroutine("CoWaitForTurnMemberEvent");
      return false;
    }

    return true;
  }
}
