/*
 * Event action that, after its delay, removes stage objects of one kind whose game tag matches a
 * name, or every object of that kind when the delete-all flag is set. Each removed object gets a
 * teleport effect and a fade. Start hides the HUD of characters in camps other than System0 and
 * resets the timer; UpdateAction advances it and IsCompletable compares it with delay before
 * DoComplete removes objects. Players, monsters and map objects leave through their camp's
 * RemoveMember; NPCs and map items leave through list removal plus their die and dead handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class DespawningAction : EventAction
{
    [SerializeField]
    private StageObjectType _objectType = StageObjectType.Monster;


    [SerializeField]
    private string _tagName = string.Empty;
    [SerializeField]
    private bool IsDeleteObjectAll = false;
    [SerializeField]
    private bool IsIgnoreVfxEfffect = false;

    private StageObjectType objectType {
        get {
            return _objectType;
        }
        set
        {
            _objectType = value;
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

    public DespawningAction()
    {
    }

    public override void Start()
    {
        base.Start();

        // The HUD is hidden before the timer starts, so it stays off during the whole wait.
        HudOffGUI();

        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // True once the accumulated time reaches delay; with delay 0 the first check passes.
        return ( currentAccumTime >= delay );
    }

    protected override void DoComplete()
    {

        // Fill counter for the snapshot arrays; only one case runs, and idx starts at 0 for it.
        int idx = 0;

        EffectId vfxId = EffectId.Teleport;

        // A missing stage, a null camp list or an empty camp list ends the call here, before
        // DestoryDropOutObject.
        if (GameStage.instance == null) { return; }
        if (GameStage.instance.allCamps == null) { return; }
        if (GameStage.instance.allCamps.Count <= 0) { return; }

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
                        // Matches by tag, or takes every player when delete-all is set.
                        if (forRemovingMembers[i].gametag.IsEqualTagName(tagName) || IsDeleteObjectAll == true)
                        {
                            if (IsIgnoreVfxEfffect == false)
                            {
                                EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
                            }

                            EffectManager.SetAlpha(forRemovingMembers[i].gameObject, 0f, 0.1f);
                            // Passes true as RemoveMember's second argument, as the Monster and
                            // MapObject branches also do.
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
                        if (forRemovingMembers[i].gametag.IsEqualTagName(tagName) || IsDeleteObjectAll == true)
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
                    // Only matching NPCs are stored, so slots from idx onward stay null and the
                    // loop below stops at idx; for example, 5 NPCs with 2 matches fill slots 0 and
                    // 1 only.
                    Npc[] forRemovingMembers = new Npc[GameStage.instance.npcs.Count];

                    foreach (Npc member in GameStage.instance.npcs)
                    {
                        if (member == null) { continue; }
                        if (member.gametag.IsEqualTagName(tagName) || IsDeleteObjectAll == true)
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
                    // Filled like the NPC array, but the loop below walks the full length and
                    // skips the unfilled null tail instead of stopping at idx.
                    MapObject[] forRemovingMembers = new MapObject[GameStage.instance.mapobjCamp.Count];

                    foreach (MapObject member in GameStage.instance.mapobjCamp)
                    {
                        if (member == null) { continue; }
                        if (member.gametag.IsEqualTagName(tagName) || IsDeleteObjectAll == true)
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
                            EffectManager.PlayEffect(vfxId, forRemovingMembers[i].gameObject);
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
                        if (member.gametag.IsEqualTagName(tagName) || IsDeleteObjectAll == true)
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

        // Runs after whichever case executed, including an objectType that no case handles.
        GameStage.instance.DestoryDropOutObject();
    }

    #region Object Life
    
    public override void OnSkipEventScript()
    {
        excutionMode = EventAction.ExcutionMode.Completion;
        
        UtilFunc.Destroy(this);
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
        // Field order here must match the read order in SelfSetupData: type, delete-all flag, tag,
        // effect flag.
        result += GameEventParser.StrdataSpliter(objectType.ToString());
        result += GameEventParser.StrdataSpliter(IsDeleteObjectAll.ToString());
        result += GameEventParser.StrdataSpliter(_tagName);
        result += GameEventParser.StrdataSpliter(IsIgnoreVfxEfffect.ToString());

        return result;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int idx = base.SelfSetupData(datas);
        // The backing fields are written directly, in the order ExtractionSetupDataToStr appends
        // them.
        _objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, idx++));
        IsDeleteObjectAll = GameEventParser.GetStrTypeBool(datas, idx++, false);
        _tagName = GameEventParser.GetStrDataCheck(datas, idx++);
        IsIgnoreVfxEfffect = GameEventParser.GetStrTypeBool(datas, idx++, false);

        return 0;
    }

    #endregion
}
