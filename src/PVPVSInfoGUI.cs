/*
 * A versus panel listing four creature slots for each side in PVP, DimensionBreak and
 * ArcadeDungeon stages. StartGame, or ShowForArcadeSpawn, which skips the toggle buttons, builds
 * portrait icons into per-slot pools, fills them from the stage's team data and opens the window.
 * EndGame unhooks the buttons, destroys the icons and closes the window. While filling, each
 * creature's instance id is mapped to its slot's in-turn, next-turn and out-of-action markers, and
 * the turn update methods switch those markers by id. The pools are keyed by slot index, and the
 * marker dictionaries by instance id.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPVSInfoGUI : WindowGUI
{
    [SerializeField]
    private UILabel vsLabel;
    [SerializeField]
    private SpriteOnOff uiShowOnOff;
    [SerializeField]
    private UIButton uiHideButton;
    [SerializeField]
    private UIButton uiShowButton;

    /// <summary>
    /// Slot arrays are indexed 0-3 in step with each other and with the loops that always run four
    /// times, so each must hold at least four entries.
    /// </summary>
    [SerializeField]
    private GameObject[] myCreatureIconParents = new GameObject[4];
    [SerializeField]
    private SpriteOnOff[] myCreatureInTurnOnOff = new SpriteOnOff[4];
    [SerializeField]
    private SpriteOnOff[] myCreatureNextTurnOnOff = new SpriteOnOff[4];
    [SerializeField]
    private SpriteOnOff[] myCreatureOutOfActionOnOff = new SpriteOnOff[4];

    [SerializeField]
    private GameObject[] oppCreatureIconParents = new GameObject[4];
    [SerializeField]
    private SpriteOnOff[] oppCreatureInTurnOnOff = new SpriteOnOff[4];
    [SerializeField]
    private SpriteOnOff[] oppCreatureNextTurnOnOff = new SpriteOnOff[4];
    [SerializeField]
    private SpriteOnOff[] oppCreatureOutOfActionOnOff = new SpriteOnOff[4];

    /// <summary>
    /// Maps an instance id to the portrait showing that creature; rebuilt on every
    /// UpdateCreatureIcons.
    /// </summary>
    private Dictionary<long, PortraitIconAsPlayer> creatureIconDic = new Dictionary<long, PortraitIconAsPlayer>();
    /// <summary>
    /// Maps a slot index to the player's portrait. Entries are kept between updates and emptied
    /// only by DestroyCreatureIcons.
    /// </summary>
    private Dictionary<int, PortraitIconAsPlayer> creaturePlayerIconPool = new Dictionary<int, PortraitIconAsPlayer>();
    private Dictionary<int, PortraitIconAsPlayer> creatureOpponentIconPool = new Dictionary<int, PortraitIconAsPlayer>();

    /// <summary>
    /// Maps an instance id to that creature's slot marker, filled together with creatureIconDic.
    /// </summary>
    private Dictionary<long, SpriteOnOff> creatureInTurnDisplayDic = new Dictionary<long, SpriteOnOff>();
    private Dictionary<long, SpriteOnOff> creatureNextTurnDisplayDic = new Dictionary<long, SpriteOnOff>();
    private Dictionary<long, SpriteOnOff> creatureOutOfActionDisplayDic = new Dictionary<long, SpriteOnOff>();

    //--------------------------------------------------------------------------------------------------
    #region Initialize
    private void Awake()
    {
        // The next-turn label is set once for all eight markers.
        string nextLabelString = StringTableManager.GetString(UIText.DimensionNext);
        for (int i = 0; i < myCreatureNextTurnOnOff.Length; i++)
        {
            myCreatureNextTurnOnOff[i].SetLabel(nextLabelString);
        }

        for (int i = 0; i < oppCreatureNextTurnOnOff.Length; i++)
        {
            oppCreatureNextTurnOnOff[i].SetLabel(nextLabelString);
        }

        vsLabel.text = StringTableManager.GetString(UIText.DimensionVSTitle);
    }

    /// <summary>
    /// Same as StartGame, except the show/hide buttons are not hooked up.
    /// </summary>
    public void ShowForArcadeSpawn()
    {
        uiShowOnOff.state = ButtonState.On;
        CreateCreatureIcons();
        UpdateCreatureIcons();

        OpenWindow();
    }

    public void StartGame()
    {
        uiShowOnOff.state = ButtonState.On;
        // Both buttons share one handler that flips the panel state. EndGame removes them, so
        // StartGame and EndGame are expected to be called in pairs to avoid duplicate handlers.
        UIEventListener.Get(uiHideButton.gameObject).onClick += OnShowToggleButtonPressed;
        UIEventListener.Get(uiShowButton.gameObject).onClick += OnShowToggleButtonPressed;
        
        CreateCreatureIcons();
        UpdateCreatureIcons();

        OpenWindow();
    }

    public void EndGame()
    {
        UIEventListener.Get(uiHideButton.gameObject).onClick -= OnShowToggleButtonPressed;
        UIEventListener.Get(uiShowButton.gameObject).onClick -= OnShowToggleButtonPressed;
        
        DestroyCreatureIcons();

        CloseWindow();
    }

    //--------------------------------------------------
    private void CreateCreatureIcons()
    {
        // Ensures a portrait exists in every slot on both sides and reparents it under that slot's
        // parent at the local origin. Assigning data is left to UpdateCreatureIcons.
        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        InventoryCreatureData data = null;
        PortraitIconAsPlayer creatureIcon = null;

        for (int i = 0; i < 4; i++)
        {
            creatureIcon = GetCreaturePlayerIcon(widgetGUIPrefabs, i, true);
            UtilFunc.SetTransform(creatureIcon.gameObject,
                                  myCreatureIconParents[i].transform,
                                  widgetGUIPrefabs.playerIconPrefab.transform);
            creatureIcon.transform.localPosition = Vector3.zero;

            creatureIcon = GetCreatureOpponentIcon(widgetGUIPrefabs, i);
            UtilFunc.SetTransform(creatureIcon.gameObject,
                                  oppCreatureIconParents[i].transform,
                                  widgetGUIPrefabs.playerIconPrefab.transform);
            creatureIcon.transform.localPosition = Vector3.zero;
        }
    }

    private void UpdateCreatureIcons()
    {
        // Cleared first because Dictionary.Add throws when a key is already present, which a
        // second call would otherwise hit.
        ResetIconDictionary();

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        InventoryCreatureData data = null;
        PortraitIconAsPlayer creatureIcon = null;

        for (int i = 0; i < 4; i++)
        {
            creatureIcon = GetCreaturePlayerIcon(widgetGUIPrefabs, i, false);
            if (creatureIcon != null)
            {
                // A slot with no data hides its portrait and does not register its markers, so
                // turn updates never touch them.
                data = GetPlayerCreatureDataAt(i);
                if (data != null)
                {
                    creatureIcon.UpdateDisplay(data);
                    creatureIcon.UpdateDisplayAtIllustBG(false);
                    creatureIcon.gameObject.SetActive(true);
                    if (creatureIcon.collider != null)
                    {
                        creatureIcon.collider.enabled = false;
                    }
                    // The same instance id on two slots would make Add throw.
                    creatureIconDic.Add(data.instanceId, creatureIcon);
                    
                    creatureInTurnDisplayDic.Add(data.instanceId, myCreatureInTurnOnOff[i]);
                    creatureNextTurnDisplayDic.Add(data.instanceId, myCreatureNextTurnOnOff[i]);
                    creatureOutOfActionDisplayDic.Add(data.instanceId, myCreatureOutOfActionOnOff[i]);

                    // A creature with no member in the player's camp is marked out of action
                    // immediately; the others start cleared.
                    if (GameStage.instance.playerCamp.GetMemberWithCreatureInstanceId(data.instanceId) == null)
                    {
                        myCreatureOutOfActionOnOff[i].state = ButtonState.On;
                    }
                    else
                    {
                        myCreatureOutOfActionOnOff[i].state = ButtonState.Off;
                    }
                }
                else
                {
                    creatureIcon.gameObject.SetActive(false);
                }
            }

            creatureIcon = GetCreatureOpponentIcon(widgetGUIPrefabs, i, false);
            data = GetOpponentCreatureDataAt(i);
            if (creatureIcon != null)
            {
                if (data != null)
                {
                    creatureIcon.UpdateDisplay(data);
                    creatureIcon.UpdateDisplayAtIllustBG(false);
                    creatureIcon.gameObject.SetActive(true);
                    if (creatureIcon.collider != null)
                    {
                        creatureIcon.collider.enabled = false;
                    }
                    creatureIconDic.Add(data.instanceId, creatureIcon);
                    
                    creatureInTurnDisplayDic.Add(data.instanceId, oppCreatureInTurnOnOff[i]);
                    creatureNextTurnDisplayDic.Add(data.instanceId, oppCreatureNextTurnOnOff[i]);
                    creatureOutOfActionDisplayDic.Add(data.instanceId, oppCreatureOutOfActionOnOff[i]);

                    // Same rule for the opponent side, checked against the opponent camp.
                    if (GameStage.instance.opponentCamp.GetMemberWithCreatureInstanceId(data.instanceId) == null)
                    {
                        oppCreatureOutOfActionOnOff[i].state = ButtonState.On;
                    }
                    else
                    {
                        oppCreatureOutOfActionOnOff[i].state = ButtonState.Off;
                    }
                }
                else
                {
                    creatureIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the pooled portrait for a slot. When there is none, or the pooled one has been
    /// destroyed (a destroyed Unity object compares equal to null), it creates a new one only if
    /// enableInstantiate is true; otherwise it returns null.
    /// </summary>
    private PortraitIconAsPlayer GetCreaturePlayerIcon(WidgetGUIPrefabs widgetGUIPrefabs, int index, bool enableInstantiate)
    {
        PortraitIconAsPlayer creatureIcon = null;

        if (creaturePlayerIconPool.ContainsKey(index))
        {
            creatureIcon = creaturePlayerIconPool[index];
        }

        if (creatureIcon == null && enableInstantiate)
        {
            creatureIcon = Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
            // The stale entry is removed before Add, because Add would throw on the existing key.
            // The pooled object is destroyed first if it is still alive.
            if (creaturePlayerIconPool.ContainsKey(index))
            {
                if (creaturePlayerIconPool[index] != null)
                {
                    UtilFunc.Destroy(creaturePlayerIconPool[index].gameObject);
                }
                creaturePlayerIconPool.Remove(index);
            }
            creaturePlayerIconPool.Add(index, creatureIcon);
        }

        return creatureIcon;
    }

    /// <summary>
    /// Same lookup as the player pool, but a new portrait is instantiated whenever the slot has
    /// none.
    /// </summary>
    private PortraitIconAsPlayer GetCreatureOpponentIcon(WidgetGUIPrefabs widgetGUIPrefabs, int index, bool enableInstantiate = true)
    {
        PortraitIconAsPlayer creatureIcon = null;

        if (creatureOpponentIconPool.ContainsKey(index))
        {
            creatureIcon = creatureOpponentIconPool[index];
        }

        if (creatureIcon == null)
        {
            creatureIcon = Instantiate(widgetGUIPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
            if (creatureOpponentIconPool.ContainsKey(index))
            {
                if (creatureOpponentIconPool[index] != null)
                {
                    UtilFunc.Destroy(creatureOpponentIconPool[index].gameObject);
                }
                creatureOpponentIconPool.Remove(index);
            }
            creatureOpponentIconPool.Add(index, creatureIcon);
        }

        return creatureIcon;
    }

    /// <summary>
    /// Clears only the id maps; the pooled icons stay alive for reuse.
    /// </summary>
    public void ResetIconDictionary()
    {
        creatureOutOfActionDisplayDic.Clear();
        creatureNextTurnDisplayDic.Clear();
        creatureInTurnDisplayDic.Clear();

        creatureIconDic.Clear();
    }

    /// <summary>
    /// Picks the team by stage type. Any other stage type returns null, which hides the slot.
    /// ArcadeDungeon reads the selected creatures of the player's team.
    /// </summary>
    private InventoryCreatureData GetPlayerCreatureDataAt(int index)
    {
        if (GameStage.instance.stageType == GameStageType.PVP)
        {
            return PVPManager.instance.myPVPTeam.GetCreatureDataAt(index);
        }
        else if (GameStage.instance.stageType == GameStageType.DimensionBreak)
        {
            return DimensionBreakManager.instance.myDimensionTeam.GetCreatureDataAt(index);
        }
        else if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            return ArcadeDungeonManager.instance.myArcadeTeam.GetSelectedCreatureDataAt(index);
        }

        return null;
    }

    /// <summary>
    /// Opponent counterpart of the lookup above. DimensionBreak reads the opponent team from the
    /// stage info.
    /// </summary>
    private InventoryCreatureData GetOpponentCreatureDataAt(int index)
    {
        if (GameStage.instance.stageType == GameStageType.PVP)
        {
            return PVPManager.instance.oppPVPTeam.GetCreatureDataAt(index);
        }
        else if (GameStage.instance.stageType == GameStageType.DimensionBreak)
        {
            return DimensionBreakManager.instance.dimensionStageInfo.oppDimensionTeam.GetCreatureDataAt(index);
        }
        else if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            return ArcadeDungeonManager.instance.oppArcadeTeam.GetCreatureDataAt(index);
        }

        return null;
    }

    private void DestroyCreatureIcons()
    {
        // The maps are cleared first so that no id still points at an icon about to be destroyed.
        ResetIconDictionary();
        
        foreach (var iconInfo in creaturePlayerIconPool)
        {
            UtilFunc.Destroy(iconInfo.Value.gameObject);
        }
        // Cleared after the loop, because changing a Dictionary while enumerating it throws.
        creaturePlayerIconPool.Clear();

        foreach (var iconInfo in creatureOpponentIconPool)
        {
            UtilFunc.Destroy(iconInfo.Value.gameObject);
        }
        creatureOpponentIconPool.Clear();
    }
    #endregion


    //--------------------------------------------------------------------------------------------------
    #region Update
    /// <summary>
    /// 현재 턴인 크리쳐의 아이콘을 갱신해준다.
    /// </summary>
    public void UpdateCreatureIconAsInTurn(long curTurnCreatureInstanceID, long nextTurnCreatureInstanceID)
    {
        // Sets the current creature's marker On and all others Off. An id not in the map leaves
        // every marker Off.
        foreach (var creatureStateInfo in creatureInTurnDisplayDic)
        {
            if (creatureStateInfo.Key == curTurnCreatureInstanceID)
            {
                creatureStateInfo.Value.state = ButtonState.On;
            }
            else
            {
                creatureStateInfo.Value.state = ButtonState.Off;
            }
        }

        // -1 is passed when the next creature equals the current one, so the next-turn marker is
        // not shown on the creature already in turn.
        UpdateCreatureIconAsNextTurn(nextTurnCreatureInstanceID == curTurnCreatureInstanceID ? -1 : nextTurnCreatureInstanceID);
    }

    /// <summary>
    /// 행동불능된 크리쳐의 아이콘을 갱신해준다.
    /// </summary>
    public void UpdateCreatureIconAsOutOfAction(long diedCreatureInstanceID, long nextTurnCreatureInstanceID)
    {
        // Marks the creature out of action and clears its in-turn marker. TryGetValue skips ids
        // that are not shown on the panel.
        SpriteOnOff iconState = null;

        if (creatureOutOfActionDisplayDic.TryGetValue(diedCreatureInstanceID, out iconState))
        {
            iconState.state = ButtonState.On;
        }

        iconState = null;
        if (creatureInTurnDisplayDic.TryGetValue(diedCreatureInstanceID, out iconState))
        {
            iconState.state = ButtonState.Off;
        }

        // Same -1 rule, so a creature that just went down never gets the next-turn marker.
        UpdateCreatureIconAsNextTurn(nextTurnCreatureInstanceID == diedCreatureInstanceID ? -1 : nextTurnCreatureInstanceID);
    }

    /// <summary>
    /// 다음에 행동할 크리쳐의 아이콘을 갱신해준다.
    /// </summary>
    private void UpdateCreatureIconAsNextTurn(long nextTurnCreatureInstanceID)
    {
        // At most one marker ends up On. Passing an id absent from the map, such as the -1 from
        // the callers, turns them all off.
        foreach (var creatureStateInfo in creatureNextTurnDisplayDic)
        {
            if (creatureStateInfo.Key == nextTurnCreatureInstanceID)
            {
                creatureStateInfo.Value.state = ButtonState.On;
            }
            else
            {
                creatureStateInfo.Value.state = ButtonState.Off;
            }
        }
    }
    #endregion


    //--------------------------------------------------------------------------------------------------
    #region Event
    private void OnShowToggleButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Flips between On and Off; both the hide and show buttons route here.
        uiShowOnOff.state = (uiShowOnOff.state == ButtonState.On ? ButtonState.Off : ButtonState.On);
    }
    #endregion
}
