/*
 * Manages swapping a party member for a friend's mercenary creature in battle and swapping back.
 * It keeps the mercenary's data, the remaining tag and turn counts, the hidden original member,
 * and a pending execution type (Manual, Reserved, TurnOver or Die). DoImmediatelyTagExecution
 * either tags at once or toggles a reservation that DoDeferredTagExecution or DoAutoTagExecution
 * later carries out. The end-of-turn and death handlers set TurnOver or Die, which
 * DoAutoTagExecution and DoDieTagExecution then run. Each of these ends in DoTagExecution, which
 * spawns or restores the incoming character and updates the counts; StartGame or RestoreBasisInfo
 * sets the starting counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class TagManager
{
    /// <summary>
    /// Snapshot of the friend and of the mercenary's gear lists; RestoreBasisInfo rebuilds the
    /// mercenary from exactly these fields.
    /// </summary>
    public class FriendData
    {
        public FriendType type;
        public LordFriend info;
        public CostumeInfo_forFriend costumeInfo;
        public List<CostumeInfo_forFriend> retentionCostumeInfos;
        public List<EquipmentInfo_forFriend> equipmentInfos;
        public List<RuneInfo_forFriend> runeInfos;
        public List<SoulGearInfo> soulGears;
        public List<SoulGearInfo> retentionSoulGears;
    }

    FriendData _friendData;
    InventoryCreatureData _mercenaryCreatureData;
    /// <summary>
    /// ObscuredInt from the anti-cheat library keeps these counts from sitting in memory as plain
    /// ints; the properties below convert implicitly.
    /// </summary>
    ObscuredInt _remainTagCount;
    ObscuredInt _remainTurnCount;

    /// <summary>
    /// The member hidden while the mercenary stands in its slot; a non-null value means the
    /// mercenary is in use.
    /// </summary>
    Character _tagOuttedOriginalCharacter;
    /// <summary>
    /// Pending execution: Reserved waits for DoDeferredTagExecution or DoAutoTagExecution, TurnOver
    /// and Die force the mercenary back out, and Manual means nothing is pending.
    /// </summary>
    TagExecutionType _autoTagExecutionType;
    /// <summary>
    /// Party index the original member returns to after the mercenary dies; -1 when no death swap
    /// is pending.
    /// </summary>
    int _dieTagInIndex = -1;

    public TagManager() { }


    public FriendData friendData { get { return _friendData; } }
    public InventoryCreatureData mercenaryCreatureData { get { return _mercenaryCreatureData; } }
    public int remainTagCount { get { return _remainTagCount; } private set { _remainTagCount = value; } }
    public int remainTurnCount { get { return _remainTurnCount; } private set { _remainTurnCount = value; } }
    public Character tagOuttedOriginalCharacter { get { return _tagOuttedOriginalCharacter; } }
    public bool isUsingMercenaryCharacter { get { return _tagOuttedOriginalCharacter != null; } }
    public bool hasReservedTagExecution { get { return _autoTagExecutionType == TagExecutionType.Reserved; } }
    //--------------------------------------------------------------------------------------------------
    public void StartGame()
    {
        // One tag cycle and two mercenary turns; DoTagExecution shows when each count drops.
        remainTagCount = 1;
        remainTurnCount = 2;
        _tagOuttedOriginalCharacter = null;
        _autoTagExecutionType = TagExecutionType.Manual;
        _dieTagInIndex = -1;
    }

    public void GameOver()
    {
        _autoTagExecutionType = TagExecutionType.Manual;
        _dieTagInIndex = -1;
        if (_tagOuttedOriginalCharacter != null)
        {
       	    // The GameObject is read before the component is destroyed, so the object can be
       	    // destroyed too.
       	    GameObject obj = _tagOuttedOriginalCharacter.gameObject;
            UtilFunc.Destroy(_tagOuttedOriginalCharacter);
            if (obj != null)
            {
                UtilFunc.Destroy(obj);
            }
        }
    }

    public void ResumeGame()
    {
        if (_tagOuttedOriginalCharacter != null)
        {
            // The hidden original is resumed along with the game and then tagged out again.
            _tagOuttedOriginalCharacter.ResumeGame();
            _tagOuttedOriginalCharacter.TagOut();
        }
        _autoTagExecutionType = TagExecutionType.Manual;
        _dieTagInIndex = -1;
    }
    //--------------------------------------------------------------------------------------------------
    public void RestoreBasisInfo(FriendData tagBasisSnapInfo)
    {
        // Rebuilds the mercenary as a dummy inventory creature from the snapshot, then passes a
        // FriendInfo holding it to SetFriendInfoForMercenary.
        InventoryCreatureData mercenaryCreatureData = GameRule.instance.CreateDummyInventoryCreature((CreatureInfo)tagBasisSnapInfo.info.hired_soldier, LordType.Friend, tagBasisSnapInfo.costumeInfo, tagBasisSnapInfo.retentionCostumeInfos, tagBasisSnapInfo.equipmentInfos, tagBasisSnapInfo.soulGears, tagBasisSnapInfo.retentionSoulGears, tagBasisSnapInfo.runeInfos);
        FriendInfo friendInfo = new FriendInfo((LordFriend)tagBasisSnapInfo.info, tagBasisSnapInfo.type);
        friendInfo.SetMecenary(mercenaryCreatureData);
        SetFriendInfoForMercenary(friendInfo, tagBasisSnapInfo.costumeInfo, tagBasisSnapInfo.retentionCostumeInfos, tagBasisSnapInfo.equipmentInfos, tagBasisSnapInfo.soulGears, tagBasisSnapInfo.retentionSoulGears, tagBasisSnapInfo.runeInfos);

        // The counts go back to their start values and no member is hidden; RestoreTagStatusInfo
        // can overwrite these with saved values.
        this.remainTagCount = 1;
        this.remainTurnCount = 2;
        _tagOuttedOriginalCharacter = null;
    }

    public void RestoreTagStatusInfo(GameSnapShotSystem.InGameSnapInfo.StageMiscSnapInfo.TagStatusSnapInfo tagStatusSnapInfo, Character character)
    {
        this.remainTagCount = tagStatusSnapInfo.remainTagCount;
        this.remainTurnCount = tagStatusSnapInfo.remainTurnCount;
        _tagOuttedOriginalCharacter = character;
        if (_tagOuttedOriginalCharacter != null)
        {
            // A saved hidden original is detached from its parent and tagged out again.
            _tagOuttedOriginalCharacter.transform.parent = null;
            _tagOuttedOriginalCharacter.TagOut();
        }
    }
    //--------------------------------------------------------------------------------------------------
    public void ClearFriendInfoForMercenary()
    {
        _friendData = null;
        _mercenaryCreatureData = null;
    }

    public void SetFriendInfoForMercenary(FriendInfo info, CostumeInfo_forFriend costumeInfo, List<CostumeInfo_forFriend> retentionCostumeInfos, List<EquipmentInfo_forFriend> equipmentInfos, List<SoulGearInfo> soulGears, List<SoulGearInfo> retentionSoulGears, List<RuneInfo_forFriend> runeInfos)
    {
        // A null friend clears any previous mercenary, so every tag path bails out on the null
        // mercenaryCreatureData.
        if (info == null)
        {
            _friendData = null;
            _mercenaryCreatureData = null;
            return;
        }

        _friendData = new FriendData();
        _friendData.type = info.friendType;
        _friendData.info = info.ConvertFriendInfo();
        _friendData.costumeInfo = costumeInfo;
        // The lists are stored by reference, not copied, so later changes made by the caller show
        // up here.
        _friendData.retentionCostumeInfos = retentionCostumeInfos;
        _friendData.equipmentInfos = equipmentInfos;
        _friendData.runeInfos = runeInfos;
        _friendData.soulGears = soulGears;
        _friendData.retentionSoulGears = retentionSoulGears;
        _mercenaryCreatureData = info.firstCreatureData;
    }
    //--------------------------------------------------------------------------------------------------
    public bool IsMercenaryCharacter(Character character)
    {
        if (character == null)
        {
            return false;
        }

        // Mercenaries are recognized only by the MercenaryTag game tag that DoTagExecution gives
        // them at spawn.
        return character.gametag.IsEqualTagName("MercenaryTag");
    }

    public bool HandleMercenaryCharacterEndTurn(Character character)
    {
        if (IsMercenaryCharacter(character) == false)
        {
            return false;
        }
        if (character.camp.campType != GameCampType.Player)
        {
            return false;
        }

        // Only the player's mercenary counts down. From the start value of 2, the first end turn
        // leaves 1 and the second leaves 0, which queues TurnOver for DoAutoTagExecution.
        remainTurnCount -= 1;

        EventGenerator.instance.TagEvent(TagEventType.MercenaryCharacterEndTurn);
        if (remainTurnCount <= 0)
        {
            _autoTagExecutionType = TagExecutionType.TurnOver;
        }
        return true;
    }

    public int HandleMercenaryCharacterDie(Character character)
    {
        // Enemies, dropped-out members and non-members return 0 without touching the pending
        // state.
        if (character == null || character.camp.campType != GameCampType.Player)
        {
            return 0;
        }
        if (character.DropOut)
        {
            return 0;
        }

        int index = GameStage.instance.playerCamp.FindIndexOfMember(character);
        if (index < 0)
        {
            return 0;
        }

        // A dying mercenary records its slot so DoDieTagExecution can put the original member back
        // there, and the turn controller waits for that tag.
        if (IsMercenaryCharacter(character))
        {
            _autoTagExecutionType = TagExecutionType.Die;
            _dieTagInIndex = index;
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMercenaryTagEvent);
        }
        else if (_autoTagExecutionType == TagExecutionType.Die)
        {
            // While a death swap is pending, another member dying before the recorded slot shifts
            // it down by one: slot 3 with index 1 dying becomes 2. A death at or after the slot
            // returns 1 instead.
            if (index < _dieTagInIndex)
            {
                --_dieTagInIndex;
            }
            else
            {
                return 1;
            }
        }
        return 0;
    }
    //--------------------------------------------------------------------------------------------------
    #region 플레이어가 직접 하는 용병 대체
    public void DoImmediatelyTagExecution()
    {
        if (mercenaryCreatureData == null)
        {
            return;
        }

        // Tags are spent only when swapping back, so this blocks a second cycle once the first is
        // done.
        if (remainTagCount <= 0)
        {
            GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(ClientMessage.TagFailAlreadyUsedTagPlayer));
            return;
        }

        // With no member given, ReserveMercenary acts only during auto play or another camp's
        // turn; the second call adds the checks that need the current member.
        GameCampType currentCampType = GameStage.instance.currentCamp.campType;
        if (ReserveMercenary(currentCampType, null) == true)
        {
            return;
        }

        Character currentPlayer = GameStage.instance.currentMember;
        if (ReserveMercenary(currentCampType, currentPlayer) == true)
        {
            return;
        }

        // Any pending TurnOver, Die or reservation blocks a manual tag.
        if (_autoTagExecutionType != TagExecutionType.Manual)
        {
            return;
        }
        if (BattleManager.instance.IsCharacaterAction() == true)
        {
            return;
        }

        if (currentPlayer == null)
        {
            return;
        }
        if (currentPlayer.DropOut)
        {
            return;
        }
        // A Player must be waiting for input; other member kinds pass this check.
        if ((currentPlayer is Player) == true && (currentPlayer.states.IsEqualState<HandleInputState>()) == false)
        {
            return;
        }
        // While the mercenary is in, only the mercenary's own turn can swap it back.
        if (isUsingMercenaryCharacter == true && IsMercenaryCharacter(currentPlayer) == false)
        {
            return;
        }

        int tagInIndex = GameStage.instance.playerCamp.currentMemberIndex;
        // The original position tile is preferred over the current tile; when BattleManager
        // reports a portal in use, its TagMercenaryTile is used instead.
        GameMapTile tagInTile = currentPlayer.orgPositionTile != null ? currentPlayer.orgPositionTile : currentPlayer.assets.tile;
        GameMapTile spawnTile = BattleManager.instance.IsUsingPortal() ? BattleManager.instance.TagMercenaryTile() : tagInTile;

        DoTagExecution(TagExecutionType.Manual, tagInIndex, spawnTile);
    }

    /// <summary>
    /// Only a reservation made before the mercenary has come in can be cancelled here.
    /// </summary>
    public void CancelReservedTagExecution()
    {
        // 자동 용병 선택된 상태 일때
        if(hasReservedTagExecution == false)
        {
            return;
        }
        // 용병 사용중
        if (isUsingMercenaryCharacter == true)
        {
            return;
        }

        // Reserved -> Manual 로 변경 시도
        _autoTagExecutionType = TagExecutionType.Manual;
    }

    bool ReserveMercenary(GameCampType campType, Character currentPlayer)
    {
        // A true doImmediately here turns the request into a reservation toggle below, not into an
        // immediate tag.
        bool doImmediately = false;
        // 자동 배틀 상태인 경우
        if (GameConfig.instance.isAutoPlay == true)
        {
            doImmediately = true;
        }
        // 적 배틀인 경우
        else if (campType != GameCampType.Player)
        {
            doImmediately = true;
        }
        // 즉시 실행해서는 안 되는 경우
        if (doImmediately == false)
        {
            // On the player's own turn without auto play, a null or dropped-out member returns
            // false so the caller goes on with its own checks.
            if (currentPlayer == null)
            {
                return false;
            }
            // 드랍된 경우
            if (currentPlayer.DropOut == true)
            {
                return false;
            }
            if (campType == GameCampType.Player)
            {
                // 사망 후 리스폰 중 or 패시브 스킬 중인 경우
                if (currentPlayer.states.IsEqualState<HandleInputState>() == false)
                {
                    // A member outside input state but in a passive attack is passed to the direct
                    // path, whose input-state check then rejects it if it is a Player.
                    if (currentPlayer.states.HasState<PassiveAttackState>() == false)
                    {
                        doImmediately = true;
                    }
                }
                // 현재 캐릭터가 용병이 아닌 경우
                else if (isUsingMercenaryCharacter == true && IsMercenaryCharacter(currentPlayer) == false)
                {
                    doImmediately = true;
                }
            }
        }
        // 예약을 해야하는 상황
        if (doImmediately == true)
        {
            // 용병 대체 예약이 되어 있는 경우 -> 용병 대체 예약 취소
            if (_autoTagExecutionType == TagExecutionType.Reserved)
            {
                _autoTagExecutionType = TagExecutionType.Manual;
                if (isUsingMercenaryCharacter == true)
                {
                    GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CancelMercenaryPreCharacterRespawn));
                }
                else
                {
                    GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CancelReserveTagCharacter));
                }
            }
                // 용병 대체 예약이 되지 않은 경우 -> 용병 대체 예약
            else if (_autoTagExecutionType == TagExecutionType.Manual)
            {
                _autoTagExecutionType = TagExecutionType.Reserved;
                if (isUsingMercenaryCharacter == true)
                {
                    GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.ChangePreSpawnCharacter));
                }
                else
                {
                    GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.ReserveTagCharacter));
                }
            }
        }
        else
        {
            return false;
        }
        // Returns true whenever the request was handled as a toggle, including when TurnOver or
        // Die is pending and nothing changes.
        return true;
    }
    #endregion

    /// <summary>
    /// Carries out a reservation once the current member can act, and returns true after handing
    /// off to DoTagExecution and clearing the reservation.
    /// </summary>
    public bool DoDeferredTagExecution()
    {
        if (mercenaryCreatureData == null)
        {
            return false;
        }

        if (_autoTagExecutionType != TagExecutionType.Reserved)
        {
            return false;
        }

        Character currentPlayer = GameStage.instance.currentMember;
        if (currentPlayer == null)
        {
            return false;
        }
        if (currentPlayer.DropOut)
        {
            return false;
        }
        if ((currentPlayer is Player) == true && (currentPlayer.states.IsEqualState<HandleInputState>()) == false)
        {
            return false;
        }
        if (isUsingMercenaryCharacter == true && IsMercenaryCharacter(currentPlayer) == false)
        {
            return false;
        }


        int tagInIndex = GameStage.instance.playerCamp.currentMemberIndex;
        GameMapTile tagInTile = currentPlayer.orgPositionTile != null ? currentPlayer.orgPositionTile : currentPlayer.assets.tile;
        GameMapTile spawnTile = BattleManager.instance.IsUsingPortal() ? BattleManager.instance.TagMercenaryTile() : tagInTile;

        // Passing Manual rather than Reserved makes DoTagExecution start the incoming member's
        // turn.
        DoTagExecution(TagExecutionType.Manual, tagInIndex, spawnTile);
        _autoTagExecutionType = TagExecutionType.Manual;
        return true;
    }

    public void DoAutoTagExecution()
    {
        // No automatic tag runs once the battle is exiting.
        if (GameStage.instance.IsBattleExitState == true)
        {
            return;
        }

        if (mercenaryCreatureData == null)
        {
            return;
        }

        // Die is left to DoDieTagExecution.
        if (_autoTagExecutionType == TagExecutionType.Reserved)
        {
            DoReservedTagExecution();
        }
        else if (_autoTagExecutionType == TagExecutionType.TurnOver)
        {
            DoTurnOverTagExecution();
        }
    }

    void DoReservedTagExecution()
    {
        Character tagInCharacter = null;
        // On the player's turn the swap needs the camp's memberTurnCount above 1 and targets the
        // next member; on another camp's turn it waits until that camp has no member turns left
        // and the player camp is next.
        if (GameStage.instance.currentCamp == GameStage.instance.playerCamp)
        {
            if (GameStage.instance.playerCamp.memberTurnCount <= 1)
            {
                return;
            }
            tagInCharacter = GameStage.instance.playerCamp.nextMember;
            if (tagInCharacter == null)
            {
                return;
            }
            if (tagInCharacter.DropOut)
            {
                return;
            }

            if (isUsingMercenaryCharacter == true && IsMercenaryCharacter(tagInCharacter) == false)
            {
                return;
            }
        }
        else
        {
            if (GameStage.instance.currentCamp.memberTurnCount > 0)
            {
                return;
            }

            if (GameStage.instance.nextCamp != GameStage.instance.playerCamp)
            {
                return;
            }
            tagInCharacter = GameStage.instance.playerCamp.nextMember;
            if (tagInCharacter == null)
            {
                return;
            }
            if (tagInCharacter.DropOut)
            {
                return;
            }

            if (isUsingMercenaryCharacter == true && IsMercenaryCharacter(tagInCharacter) == false)
            {
                return;
            }
        }
        // The turn controller waits while the swap runs; the Reserved type makes DoTagExecution
        // skip both StartMemberTurn and the defense stance.
        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMercenaryTagEvent);

        int tagInIndex = GameStage.instance.playerCamp.FindIndexOfMember(tagInCharacter);
        GameMapTile spawnTile = tagInCharacter.assets.tile;

        DoTagExecution(_autoTagExecutionType, tagInIndex, spawnTile);
        _autoTagExecutionType = TagExecutionType.Manual;
    }

    void DoTurnOverTagExecution()
    {
        // The mercenary is swapped back only on the player camp's turn and only while it is the
        // current member, at its own tile.
        if (GameStage.instance.currentCamp != GameStage.instance.playerCamp)
        {
            return;
        }

        Character currentCharacter = GameStage.instance.playerCamp.currentMember;
        if (currentCharacter == null)
        {
            return;
        }
        if (currentCharacter.DropOut)
        {
            return;
        }
        if (IsMercenaryCharacter(currentCharacter) == false)
        {
            return;
        }


        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMercenaryTagEvent);

        int tagInIndex = GameStage.instance.playerCamp.FindIndexOfMember(currentCharacter);
        GameMapTile spawnTile = currentCharacter.assets.tile;

        DoTagExecution(_autoTagExecutionType, tagInIndex, spawnTile);
        _autoTagExecutionType = TagExecutionType.Manual;
    }

    public void DoDieTagExecution(Character character)
    {
        if (GameStage.instance.IsBattleExitState == true)
        {
            return;
        }

        if (IsMercenaryCharacter(character) == false)
        {
            return;
        }
        if (_autoTagExecutionType != TagExecutionType.Die)
        {
            return;
        }

        // The mercenary's tile is reused for the returning original. Since Die skips the slot
        // lookup in DoTagExecution, no member is tagged out and the tag count still drops by one.
        GameMapTile spawnTile = character.assets.tile;

        DoTagExecution(_autoTagExecutionType, _dieTagInIndex, spawnTile);
        _autoTagExecutionType = TagExecutionType.Manual;
        _dieTagInIndex = -1;
    }

    void DoTagExecution(TagExecutionType tagExecutionType, int tagInIndex, GameMapTile spawnTile)
    {
        if (mercenaryCreatureData == null)
        {
            return;
        }

        TagDirType tagDirType;
        // TurnOver and Die only ever swap the mercenary out; Manual and Reserved pick the
        // direction by whether the mercenary is in use.
        if (tagExecutionType == TagExecutionType.TurnOver || tagExecutionType == TagExecutionType.Die)
        {
            if (isUsingMercenaryCharacter == false)
            {
                return;
            }
            else
            {
                tagDirType = TagDirType.MercenaryToPlayer;
            }
        }
        else
        {
            if (isUsingMercenaryCharacter == false)
            {
                tagDirType = TagDirType.PlayerToMercenary;
            }
            else
            {
                tagDirType = TagDirType.MercenaryToPlayer;
            }
        }

        Character tagInCharacter = null;
        Character tagOutCharacter = null;
        if (tagDirType == TagDirType.PlayerToMercenary)
        {
            // An out-of-range slot aborts before anything spawns.
            if (tagInIndex < 0 || tagInIndex >= GameStage.instance.playerCamp.Count)
            {
                return;
            }
            tagOutCharacter = GameStage.instance.playerCamp[tagInIndex];

            CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(mercenaryCreatureData.dataId);
            spawnTile = FindTagInAvailableMapTile(spawnTile, mercenaryCreatureData.data);
            // The mercenary spawns with the MercenaryTag that IsMercenaryCharacter checks, facing
            // the way the outgoing member faced.
            tagInCharacter = GameStage.instance.SpawnObject(StageObjectType.Player, mercenaryCreatureData.dataId, spawnTile, tagOutCharacter.assets.direction, 1.0f, "MercenaryTag", false, null, mercenaryCreatureData, true, creatureOption.isShowSoulGear);
        }
        else
        {
            // For Die the dead mercenary is not looked up, so tagOutCharacter stays null.
            if (tagExecutionType != TagExecutionType.Die)
            {
                if (tagInIndex < 0 || tagInIndex >= GameStage.instance.playerCamp.Count)
                {
                    return;
                }
                tagOutCharacter = GameStage.instance.playerCamp[tagInIndex];
                if (IsMercenaryCharacter(tagOutCharacter) == false)
                {
                    return;
                }
            }

            // Swapping back needs the hidden original to exist and not to have dropped out.
            if (_tagOuttedOriginalCharacter == null)
            {
                return;
            }
            if (_tagOuttedOriginalCharacter.DropOut == true)
            {
                return;
            }
            spawnTile = FindTagInAvailableMapTile(spawnTile, _tagOuttedOriginalCharacter);
            tagInCharacter = _tagOuttedOriginalCharacter;
        }

        // 용병을 사용하고 있는 경우 용병을 숨겨야 함
        GameStage.instance.playerCamp.TagOutMember(tagOutCharacter);
        // Swapping out the mercenary (or nothing, for Die) spends the tag and drops the mercenary
        // out, while swapping out an original hides it. With the start count of 1, one full
        // in-and-out cycle uses the only tag.
        if (IsMercenaryCharacter(tagOutCharacter) == true || tagOutCharacter == null)
        {
            // 기존 캐릭터로 대체한 경우
            remainTagCount -= 1;

            _tagOuttedOriginalCharacter = null;
            if (tagOutCharacter != null)
            {
                GameStage.instance.DropOutCharacter(tagOutCharacter);
            }
        }
        else
        {
            // 용병으로 대체한 경우
            _tagOuttedOriginalCharacter = tagOutCharacter;
        }

        // 캐릭터 소환
        GameStage.instance.playerCamp.TagInMember(tagInIndex, tagInCharacter, spawnTile);
        // A new mercenary gets two turns again, and a returning original heals 10% of max HP and
        // MP per mercenary turn used. After both turns, remainTurnCount 0 gives turnOverCount 2,
        // so a member with 1000 max HP heals 200; returning before any turn ends heals nothing.
        if (IsMercenaryCharacter(tagInCharacter) == true)
        {
            remainTurnCount = 2;
        }
        else
        {
            int turnOverCount = 2 - remainTurnCount;
            if (turnOverCount > 0)
            {
                float healedAmount = tagInCharacter.stats.maxHp * 0.1f * turnOverCount;
                // The cause records the heal floored to an int, while Healed gets the exact float.
                StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, tagInCharacter, StatChangeCauseKind.OrgCharacterTagIn, Mathf.FloorToInt(healedAmount), turnOverCount);
                tagInCharacter.stats.Healed(healedAmount, cause);

                float manaAmount = tagInCharacter.stats.maxMp * 0.1f * turnOverCount;
                tagInCharacter.stats.RecoverMana(manaAmount);
            }
        }

        // 사용자 입력 받는 단계 진행
        if (tagExecutionType == TagExecutionType.Manual)
        {
            GameStage.instance.playerCamp.StartMemberTurn(tagInCharacter);
        }
        else if (tagExecutionType == TagExecutionType.Reserved)
        {

        }
        else if (tagExecutionType == TagExecutionType.TurnOver || tagExecutionType == TagExecutionType.Die)
        {
            // Forced returns (TurnOver, Die) apply the original's defense stance passive; Reserved
            // does nothing here, and only Manual starts a member turn.
            tagInCharacter.skills.ApplyDefenseStancePassiveSkill();
        }

        // The event reports a tag-in when a mercenary arrives and a tag-out otherwise; the camera
        // then moves to the incoming character.
        EventGenerator.instance.TagEvent(tagDirType == TagDirType.PlayerToMercenary ? TagEventType.MercenaryCharacterTagIn : TagEventType.MercenaryCharacterTagOut);

        EffectManager.PlayEffect(EffectId.SpawnTag, tagInCharacter.gameObject);
        GameCamera.MoveTo(tagInCharacter.assets.tile, 0.0f, 0.0f, false);
        GameCamera.instance.DirectionTag();
    }

    /// <summary>
    /// Keeps a movable spawn tile. Otherwise it asks AIManager for candidate tiles with values from
    /// 5 up to one below the larger map side and takes the first movable one. On a 20x10 map that
    /// tries 5 to 19, and on a map whose larger side is 5 or less nothing is tried. If none fits,
    /// the original blocked tile is returned.
    /// </summary>
    GameMapTile FindTagInAvailableMapTile(GameMapTile spawnTile, CreatureData creatureData)
    {
        if (spawnTile.IsMovableTileWithData(creatureData) == false)
        {
            bool tagInPositionFound = false;
            int startLoopValue = 5;
            int length = GameStage.currentMap.mapLength > GameStage.currentMap.mapWidth ? GameStage.currentMap.mapLength : GameStage.currentMap.mapWidth;
            if (startLoopValue > length)
            {
                startLoopValue = length;
            }
            for (int i = startLoopValue; i < length; ++i)
            {
                GameMapTile[] list = AIManager.instance.GetEnableSpawnMaptiles(i, spawnTile);
                for (int j = 0; j < list.Length; ++j)
                {
                    if (list[j].IsMovableTileWithData(creatureData) == true)
                    {
                        spawnTile = list[j];
                        tagInPositionFound = true;
                        break;
                    }
                }
                if (tagInPositionFound == true)
                {
                    break;
                }
            }
        }
        return spawnTile;
    }

    /// <summary>
    /// Same search for the hidden original, checking movability for the Character rather than for
    /// creature data.
    /// </summary>
    GameMapTile FindTagInAvailableMapTile(GameMapTile spawnTile, Character character)
    {
        if (spawnTile.IsMovableTile(character) == false)
        {
            bool tagInPositionFound = false;
            int startLoopValue = 5;
            int length = GameStage.currentMap.mapLength > GameStage.currentMap.mapWidth ? GameStage.currentMap.mapLength : GameStage.currentMap.mapWidth;
            if (startLoopValue > length)
            {
                startLoopValue = length;
            }
            for (int i = startLoopValue; i < length; ++i)
            {
                GameMapTile[] list = AIManager.instance.GetEnableSpawnMaptiles(i, spawnTile);
                for (int j = 0; j < list.Length; ++j)
                {
                    if (list[j].IsMovableTile(character) == true)
                    {
                        spawnTile = list[j];
                        tagInPositionFound = true;
                        break;
                    }
                }
                if (tagInPositionFound == true)
                {
                    break;
                }
            }
        }
        return spawnTile;
    }
}
