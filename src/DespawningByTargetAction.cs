/*
 * Event action that, after its delay, removes stage objects whose game tag matches tagName, but
 * only when a DestroyEqualObjectTrigger on the same GameObject accepts targetTagName.
 * SelfSetupData also registers a DestroyObjectRelatedTargets entry in BattleManager, keyed by the
 * normalized target tag and holding the normalized tag to delete. At completion the camera can
 * jump to a named tile before removal. Players, monsters and map objects leave through camp
 * RemoveMember; NPCs and map items leave through list removal plus their die and dead handlers.
 * Map objects can use their template's despawn sound and effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class DespawningByTargetAction : EventAction
{
    [SerializeField]
    private StageObjectType _objectType = StageObjectType.Monster;

    [SerializeField]
    private string _targetTagName = string.Empty;
    [SerializeField]
    private string _tagName = string.Empty;
    [SerializeField]
    private bool IsMoveToTile = false;
    [SerializeField]
    private string cameraMoveTileName = string.Empty;
    [SerializeField]
    private bool IsIgnoreVfxEfffect = false;

    /// <summary>
    /// DestroyEqualObjectTrigger from this GameObject, filled lazily by InitSetTrigger.
    /// </summary>
    private DestroyEqualObjectTrigger destoryTrigger = null;
    /// <summary>
    /// Set at each completion from cameraMoveTileName.
    /// </summary>
    private GameMapTile cemraMoveTile = null;

    private StageObjectType objectType {
        get {
            return _objectType;
        }
        set
        {
            _objectType = value;
        }
    }

    private string targetTagName {
        get {
            return _targetTagName;
        }
        set
        {
            _targetTagName = value;
        }
    }

    private string tagName 
    {
        get {
            return _tagName;
        }
        set
        {
            _tagName = value;
        }
    }

    public DespawningByTargetAction()
    {
    }

    public override void Setup()
    {
        base.Setup();
        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // True once the time reaches delay; DoComplete then decides whether anything is actually
        // removed.
        return (currentAccumTime >= delay);
    }

    protected override void DoComplete()
    {

        int idx = 0;

        EffectId vfxId = EffectId.Teleport;

        // A missing stage, a null camp list or an empty camp list ends the call before the trigger
        // check.
        if (GameStage.instance == null) { return; }
        if (GameStage.instance.allCamps == null) { return; }
        if (GameStage.instance.allCamps.Count <= 0) { return; }

        // The trigger must exist on this GameObject and accept targetTagName; otherwise DoComplete
        // returns without moving the camera, removing anything or calling DestoryDropOutObject.
        InitSetTrigger();
        if (destoryTrigger == null) { return; }
        if (destoryTrigger.IsCompareTargetTagWithAction(targetTagName) == false) { return; }

        // The camera moves before any removal, and a null tile skips the move.
        cemraMoveTile = GameStage.currentMap.FindTileWithText(cameraMoveTileName);
        if (cemraMoveTile != null)
        {
            GameCamera.MoveTo(cemraMoveTile, 0f, 0f, false);
        }

        switch (objectType)
        {
            case StageObjectType.Player:
                {
                    // Members are copied out first, so RemoveMember does not change the camp while
                    // it is being enumerated.
                    Player[] forRemovingMembers = new Player[GameStage.instance.playerCamp.Count];

                    foreach (Player member in GameStage.instance.playerCamp)
                    {
                        forRemovingMembers[idx] = member;
                        idx++;
                    }

                    for (int i = 0; i < forRemovingMembers.Length; ++i)
                    {
                        if (forRemovingMembers[i] == null) { continue; }
                        // Tag match only; no flag here selects every object.
                        if (forRemovingMembers[i].gametag.IsEqualTagName(tagName))
                        {
                            if (IsIgnoreVfxEfffect == false)
                            {
                                EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                            }
                            
                            EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);
                            GameStage.instance.playerCamp.RemoveMember(forRemovingMembers[i], true);
                        }
                    }
                }
                break;
            case StageObjectType.Monster:
                {
                    idx = 0;
                    // Same snapshot-then-remove pattern as the players, using the opponent camp.
                    Monster[] forRemovingMembers = new Monster[GameStage.instance.opponentCamp.Count];

                    foreach (Monster member in GameStage.instance.opponentCamp)
                    {
                        forRemovingMembers[idx] = member;
                        idx++;
                    }

                    for (int i = 0; i < forRemovingMembers.Length; ++i)
                    {
                        if (forRemovingMembers[i] == null) { continue; }
                        if (forRemovingMembers[i].gametag.IsEqualTagName(tagName))
                        {
                            if (IsIgnoreVfxEfffect == false)
                            {
                                EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                            }

                            EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);

                            GameStage.instance.opponentCamp.RemoveMember(forRemovingMembers[i], true);
                        }
                    }
                }
                break;
            case StageObjectType.Npc:
            case StageObjectType.NpcPlayer:
            case StageObjectType.NpcLordCharacter:
                {
                    // Only matching NPCs are stored, so the loop below stops at idx rather than at
                    // the array length.
                    Npc[] forRemovingMembers = new Npc[GameStage.instance.npcs.Count];

                    foreach (Npc member in GameStage.instance.npcs)
                    {
                        if (member == null) { continue; }
                        if (member.gametag.IsEqualTagName(tagName))
                        {
                            forRemovingMembers[idx] = member;
                            idx++;
                        }
                    }

                    for (int i = 0; i < idx; ++i)
                    {
                        if (IsIgnoreVfxEfffect == false)
                        {
                            EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                        }

                        EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);
                        // The NPC leaves the stage list first, then its die handler runs, then its
                        // dead handler.
                        GameStage.instance.npcs.Remove(forRemovingMembers[i]);
                        forRemovingMembers[i].CallDieHandler();
                        forRemovingMembers[i].CallDeadHandler();
                    }
                }
                break;
            case StageObjectType.MapObject:
                {
                    // Filled only with matches; the loop below walks the full length and skips the
                    // unfilled null tail.
                    MapObject[] forRemovingMembers = new MapObject[GameStage.instance.mapobjCamp.Count];

                    foreach (MapObject member in GameStage.instance.mapobjCamp)
                    {
                        if (member == null) { continue; }
                        if (member.gametag.IsEqualTagName(tagName))
                        {
                            forRemovingMembers[idx] = member;
                            idx++;
                        }
                    }

                    for (int i = 0; i < forRemovingMembers.Length; ++i)
                    {
                        if (forRemovingMembers[i] == null) { continue; }

                        if (IsIgnoreVfxEfffect == false)
                        {
                            // A template despawn sound plays through SoundManager on this action's
                            // own GameObject, not on the removed object.
                            if ((forRemovingMembers[i].assets.template != null)
                                && (string.IsNullOrEmpty(forRemovingMembers[i].assets.template.despawnSoundName) == false))
                            {
                                SoundManager.PlayEffect(SoundDirectoryType.SFXOfCommon, forRemovingMembers[i].assets.template.despawnSoundName, gameObject);
                            }

                            // A template despawn effect prefab replaces the teleport effect; with
                            // no template or an empty prefab name, the teleport effect plays
                            // instead.
                            if ((forRemovingMembers[i].assets.template != null)
                                && (string.IsNullOrEmpty(forRemovingMembers[i].assets.template.despawnEffectPrefabName) == false))
                            {

                                EffectManager.PlayEffect(forRemovingMembers[i].assets.template.despawnEffectPrefabName, forRemovingMembers[i].gameObject, false);
                            }
                            else
                            {
                                EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                            }
                        }
                            
                        EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);
                        GameStage.instance.mapobjCamp.RemoveMember(forRemovingMembers[i], true);
                    }
                }
                break;
            case StageObjectType.MapItem:
                {
                    // Filtered and removed like the NPCs: list removal, then the die handler, then
                    // the dead handler.
                    MapItem[] forRemovingMembers = new MapItem[GameStage.instance.items.Count];

                    foreach (MapItem member in GameStage.instance.items)
                    {
                        if (member == null) { continue; }
                        if (member.gametag.IsEqualTagName(tagName))
                        {
                            forRemovingMembers[idx] = member;
                            idx++;
                        }
                    }

                    for (int i = 0; i < idx; ++i)
                    {
                        if (IsIgnoreVfxEfffect == false)
                        {
                            EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                        }

                        EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);
                        GameStage.instance.items.Remove(forRemovingMembers[i]);
                        forRemovingMembers[i].CallDieHandler();
                        forRemovingMembers[i].CallDeadHandler();
                    }
                }
                break;
        }

        // Runs once the switch ends, including for an objectType that no case handles.
        GameStage.instance.DestoryDropOutObject();
    }
    
    #region Object Life
    
    public override void OnSkipEventScript()
    {
        excutionMode = EventAction.ExcutionMode.Completion;
        
        UtilFunc.Destroy(this);
    }

    /// <summary>
    /// GetComponent runs only while the cache is null, so calls from SelfSetupData and DoComplete
    /// keep retrying until the component is found, then reuse it.
    /// </summary>
    private void InitSetTrigger()
    {
        if (destoryTrigger == null)
        {
            destoryTrigger = this.gameObject.GetComponent<DestroyEqualObjectTrigger>();
        }
    }


    /// <summary>
    /// Deactivates the HUD object of each non-null member in every non-null camp except System0
    /// camps; members with no HUD are skipped.
    /// </summary>
    private void HudOffGUI()
    {
        List<Camp> allCamps = GameStage.instance.allCamps;
        foreach (Camp camp in allCamps)
        {
            if (null == camp) { continue; }
            if (camp.campType == GameCampType.System0) { continue; }

            foreach (Character member in camp)
            {
                if (null == member) { continue; }


                BaseHUDGUI HudGUI = member.assets.hud;
                if (null == HudGUI) { continue; }

                HudGUI.gameObject.SetActive(false);

            }
        }
    }

    #endregion

    #region Excution Setup Data Converter

    public override string ExtractionSetupDataToStr()
    {
        string result = base.ExtractionSetupDataToStr();
        // Field order: type, move flag, camera tile, target tag, delete tag, effect flag;
        // SelfSetupData must read in the same order.
        result += GameEventParser.StrdataSpliter(objectType.ToString());
        result += GameEventParser.StrdataSpliter(IsMoveToTile.ToString());
        result += GameEventParser.StrdataSpliter(cameraMoveTileName);
        result += GameEventParser.StrdataSpliter(targetTagName);
        result += GameEventParser.StrdataSpliter(tagName);
        result += GameEventParser.StrdataSpliter(IsIgnoreVfxEfffect.ToString());

        return result;

    }

    public override int SelfSetupData(params string[] datas)
    {
        int idx = base.SelfSetupData(datas);
        _objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, idx++));
        IsMoveToTile = GameEventParser.GetStrTypeBool(datas, idx++, false);
        cameraMoveTileName = GameEventParser.GetStrDataCheck(datas, idx++);
        targetTagName = GameEventParser.GetStrDataCheck(datas, idx++);
        tagName = GameEventParser.GetStrDataCheck(datas, idx++);
        IsIgnoreVfxEfffect = GameEventParser.GetStrTypeBool(datas, idx++, false);

        // Fetches the trigger during setup, so it is cached before DoComplete checks it.
        InitSetTrigger();

        // Both tags are trimmed and upper-cased only for the registry, so " gate_a " becomes
        // "GATE_A"; the fields themselves keep their original text.
        string strTargetTagName = targetTagName;
        strTargetTagName = strTargetTagName.Trim();
        strTargetTagName = strTargetTagName.ToUpper();

        string strDeleteTagName = tagName;
        strDeleteTagName = strDeleteTagName.Trim();
        strDeleteTagName = strDeleteTagName.ToUpper();
        // Registration happens once per normalized target tag: if a second action uses the same
        // target, the first delete tag is kept, because existing keys are left alone.
        if (BattleManager.instance.dicDestroyRelatedTargets.ContainsKey(strTargetTagName) == false)
        {
            DestroyObjectRelatedTargets objDestroyRelatedTraget = new DestroyObjectRelatedTargets(strDeleteTagName);
            BattleManager.instance.dicDestroyRelatedTargets.Add(strTargetTagName, objDestroyRelatedTraget);
        }

        return 0;
    }

    #endregion
}
