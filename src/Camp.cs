/*
 * Keeps one side of a battle as an ordered list of characters and runs that side's turn cycle.
 * StartTurn or ResumeTurn picks a starting index and a number of member turns, and
 * StartTurnOfMember runs the current member. Each member's end-turn event then comes back through
 * EndTurnOfMember and NextMemberTurnInOrder, until the count runs out and EndTurnOfCamp fires
 * OnEndCampTurnEvent. currentMemberIndex, memberTurnCount and lastRemovedMemberIndex are the
 * shared state, and adding, removing, tagging and deaths all adjust them so the remaining turns
 * stay in step with the list. Membership changes also hook or unhook the camp from each
 * character's events, and pass ownership of changed map tiles on when a member leaves. Other
 * methods look members up by id, job, moving type or status effect, and decide cooperative offense
 * and defense plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A MonoBehaviour, so Unity calls its Start and OnDestroy and runs its coroutines; it also
/// enumerates its members through CharacterEnumerator.
/// </summary>
public class Camp : MonoBehaviour, IEnumerable
{
    GameCampTurnType _turnType;
    /// <summary>
    /// Turn order follows list order. Removing a member shifts every later member down one slot,
    /// which is why OnDieMember corrects the index fields.
    /// </summary>
    List<Character> members = new List<Character>();
    /// <summary>
    /// Highest list index any member had when it left since the last member turn began.
    /// StartTurnOfMember resets it to -1, and SetMmeberTurnCountForPVP compares it with the member
    /// count.
    /// </summary>
    public int lastRemovedMemberIndex = -1;
    /// <summary>
    /// -1 means no member is current. StartTurn begins at currentMemberIndex + 1, so -1 starts the
    /// turn at index 0.
    /// </summary>
    public int currentMemberIndex = -1;
    /// <summary>
    /// Member turns left in the running camp turn, counting the current one; set to -1 outside a
    /// camp turn.
    /// </summary>
    public int memberTurnCount = -1;

    /// <summary>
    /// Combat-type tallies of the starting lineup, filled once by CountStartType and then only
    /// read.
    /// </summary>
    int startDefenseTypeCount;
    int startOffenseTypeCount;
    int startBalanceTypeCount;
    int startScopeTypeCount;
    int startSupportTypeCount;
    bool allyTypeCounted;
    /// <summary>
    /// Set only from outside through SetStartMemberCount; nothing in this class derives it.
    /// </summary>
    int startMemberCount;
    /// <summary>
    /// Fetched from the GUI manager on first use in ShowCoopIconInCamp and reused afterwards.
    /// </summary>
    CoopPlayDirectionGUI coopPlayGUI;

    // Typed, so a foreach over a camp reads its members as characters.
    public CharacterEnumerator GetEnumerator()
    {
        return new CharacterEnumerator(members);
    }

    /// <summary>
    /// The non-generic interface form forwards to the typed enumerator above.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public GameCampType campType { get; set; }

    public GameCampTurnType turnType
    {
        get { return _turnType; }
        set { _turnType = value; }
    }

    /// <summary>
    /// Out-of-range reads return null and out-of-range writes are ignored, so index -1 raises no
    /// exception.
    /// </summary>
    public Character this[int index]
    {
        get
        {
            if (index < 0 || index >= members.Count)
                return null;
            return members[index];
        }
        set
        {
            if (index >= 0 && index < members.Count)
                members[index] = value;
        }
    }

    public int Count
    {
        get { return members.Count; }
    }

    /// <summary>
    /// Null while currentMemberIndex is -1 or past the end of the list, for example after the last
    /// members were removed.
    /// </summary>
    public Character currentMember
    {
        get
        {
            if (currentMemberIndex < 0 || currentMemberIndex >= members.Count)
                return null;

            return members[currentMemberIndex];
        }
    }

    public Character nextMember
    {
        get
        {
            // The index after the current one goes through UtilFunc.Wrap with bounds 0 and Count -
            // 1, then is range-checked again, so an empty camp yields null.
            int nextMemberIndex = UtilFunc.Wrap(0, currentMemberIndex + 1, members.Count - 1);

            if (nextMemberIndex < 0 || nextMemberIndex >= members.Count)
                return null;

            return members[nextMemberIndex];
        }
    }

    /// <summary>
    /// Members leave the list on death, removal and tag-out, so a camp with no members left counts
    /// as annihilated.
    /// </summary>
    public bool IsAnnihilated
    {
        get { return members.Count <= 0; }
    }

    /// <summary>
    /// These three are cleared at every StartTurnOfMember and filled by CooperativeOffensePlay or
    /// CooperativeDefencePlay.
    /// </summary>
    public bool IsCoopPlay { get; set; }
    public bool IsIntimacyCoopPlay { get; set; }
    public int CoopCount { get; set; }

    public int StartDefenseTypeCount
    {
        get { return startDefenseTypeCount; }
    }

    public int StartOffenseTypeCount
    {
        get { return startOffenseTypeCount; }
    }

    public int StartBalanceTypeCount
    {
        get { return startBalanceTypeCount; }
    }

    public int StartScopeTypeCount
    {
        get { return startScopeTypeCount; }
    }

    public int StartSupportTypeCount
    {
        get { return startSupportTypeCount; }
    }

    public bool AllyTypeCounted
    {
        get { return allyTypeCounted; }
    }

    public int StartMemberCount
    {
        get { return startMemberCount; }
    }

    public void SetStartMemberCount(int count)
    {
        startMemberCount = count;
    }    

    /// <summary>
    /// Null and dropped-out characters are ignored. A new member goes to the end of the list and
    /// gets the camp's event handlers. A running turn count grows by one when Global.IsValidValue
    /// accepts it, so the count covers the added slot.
    /// </summary>
    public void AddMember(Character member)
    {
        if (member == null)
            return;

        if (member.DropOut)
            return;        

        RegisterMemeberEvent(member);
        member.camp = this;
        members.Add(member);

        if (Global.IsValidValue(memberTurnCount))
            memberTurnCount++;

        // For monsters the current index is mostly reset to -1. In guild raid dungeons and in
        // in-order world boss stages, a creature whose mdata.boss is 100 also resets
        // memberTurnCount, and any exception while reading its data falls back to the plain index
        // reset. In other stages with in-order turns the index is left alone.
        if(member.characterType == CharacterType.Monster)
        {
            if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
            {
                try
                {
                    CreatureDataContainer monsterData = member.data as CreatureDataContainer;

                    if (monsterData != null)
                    {
                        if (monsterData.mdata.boss == 100)                        
                        {
                            currentMemberIndex = -1;
                            memberTurnCount = -1;
                        }
                        else
                        {
                            if (Global.IsValidValue(currentMemberIndex))
                                currentMemberIndex = -1;
                        }
                    }                    
                    else
                    {
                        if (Global.IsValidValue(currentMemberIndex))
                            currentMemberIndex = -1;
                    }
                }
                catch (System.Exception)
                {
                    if (Global.IsValidValue(currentMemberIndex))
                        currentMemberIndex = -1;
                }
            }
            else if (GameStage.instance.stageType == GameStageType.WorldBoss &&
                     turnType == GameCampTurnType.InOrder)
            {
                try
                {
                    CreatureDataContainer monsterData = member.data as CreatureDataContainer;

                    if (monsterData != null)
                    {
                        if (monsterData.mdata.boss == 100)
                        {
                            currentMemberIndex = -1;
                            memberTurnCount = -1;
                        }
                        else
                        {
                            if (Global.IsValidValue(currentMemberIndex))
                                currentMemberIndex = -1;
                        }
                    }
                    else
                    {
                        if (Global.IsValidValue(currentMemberIndex))
                            currentMemberIndex = -1;
                    }
                }
                catch (System.Exception)
                {
                    if (Global.IsValidValue(currentMemberIndex))
                        currentMemberIndex = -1;
                }
            }
            else if (turnType != GameCampTurnType.InOrder)
            {
                if (Global.IsValidValue(currentMemberIndex))
                    currentMemberIndex = -1;
            }
                            
            // Monsters and players are both registered with SpeakMonsterManager; other character
            // types, such as the ruler, are not. Only players get a spawn sequence.
            SpeakMonsterManager.instance.AddData(member);
        }
        else if(member.characterType == CharacterType.Player)
        {
            member.SetSpawnSequence();
            SpeakMonsterManager.instance.AddData(member);
        }
    }

    /// <summary>
    /// Keeps the largest index seen. A character that is no longer listed gives IndexOf -1, which
    /// never raises the field above its -1 reset.
    /// </summary>
    public void SetLastRemovedMemberIndex(Character member)
    {
        int index = members.IndexOf(member);
        if (lastRemovedMemberIndex < index)
            lastRemovedMemberIndex = index;
    }

    /// <summary>
    /// The index must be recorded before Remove, because IndexOf finds nothing afterward. With
    /// dropOut true the stage also drops the character out. The turn count shrinks by one when
    /// valid, while currentMemberIndex is left as is. Characters already dropped out are not
    /// removed here.
    /// </summary>
    public void RemoveMember(Character member, bool dropOut = true)
    {
        if (member == null)
            return;

        if (member.DropOut)
            return;

        UnregisterMemeberEvent(member);
        member.camp = null;
        SetLastRemovedMemberIndex(member);
        members.Remove(member);

        if (dropOut)
            GameStage.instance.DropOutCharacter(member);

        if (Global.IsValidValue(memberTurnCount))
            memberTurnCount--;
    }

    /// <summary>
    /// Returns the live list itself, so changes made through it skip the event and turn bookkeeping
    /// done by AddMember and RemoveMember.
    /// </summary>
    public List<Character> GetMembers()
    {
        return members;
    }

    /// <summary>
    /// These handlers drive turn advance and the two death stages. UnregisterMemeberEvent must stay
    /// its mirror, so that a character who has left can no longer move this camp's turn.
    /// </summary>
    void RegisterMemeberEvent(Character member)
    {
        member.OnEndTurnEvent += OnEndTurnOfMember;
        member.OnDieEvent += OnDieMember;
        member.OnDeadEvent += OnDeadMember;
    }

    void UnregisterMemeberEvent(Character member)
    {
        member.OnEndTurnEvent -= OnEndTurnOfMember;
        member.OnDieEvent -= OnDieMember;
        member.OnDeadEvent -= OnDeadMember;
    }

    /// <summary>
    /// First match wins; returns null when no member has that data id.
    /// </summary>
    public Character GetMemberWithDataId(int dataId)
    {
        foreach (Character member in members)        
            if (member.data.id == dataId)
                return member;
        
        return null;
    }

    /// <summary>
    /// A match is decided by GameRule.IsSameCreature, not by equal ids.
    /// </summary>
    public Character GetSameCreatureWithDataId(int dataId)
    {
        foreach (Character member in members)
            if (GameRule.IsSameCreature(member.data.id, dataId))
                return member;

        return null;
    }

    public Character GetMemberWithCreatureInstanceId(long instanceId)
    {
        foreach (Character member in members)        
            if (member.instanceID == instanceId)
                return member;        

        return null;
    }

    /// <summary>
    /// Counts by the data's job type; the overload below asks each member's stats for a moving type
    /// instead.
    /// </summary>
    public int CountOf(JobType jobType)
    {
        int count = 0;
        for (int i = 0; i < members.Count; i++)
        {
            if (members[i].data.jobType == jobType)
                count++;
        }

        return count;
    }

    public int CountOf(MovingType movingType)
    {
        int count = 0;
        for (int i = 0; i < members.Count; i++)
        {
            if (members[i].stats.HasMovingType(movingType))
                count++;
        }

        return count;
    }

    public bool IsMember(Character character)
    {
        foreach (Character member in members)        
            if (member == character)
                return true;

        return false;
    }

    /// <summary>
    /// Static and takes the camp as an argument. Returns null rather than an empty list when the
    /// camp is null or no other member has a takable effect of that type, so callers must check for
    /// null. The given target is skipped, and at most one effect is taken from each member.
    /// </summary>
    public static List<StatusEffect> FindStatusEffectsOfMember(Camp camp, SkillEffectType effectType, Character target = null)
    {
        if (camp == null)
            return null;

        List<StatusEffect> statusEffects = null;

        foreach (Character member in camp.members)
        {
            if (member == target)
                continue;

            StatusEffect statusEffect = member.effects.GetTakableEffect(effectType);
            if (statusEffect != null)
            {
                if (statusEffects == null)
                    statusEffects = new List<StatusEffect>();

                statusEffects.Add(statusEffect);
            }
        }

        return statusEffects;
    }

    /// <summary>
    /// Matches by reference; returns -1 for null or for a character that is not a member.
    /// </summary>
    public int FindIndexOfMember(Character findMember)
    {
        return findMember == null ? -1 : members.FindIndex(o => o == findMember);
    }

    /// <summary>
    /// True when any member other than the caster stands on a tile whose attribute is one of the
    /// three affected-tile kinds.
    /// </summary>
    public bool IsMemberInEffectRangeWithTileAttribute(Character caster)
    {
        for (int i = 0; i < members.Count; i++)
        {
            if (caster == members[i])
                continue;
            if (members[i].assets.tile.attribute == TileAttribute.AffectedTile
                || members[i].assets.tile.attribute == TileAttribute.AffectedTileWithAlly
                || members[i].assets.tile.attribute == TileAttribute.AffectedTileWithEnemy)
                return true;
        }

        return false;
    }

    void Awake()
    {

    }

    void Start()
    {
        // Builds members from the ResourceTemplate objects placed under the current map. A
        // template whose name matches a creature's graphic prefab becomes a Player in the player
        // camp when no monster data exists for that creature, or a Monster in the Opponent0 camp
        // when it does. Templates that fit neither case leave character null, which AddMember
        // ignores.
        ResourceTemplate[] templates = GameStage.currentMap.GetComponentsInChildren<ResourceTemplate>();
               
        if (templates != null)
        {
            foreach (ResourceTemplate t in templates)
            {
                CreatureData cdata = CreatureDataManager.GetDataWithValue(CreatureData.iGraphicPrefeb, t.name);

                if (cdata == null)
                    continue;

                MonsterData mdata = MonsterDataManager.GetDataWithValue(MonsterData.iCreatureid,(object)( cdata.creatureId));

                Character character = null;
                if ( mdata == null && campType == GameCampType.Player)
                {
                    character = ResourceManager.CreateCharacter(typeof(Player), cdata.creatureId, null, null, null, t.gameObject);

                    character.assets.ResetPositionOnTile();
                    character.assets.ResetRotationOnTile(DirectionType.BackLeft);
                }
                else if(mdata != null && campType == GameCampType.Opponent0)
                {
                    character = ResourceManager.CreateCharacter(typeof(Monster), mdata.monsterId, null, null, null, t.gameObject);
                    character.assets.ResetPositionOnTile();
                    character.assets.ResetRotationOnTile(DirectionType.FrontRight);
                }

                AddMember(character);

            }
        }

        // The System0 camp always gets one Ruler, created with id -1 and no template.
        if (campType == GameCampType.System0)
        {
            Character ruler = ResourceManager.CreateCharacter(typeof(Ruler), -1, null, null, null, null);
            // Parented to the stage root rather than to a map template.
            ruler.transform.parent = GameStage.rootGo.transform;
            AddMember(ruler);
        }
    }

    /// <summary>
    /// Places a character spawned later the same way Start does: the player camp faces BackLeft,
    /// every other camp faces FrontRight, and system members go under the stage root.
    /// </summary>
    void OnCompleteSpawningInMap(Character member, List<object> parameters)
    {
        member.assets.ResetPositionOnTile();
        member.assets.ResetRotationOnTile(campType == GameCampType.Player ? DirectionType.BackLeft : DirectionType.FrontRight);

        if (campType == GameCampType.System0)
            member.transform.parent = GameStage.rootGo.transform;

        AddMember(member);
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Only the system camp destroys its members' game objects along with itself; other camps leave
    /// theirs in place.
    /// </summary>
    void OnDestroy()
    {
        if (campType == GameCampType.System0)
        {
            foreach (Character member in members)
                if (member != null)
                    UtilFunc.Destroy(member.gameObject);
        }

    }
    
    void Update()
    {

    }

    /// <summary>
    /// Clears the turn state before each member's own StartGame, so the first StartTurn begins at
    /// index 0.
    /// </summary>
    public void StartGame()
    {
        currentMemberIndex = -1;
        memberTurnCount = -1;
        
        foreach (Character member in members)        
            member.StartGame();
        
        return;
    }

    /// <summary>
    /// Applies each member's passive skills and passes excludeDebuff along; null list entries are
    /// skipped.
    /// </summary>
    public void LateStartGame(bool excludeDebuff)
    {
        for(int i = 0; i < members.Count; i++)
        {
            if (members[i] == null)
                continue;

            members[i].skills.ApplyPassiveSkill(excludeDebuff);            
        }
    }

    public void LateStartGame()
    {
        foreach (Character member in members)
            member.LateStartGame();

        return;
    }

    public void PostStartGame()
    {
        foreach (Character member in members)
            member.PostStartGame();

        return;
    }

    /// <summary>
    /// Members already present apply their passives only to the newcomers. Each newcomer then
    /// applies the dungeon passives for its own character type. TagInMember calls this on both
    /// camps.
    /// </summary>
    public void IntrudeGame(List<Character> intrudedMembers)
    {
        foreach (Character member in members)
        {
            if (!intrudedMembers.Contains(member))
                member.skills.ApplyPassiveSkillToTargetsOnly(intrudedMembers);
        }

        foreach (Character intrudedMember in intrudedMembers)
        {
            intrudedMember.ApplyDungeonPassiveSkill(intrudedMember.characterType);
        }
    }

    /// <summary>
    /// Clears the turn state the same way StartGame does, then lets each member finish.
    /// </summary>
    public void GameOver()
    {
        currentMemberIndex = -1;
        memberTurnCount = -1;
 
        foreach (Character member in members)
            member.GameOver();

        return;
    }

    /// <summary>
    /// An empty camp ends its turn at once. Otherwise the turn starts after the last current
    /// member: index -1 after StartGame starts at 0, and index 2 starts at 3.
    /// </summary>
    public void StartTurn()
    {
        if (members.Count <= 0)
        {
            EndTurnOfCamp();
            return;
        }

        StartCoroutine(CoFirstMemberTurnInOrder(currentMemberIndex + 1));
    }

    /// <summary>
    /// Sets up a camp turn. With in-order turns, memberTurnCount covers the members from the start
    /// index to the end: 5 members starting at index 2 give 3 turns. Otherwise a nightmare stage
    /// allows 1 turn, and other stages leave the count to SetMmeberTurnCountForPVP.
    /// </summary>
    IEnumerator CoFirstMemberTurnInOrder(int startTurnMemberIndex, bool isCreateSnapShot = true)
    {
        currentMemberIndex = UtilFunc.Wrap(0, startTurnMemberIndex, members.Count - 1);

        if (turnType == GameCampTurnType.InOrder)
            memberTurnCount = members.Count - currentMemberIndex;
        else
        {
            if (GameStage.instance.stageType == GameStageType.NightMare)
            {
                memberTurnCount = 1;
            }
            else
            {
                SetMmeberTurnCountForPVP();
            }
        }


        // For each member that is neither destroyed nor dropped out, members[i] has its turn
        // reset, and the member at offset i from the current index gets turnNo i for the first
        // memberTurnCount offsets and -1 after them. With 4 members, current index 2 and a count
        // of 2, index 2 gets 0, index 3 gets 1, and indexes 0 and 1 get -1. Map object camps skip
        // this.
        if (campType != GameCampType.MapObject)
        {
            for (int i = 0; i < members.Count; i++)
            {
                if (IsDestroyedMember(members[i]))
                    continue;

                if (members[i].DropOut)
                    continue;

                members[i].ResetMemberTurn();
                members[(currentMemberIndex + i) % members.Count].turnNo = (i < memberTurnCount ? i : -1);
            }
        }

        // Player and Opponent0 camps show the camp turn GUI and wait 0.33 seconds before the first
        // member acts.
        if (campType == GameCampType.Player || campType == GameCampType.Opponent0)
        {
            GUIManager.instance.uiGameGUI.StartCampTurn(campType, this);
            yield return new WaitForSeconds(0.33f);
        }

        // No member's turn is started once the mission is completed (the battle given up during the wait).
        if (GameStage.instance.missionMgr.isCheckMssionCompleted)
            yield break;

        StartTurnOfMember(isCreateSnapShot);
    }

    /// <summary>
    /// Decides how many members act in a turn that is not in order, by looking at the opponent
    /// camp. It compares where that camp's next index lands after UtilFunc.Wrap with its last and
    /// first slots, and checks whether that camp took the stage's first turn. In the cases that
    /// allow it, this camp plays to the end of its list (Count - currentMemberIndex), unless
    /// lastRemovedMemberIndex is at or beyond the current Count. That exception, the remaining
    /// cases and every camp other than Player and Opponent0 get a single turn.
    /// </summary>
    void SetMmeberTurnCountForPVP()
    {
        if (campType == GameCampType.Player || campType == GameCampType.Opponent0)
        {
            Camp otherCamp = currentMember.opponentCamp;

            if (UtilFunc.Wrap(0, otherCamp.currentMemberIndex + 1, otherCamp.Count - 1) == otherCamp.Count - 1)
            {
                if (UtilFunc.Wrap(0, otherCamp.currentMemberIndex + 1, otherCamp.Count - 1) == 0)
                {
                    if (lastRemovedMemberIndex >= members.Count)
                        memberTurnCount = 1;
                    else
                        memberTurnCount = members.Count - currentMemberIndex;
                }
                else
                {
                    if (otherCamp.campType == GameStage.instance.firstTurnCamp)
                        memberTurnCount = 1;
                    else
                    {
                        if (lastRemovedMemberIndex >= members.Count)
                            memberTurnCount = 1;
                        else
                            memberTurnCount = members.Count - currentMemberIndex;

                    }
                }
            }
            else
            {
                if (UtilFunc.Wrap(0, otherCamp.currentMemberIndex + 1, otherCamp.Count - 1) == 0)
                {
                    if (otherCamp.campType == GameStage.instance.firstTurnCamp)
                    {
                        if (lastRemovedMemberIndex >= members.Count)
                            memberTurnCount = 1;
                        else
                            memberTurnCount = members.Count - currentMemberIndex;

                    }
                    else
                        memberTurnCount = 1;
                }
                else
                    memberTurnCount = 1;
            }
        }
        else
            memberTurnCount = 1;
    }
    
    /// <summary>
    /// A destroyed character, or one without stats, counts as destroyed, so the turn setup loop
    /// skips it. In that case its last damage log is sent to the server as an exception entry when
    /// a LogReporter exists.
    /// </summary>
    bool IsDestroyedMember(Character character)
    {
        // A null character counts as destroyed straight away and is not logged.
        bool preCheck = false;
        if (character == null)
            return true;

        if (character.Destroyed)
            preCheck = true;

        if ( character.stats == null)
            preCheck = true;

        if (preCheck)
        {
            string lastDamageLog = character.lastDamageLog;

            if (LogReporter.instance != null)
            {
                string dest = string.Format("Camp.IsDestroyedMember()");
                LogReporter.instance.SendLogToServer(lastDamageLog, dest, LogType.Exception);
            }            
        }
        
        return preCheck;
    }

    /// <summary>
    /// Runs before every member turn: it clears the coop flags and fires the raid score UI events.
    /// A member turn runs only while memberTurnCount is positive and a current member exists;
    /// otherwise the camp turn ends. A stage snapshot is taken first unless the turn is being
    /// resumed.
    /// </summary>
    void StartTurnOfMember(bool isCreateSnapShot = true)
    {
        IsCoopPlay = false;
        CoopCount = 0;
        IsIntimacyCoopPlay = false;

        ExecuteDirectingScoreUIEvent();

        bool isMemberTurnCountCorrectness = (memberTurnCount > 0 && members.Count > 0 && currentMember != null);

        if (isMemberTurnCountCorrectness)
        {
            if(isCreateSnapShot)
                GameStage.instance.CreateSnapShot();

            // Removals during the previous member turn no longer count once a new member turn
            // starts.
            lastRemovedMemberIndex = -1;

            // Each member turn starts with the rule's default turn-changing delay and no extra box
            // time.
            GameRule.instance.actualTurnChangingDelay = GameRule.instance.turnChangingDelay;
            GameRule.instance.coocooBoxTurnChangingAdditionalTime = 0f;

            // Uncontrolled map objects go straight to the end of their turn. A member whose
            // IsStartTurn is false has the battle and score turns closed and is passed over
            // without acting.
            if (EnableSkipMapObjTurn())
            {
                EndTurnOfMember();
            }
            else if (currentMember.IsStartTurn())
            {
                StartMemberTurn(currentMember);
            }
            else
            {
                BattleManager.instance.EndTurn();
                ScoreManager.instance.EndTurn();
                EndTurnOfMember();
            }            
        }
        else
        {
            EndTurnOfCamp();
        }
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not skip the following tile. A tile is removed once
    /// its SystemTurn returns true.
    /// </summary>
    public void ProcessTileTurn(Character member)
    {
        for (int i = GameStage.currentMap.TypeChangedTiles.Count - 1; i >= 0; --i)
        {
            if (GameStage.currentMap.TypeChangedTiles[i].IsCheckTiming(member))
            {
                if (GameStage.currentMap.TypeChangedTiles[i].SystemTurn())
                    GameStage.currentMap.TypeChangedTiles.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Reverts and removes every changed tile the member owns, walking backwards for the same
    /// reason as ProcessTileTurn.
    /// </summary>
    public void RestoreTileEffectby(Character member)
    {
        for (int i = GameStage.currentMap.TypeChangedTiles.Count - 1; i >= 0; --i)
        {
            if (GameStage.currentMap.TypeChangedTiles[i].IsOwnedBy(member))
            {
    
                GameStage.currentMap.TypeChangedTiles[i].RevertTileChange();
                GameStage.currentMap.TypeChangedTiles.RemoveAt(i);

            }
        }
    }

    /// <summary>
    /// Hands the member's tile ownership to CharTo along with extra turns, and the tiles stay
    /// listed. Nothing happens when CharTo is null or dropped out.
    /// </summary>
    public void RelayTileEffectOwner(Character CharFrom, Character CharTo, int AdditionalTurn = 0)
    {

        if (CharTo != null && !CharTo.DropOut)
        {
            for (int i = GameStage.currentMap.TypeChangedTiles.Count - 1; i >= 0; --i)
            {
                if (GameStage.currentMap.TypeChangedTiles[i].IsOwnedBy(CharFrom))
                {
                    GameStage.currentMap.TypeChangedTiles[i].RelayChangeEffectTo(CharTo, AdditionalTurn);
                }
            }

        }
    }

    /// <summary>
    /// Circular, so the last member's next is the first. With a single member the result is that
    /// member itself, which OnDieMember treats as having no successor. Returns null when the target
    /// is not a member.
    /// </summary>
    Character GetNextMemberof(Character TargetMember)
    {
        int TargetIdx = -1;
        for (int i = 0; i < members.Count; ++i )
        {
            if(members[i] == TargetMember )
            {
                TargetIdx = i;
                break;
            }
        }
        if (TargetIdx < 0) return null;

        int NextIdx = (TargetIdx+1) % members.Count;

        return members[NextIdx];
    }

    /// <summary>
    /// Tiles tick for the acting member and, when it is a mercenary standing in for a tagged-out
    /// original, for that original too. Then the score turn, the battle turn, the start-turn event
    /// and the character's own StartTurn run in that order.
    /// </summary>
    public void StartMemberTurn(Character character)
    {

        ProcessTileTurn( character );

        if (BattleManager.instance.tagManager.IsMercenaryCharacter(character) && BattleManager.instance.tagManager.tagOuttedOriginalCharacter != null)
            ProcessTileTurn(BattleManager.instance.tagManager.tagOuttedOriginalCharacter);

          
        ScoreManager.instance.StartTurn();
        BattleManager.instance.StartTurn(character);

        if (OnStartTurnOfMemberEvent != null)
            OnStartTurnOfMemberEvent();


        character.StartTurn();
    }


    /// <summary>
    /// Calls SetStartTurnCharacter on every member, in list order.
    /// </summary>
    public void SetStartTurnOtherMemeber()
    {

        for(int i = 0; i < members.Count; i++)
        {
            members[i].SetStartTurnCharacter();
        }
     
    }

    /// <summary>
    /// Handles any member's end-turn event; it ends the turn of whoever is current, not of the
    /// sender.
    /// </summary>
    void OnEndTurnOfMember()
    {
        StartCoroutine(CoEndTurnOfMemberWhenEventsEnd(currentMember));
    }

    /// <summary>
    /// A missing or dropped-out member waits the turn-changing delay. A skip-turn character
    /// advances on the next frame, and any other waits the larger of Character.endTurnDelay and
    /// that delay.
    /// </summary>
    IEnumerator CoEndTurnOfMemberWhenEventsEnd(Character member)
    {
        if( member == null || member.DropOut )
        {
            yield return new WaitForSeconds(GameRule.instance.actualTurnChangingDelay);
            EndTurnOfMember();
        }
        else
        {
            yield return (member.IsSkipTurnCharacter()) ? null : new WaitForSeconds(Mathf.Max(Character.endTurnDelay, GameRule.instance.actualTurnChangingDelay));
            EndTurnOfMember();
        }
        
    }

    /// <summary>
    /// Does nothing when the stage refuses further member turns.
    /// </summary>
    public void EndTurnOfMember()
    {
        if (GameStage.instance.ProcessEnableMemeberTurn() == false)
            return;

        // No next turn is started once the mission is completed (its result is on its way).
        if (GameStage.instance.missionMgr.isCheckMssionCompleted)
            return;

        NextMemberTurnInOrder();
    }

    /// <summary>
    /// Decrements first. With 1 turn left the count drops to 0 and the index stays, so
    /// StartTurnOfMember ends the camp turn. With 3 left it drops to 2 and the next member becomes
    /// current.
    /// </summary>
    void NextMemberTurnInOrder()
    {
        if ((--memberTurnCount) > 0)
            currentMemberIndex++;

        StartTurnOfMember();
    }

    /// <summary>
    /// True only for a MapObject flagged isNotControllObject.
    /// </summary>
    bool EnableSkipMapObjTurn()
    {
        MapObject mapObj = currentMember as MapObject;

        if (mapObj == null)
            return false;

        if (!mapObj.isNotControllObject)
            return false;

        return true;
    }

    /// <summary>
    /// In-order camps reset the index to -1 so the next camp turn restarts at 0, and this happens
    /// even when the stage refuses to proceed. Other modes keep the index, so the next turn
    /// continues after the last member that acted.
    /// </summary>
    void EndTurnOfCamp()
    {
        if (turnType == GameCampTurnType.InOrder)
            currentMemberIndex = -1;

        if (GameStage.instance.ProcessEnableMemeberTurn() == false)
            return;
        
        StartCoroutine(IEEndTurnOfCamp());
    }

    /// <summary>
    /// After 0.1 seconds each member ends its camp turn, the count is cleared, listeners are told
    /// and the GUI closes the camp turn.
    /// </summary>
    IEnumerator IEEndTurnOfCamp()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (Character member in members)
        {
            member.EndCampTurn();
        }

        memberTurnCount = -1;

        if (OnEndCampTurnEvent != null)
            OnEndCampTurnEvent();

        GUIManager.instance.uiGameGUI.EndCampTurn(campType);
    }

    /// <summary>
    /// Does the same member cleanup as IEEndTurnOfCamp, without the delay, the event or the GUI.
    /// </summary>
    public void CampMemberEndTurn()
    {
        memberTurnCount = -1;

        foreach (Character member in members)
            member.EndCampTurn();
    }

    /// <summary>
    /// Members get their system turn before the battle and score managers get theirs.
    /// </summary>
    public void StartSystemTurn()
    {
        foreach (Character member in members)        
            member.StartSystemTurn();
        
        BattleManager.instance.StartSystemTurn();
        ScoreManager.instance.StartSystemTurn();
    }
    
    /// <summary>
    /// Handles a member's death while keeping the turn cursor on the right member. The end-turn and
    /// die handlers are removed at once, but the dead handler stays until OnDeadMember. When
    /// mercenaries are in use, the tag manager may first add an offset to the removed index, and a
    /// dying mercenary skips both adjustments below.
    /// </summary>
    void OnDieMember(Character diedMember)
    {
        diedMember.OnEndTurnEvent -= OnEndTurnOfMember;
        diedMember.OnDieEvent -= OnDieMember;
        int removedIndex = members.IndexOf(diedMember);

        bool bCheckRewardableTarget = true;
        bool bDopTurnCheck = (diedMember == BattleManager.instance.currentTurnCaster);
       

        if (BattleManager.instance.tagManager.isUsingMercenaryCharacter)
        {
            removedIndex += BattleManager.instance.tagManager.HandleMercenaryCharacterDie(diedMember);
                        
            if (BattleManager.instance.tagManager.IsMercenaryCharacter(diedMember))
                bCheckRewardableTarget = false;
        }

        // A removal at or before the current index moves the index back one: with current index 3
        // and member 1 dying, index 2 still points to the same character. A removal after it drops
        // one pending turn instead.
        if (removedIndex <= currentMemberIndex)
        {
            if(bCheckRewardableTarget)
                currentMemberIndex--;
        }
        else
        {
            if (bCheckRewardableTarget)
                memberTurnCount--;
        }

        // Passives are undone, and tile effects pass to the next member in the list with one extra
        // turn. If no member besides the dead one is left, its tile changes are reverted.
        diedMember.skills.UnapplyPassiveSkill();

        Character NextMember = GetNextMemberof(diedMember);
        if (NextMember != null && NextMember != diedMember)
        {
            RelayTileEffectOwner(diedMember, NextMember, 1);
        }
        else
        {
            RestoreTileEffectby(diedMember);
        }

        SetLastRemovedMemberIndex(diedMember);
        members.Remove(diedMember);

        if (OnDieMemberEvent != null)
            OnDieMemberEvent(this, diedMember);

        // The camp moves on by itself only when the dying member was the current caster.
        if (bDopTurnCheck)
        {          
            diedMember.UnsetGameObjectMarks(true);

            BattleManager.instance.ClearReconizeTarget();
            StartCoroutine(CoNextMemberTurnInOrderWhenEventsEnd());
        }
    }

    /// <summary>
    /// Waits for the battle state to end and for the delay, then advances unless the mission is
    /// completed or a defense stage is preparing its next wave.
    /// </summary>
    IEnumerator CoNextMemberTurnInOrderWhenEventsEnd()
    {        
        yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());
        yield return new WaitForSeconds(GameRule.instance.actualTurnChangingDelay);

        if (GameStage.instance.missionMgr.isCheckMssionCompleted)
            yield break;

        if (GameStage.instance.stageType == GameStageType.Defense && DungeonDefenseManager.instance.isPreparingNextWave)
            yield break;

        NextMemberTurnInOrder();      
    }

    /// <summary>
    /// Second death stage: listeners are told, then the character is animated out and dropped.
    /// </summary>
    void OnDeadMember(Character deadMember)
    {
        deadMember.OnDeadEvent -= OnDeadMember;

        if (OnDeadMemberEvent != null)
            OnDeadMemberEvent(this, deadMember);

        StartCoroutine(CoDeadMemberDirection(deadMember));
    }

    /// <summary>
    /// The character is detached from its parent. After a second it goes through the tag manager's
    /// die handling and is dropped out from the stage. The null check covers an object destroyed
    /// during the wait.
    /// </summary>
    IEnumerator CoDeadMemberDirection(Character deadMember)
    {

        deadMember.transform.parent = null;
        yield return new WaitForSeconds(1f);


        if (deadMember != null)
        {
            BattleManager.instance.tagManager.DoDieTagExecution(deadMember);
            GameStage.instance.DropOutCharacter(deadMember);
        }
    }

    /// <summary>
    /// True when the current skill allows coop play and any other member would join in offense.
    /// </summary>
    public bool CanCoopPlayInCamp(Character caster, Character casterTarget)
    {
        if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
            return false;

        for (int i = 0; i < Count; i++)
        {
            Character characterInCamp = members[i];

            if (characterInCamp == caster)
                continue;

            if (characterInCamp.GetCooperativePlayType(caster, casterTarget) == CoopPlayType.Offence)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same search, but in guild raid dungeons the first offense-ready member decides alone: only
    /// an intimacy relation with the caster gives true, and later members are not checked.
    /// </summary>
    public bool CanGetCoopPlayAdvantage(Character caster, Character casterTarget)
    {
        if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
            return false;

        for (int i = 0; i < Count; i++)
        {
            Character characterInCamp = members[i];

            if (characterInCamp == caster)
                continue;

            if (characterInCamp.GetCooperativePlayType(caster, casterTarget) == CoopPlayType.Offence)
            {
                if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
                {
                    if (IntimacyDataManager.AreTheyIntimacyRelationship(characterInCamp, caster))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Marks every offense-ready member other than the caster with a coop icon, then plays the coop
    /// direction GUI for them; the GUI runs even when no member qualified. Nothing happens while
    /// the battle is exiting or when the skill does not allow coop play.
    /// </summary>
    public void ShowCoopIconInCamp(Character caster, Character casterTarget)
    {
        if (GameStage.instance.IsBattleExitState)
            return;

        if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
            return;


        List<Character> coopMembers = new List<Character>();

        for (int i = 0; i < Count; i++)
        {
            Character characterInCamp = members[i];

            if (characterInCamp == caster)
                continue;

            if (characterInCamp.GetCooperativePlayType(caster, casterTarget) == CoopPlayType.Offence)
            {
                coopMembers.Add(characterInCamp);
                characterInCamp.assets.hud.ShowCoopIcon(true);
            }
        }

        //COOP Direction
        if (coopPlayGUI == null)
            coopPlayGUI = GUIManager.instance.GetWindow(WindowType.CoopPlayDirectionGUI) as CoopPlayDirectionGUI;
        coopPlayGUI.StartDirection(coopMembers);
        coopPlayGUI.StartCoopAnimaition();

        coopMembers.Clear();
    }

    /// <summary>
    /// Same reset as StartGame, without notifying members.
    /// </summary>
    public void InitializeTurn()
    {
        currentMemberIndex = -1;
        memberTurnCount = -1;
    }

    public void ResumeGame()
    {        
        foreach (Character member in members)        
            member.ResumeGame();        
    }

    /// <summary>
    /// Unlike StartTurn, restarts at the current member rather than the next one, and takes no
    /// snapshot.
    /// </summary>
    public void ResumeTurn()
    {
        if (members.Count <= 0)
        {
            EndTurnOfCamp();
            return;
        }
        
        StartCoroutine(CoFirstMemberTurnInOrder(currentMemberIndex, isCreateSnapShot: false));
    }

    /// <summary>
    /// Resets the coop fields and then fills them. IsCoopPlay is set when any other member joins,
    /// CoopCount counts the joiners, and IsIntimacyCoopPlay is set when at least one joiner has an
    /// intimacy relation with the caster.
    /// </summary>
    public bool CooperativeOffensePlay(Character caster, Character castee)
    {
        IsCoopPlay = false;
        CoopCount       = 0;
        IsIntimacyCoopPlay = false;

        if (!GameRule.instance.IsCastableSkillWithCoopPlay(caster.skills.currentSkill))
            return false;



        foreach (Character member in members)
        {
            if (member != caster && member.CooperativeOffensePlayWith(caster, castee, null))
            {
                IsCoopPlay = true;
                CoopCount++;
                IsIntimacyCoopPlay = IsIntimacyCoopPlay || IntimacyDataManager.AreTheyIntimacyRelationship(member, caster);
            }
        }

        return IsCoopPlay;
    }

    /// <summary>
    /// Defensive counterpart with no skill check; CooperativeDefensePlayWith receives the castee
    /// before the caster.
    /// </summary>
    public bool CooperativeDefencePlay(Character caster, Character castee)
    {
        IsCoopPlay = false;
        CoopCount       = 0;
        IsIntimacyCoopPlay = false;

        foreach (Character member in members)
        {
            if (member != caster && member.CooperativeDefensePlayWith(castee, caster, null))
            {
                IsCoopPlay = true;
                CoopCount++;
                IsIntimacyCoopPlay = IsIntimacyCoopPlay || IntimacyDataManager.AreTheyIntimacyRelationship(member, caster);
            }
        }

        return IsCoopPlay;
    }

    public List<Character> GetCooperativePlayingMembers()
    {
        // The local list shadows the field, so the loop must read this.members.
        List<Character> members = new List<Character>();
        foreach (Character member in this.members)
        {
            // A member counts when it holds a coop offense state or a coop defense state.
            if (member.states.HasState<CoopOffenseState>() || member.states.HasState<CoopDefenseState>())
                members.Add(member);
        }

        return members;
    }

    /// <summary>
    /// Adds up every member's takable effect values of that type; a camp without members gives 0.
    /// </summary>
    public float GetSumOfAllEffectValue(SkillEffectType effectType, StatusEffectContainerType containerType)
    {
        float value = 0f;
        foreach (Character member in members)
            value += member.effects.GetSumOfAllTakableEffectValues(effectType, containerType);

        return value;
    }

    public void ShowOtherJobTypeToOpponentMembers(Character caster, bool isActive)
    {
        if (caster.opponentCamp == null)
            return;
    }

    /// <summary>
    /// Removes a member without a death. When a mercenary leaves and the tagged-out original is
    /// still in play, its tile effects pass to the original; otherwise they stay with the member
    /// itself, with one extra turn. Passives, effects and the turn are cleared before events are
    /// unhooked and the member leaves the list. memberTurnCount is not changed here.
    /// </summary>
    public void TagOutMember(Character member)
    {
        if (member == null)
            return;

        if (member.DropOut)
            return;

        if (BattleManager.instance.tagManager.IsMercenaryCharacter(member) && BattleManager.instance.tagManager.tagOuttedOriginalCharacter != null && BattleManager.instance.tagManager.tagOuttedOriginalCharacter.DropOut == false )
            RelayTileEffectOwner(member, BattleManager.instance.tagManager.tagOuttedOriginalCharacter, 1);
        else
            RelayTileEffectOwner(member, member, 1);

        member.skills.UnapplyPassiveSkill();
        member.effects.RemoveAllEffects(StatusEffectContainerType.All, false);
        member.ClearTurn();
        GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoAwakeningSkillReaminTurnUIUpdate);

        UnregisterMemeberEvent(member);
        member.camp = null;
        SetLastRemovedMemberIndex(member);
        members.Remove(member);

        member.transform.parent = null;
        member.TagOut();
    }

    /// <summary>
    /// Inserts the member at the given index, which also becomes its turnNo; List.Insert throws
    /// when the index is past Count. The member is placed on the tag-in tile before TagIn runs.
    /// </summary>
    public void TagInMember(int index, Character member, GameMapTile tagInTile)
    {
        if (member == null)
            return;

        if (member.DropOut)
            return;

        member.turnNo = index;

        RegisterMemeberEvent(member);
        member.camp = this;

        members.Insert(index, member);
        member.ResetOrgPosition(tagInTile);
        member.assets.tile = tagInTile;
        member.transform.localPosition = Vector3.zero;
        member.assets.ResetPositionOnTile();
        member.TagIn();

        // In player and Opponent0 camps, both camps then apply their passives to the newcomer,
        // before its own passives, the stage invocations and the stand-on-tile preconditions are
        // updated.
        if (campType == GameCampType.Player || campType == GameCampType.Opponent0)
        {
            List<Character> intrudedMember = new List<Character>();
            intrudedMember.Add(member);

            GameStage.instance.playerCamp.IntrudeGame(intrudedMember);
            GameStage.instance.opponentCamp.IntrudeGame(intrudedMember);
        }

        member.skills.ApplyPassiveSkill();

        GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
        GameStage.instance.UpdatePerAllyStandOnTilePrecondition(this);

        Player player = member as Player;
        if (player != null)
        {
            // Players take the global auto-play setting.
            player.isAutoPlay = GameConfig.instance.isAutoPlay;
        }

    }

    /// <summary>
    /// Fires each of the two raid score events that has subscribers.
    /// </summary>
    void ExecuteDirectingScoreUIEvent()
    {
        if (OnGuildRaidScoreDirectingUIEvent != null)
            OnGuildRaidScoreDirectingUIEvent();

        if (OnWorldBossRaidScoreDirectingUIEvent != null)
            OnWorldBossRaidScoreDirectingUIEvent();
    }

    /// <summary>
    /// Removing a delegate's whole invocation list from itself leaves null, so every subscriber of
    /// each of the six events is dropped.
    /// </summary>
    public void RemoveEvent()
    {
        OnDieMemberEvent = (OnDieMemberHandler)Delegate.RemoveAll(OnDieMemberEvent, OnDieMemberEvent);
        OnDeadMemberEvent = (OnDeadMemberHandler)Delegate.RemoveAll(OnDeadMemberEvent, OnDeadMemberEvent);
        OnEndCampTurnEvent = (OnEndTurnHandler)Delegate.RemoveAll(OnEndCampTurnEvent, OnEndCampTurnEvent);
        OnStartTurnOfMemberEvent = (OnStartTurnOfMemberHandler)Delegate.RemoveAll(OnStartTurnOfMemberEvent, OnStartTurnOfMemberEvent);
        OnGuildRaidScoreDirectingUIEvent = (OnGuildRaidScoresUIDirectingHandler)Delegate.RemoveAll(OnGuildRaidScoreDirectingUIEvent, OnGuildRaidScoreDirectingUIEvent);
        OnWorldBossRaidScoreDirectingUIEvent = (OnWorldBossRaidScoresUIDirectingHandler)Delegate.RemoveAll(OnWorldBossRaidScoreDirectingUIEvent, OnWorldBossRaidScoreDirectingUIEvent);
    }

    /// <summary>
    /// Counts only once, so later calls do nothing even if the members have changed. Combat types
    /// outside the five listed cases are not counted.
    /// </summary>
    public void CountStartType()
    {
        if (!allyTypeCounted)
        {
            foreach (Character ally in members)
            {
                switch (ally.data.combatType)
                {
                    case CombatType.Defense:
                        startDefenseTypeCount++;
                        break;
                    case CombatType.Offense:
                        startOffenseTypeCount++;
                        break;
                    case CombatType.Balance:
                        startBalanceTypeCount++;
                        break;
                    case CombatType.Scope:
                        startScopeTypeCount++;
                        break;
                    case CombatType.Support:
                        startSupportTypeCount++;
                        break;
                }
            }

            allyTypeCounted = true;
        }
    }

    /// <summary>
    /// IEEndTurnOfCamp fires this event once the camp turn is over.
    /// </summary>
    public delegate void OnEndTurnHandler();
    public event OnEndTurnHandler OnEndCampTurnEvent;

    public delegate void OnDieMemberHandler(Camp camp, Character dieMember);
    public delegate void OnDeadMemberHandler(Camp camp, Character deadMember);

    /// <summary>
    /// OnDieMember raises the die event and OnDeadMember raises the dead event; each passes this
    /// camp and the member.
    /// </summary>
    public event OnDieMemberHandler OnDieMemberEvent;
    public event OnDeadMemberHandler OnDeadMemberEvent;

    public delegate void OnStartTurnOfMemberHandler();
    /// <summary>
    /// Raised in StartMemberTurn just before the character's own StartTurn.
    /// </summary>
    public event OnStartTurnOfMemberHandler OnStartTurnOfMemberEvent;

    public delegate void OnGuildRaidScoresUIDirectingHandler();
    /// <summary>
    /// Both score events are raised by ExecuteDirectingScoreUIEvent at the start of every member
    /// turn.
    /// </summary>
    public event OnGuildRaidScoresUIDirectingHandler OnGuildRaidScoreDirectingUIEvent;

    public delegate void OnWorldBossRaidScoresUIDirectingHandler();
    public event OnWorldBossRaidScoresUIDirectingHandler OnWorldBossRaidScoreDirectingUIEvent;
}
