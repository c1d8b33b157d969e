/*
 * Shows the mercenary (friend) character's portrait during battle, with a button that runs a tag
 * at once, and keeps the portrait's marks in step with the battle's tag manager. StartGame builds
 * the portrait from a shared prefab, or hides the whole window when there is no mercenary data. It
 * then replays the current tag state through the same handler that tag events use. Tag events
 * toggle the remaining-turn label and the in-use, reserved and not-able marks, and each one
 * refreshes the awakening display for grade 6 mercenaries. The click handler is attached only
 * while the window is enabled.
 */
using UnityEngine;

public class FriendChangeGUI : WindowGUI
{
    [SerializeField]
    private UIButton changeButton;

    [SerializeField]
    private GameObject portraitParent;

    [SerializeField]
    private UILabel uiLeftTurnCount;

    [SerializeField]
    private GameObject mercenaryUsingMark;

    [SerializeField]
    private GameObject reservedTagMark;

    [SerializeField]
    private GameObject notAbleToTagMark;

    [SerializeField]
    private GameObject awakenCharacterGroup;

    [SerializeField]
    private GameObject awakeningSkillCountGroup;

    [SerializeField]
    private UILabel uiLeftAwakeningSkillount;

    [SerializeField]
    private GameObject[] uiAnchorObjects;

    //friend character player
    private PortraitIconAsPlayer friendPlayer = null;

    /// <summary>
    /// Created once, the first time the awakening countdown reaches zero, and after that only shown
    /// or hidden.
    /// </summary>
    private GameObject awakeningSkillEffect = null;

    protected override void Awake()
    {
        // Subscribed in Awake and removed only in OnDestroy, so tag events still reach the handler
        // while the window is disabled.
        EventGenerator.instance.OnTagEvent += OnEveneUpdateTagInfo;
    }

    protected override void OnEnable()
    {
        UIEventListener.Get(changeButton.gameObject).onClick += OnClickChange;
    }

    protected override void OnDisable()
    {
        // Unity's null check also covers a button that has already been destroyed during teardown.
        if (changeButton != null)
        {
            UIEventListener.Get(changeButton.gameObject).onClick -= OnClickChange;
        }
    }

    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnTagEvent -= OnEveneUpdateTagInfo;
        }
    }

    public void StartGame()
    {
        // With no mercenary the window is hidden and nothing else is set up, so every later use of
        // friendPlayer depends on this branch not being taken.
        if (BattleManager.instance.tagManager.mercenaryCreatureData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        friendPlayer = GameObject.Instantiate(widgetPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
        // Parents the new icon under portraitParent using the prefab's transform values; the next
        // line zeroes the local position so the icon sits on the parent.
        UtilFunc.SetTransform(friendPlayer.gameObject,
                              portraitParent.transform,
                              widgetPrefabs.playerIconPrefab.transform);

        friendPlayer.transform.localPosition = Vector3.zero;
        friendPlayer.UpdateDisplay(BattleManager.instance.tagManager.mercenaryCreatureData);
        // The turn count stays hidden until a tag-in or end-turn event shows it.
        uiLeftTurnCount.gameObject.SetActive(false);
        friendPlayer.gameObject.SetActive(true);
        
        if (friendPlayer.collider != null)
        {
            // The portrait only displays data; with its collider off it no longer takes touches,
            // and input goes through changeButton.
            friendPlayer.collider.enabled = false;
        }

        // The buff icon is cleared first and turned on only if EventManager reports a current buff
        // event for this creature's numbering in the current dungeon's region.
        friendPlayer.UpdateBuffEventIcon(false);

        int numbering = GameRule.GetCreatureNumbering(BattleManager.instance.tagManager.mercenaryCreatureData.dataId).numbering;
        RegionType regionType = (RegionType)RegionDataManager.GetData(DungeonManager.instance.curDungeon.regionId).regionType;

        if (EventManager.instance.GetCurrentBuffEvent(numbering, regionType) != null)
        {
            friendPlayer.UpdateBuffEventIcon(true);
        }

        // Replays the present state so the marks are correct even if a tag happened before
        // StartGame: in use takes the tag-in branch, anything else takes the tag-out branch.
        OnEveneUpdateTagInfo((BattleManager.instance.tagManager.isUsingMercenaryCharacter) ? TagEventType.MercenaryCharacterTagIn : TagEventType.MercenaryCharacterTagOut);
    }

    public void ChangeUIMode()
    {
        GameRule.ChangeDungeonUIMode(uiAnchorObjects);
    }

    public void EndGame()
    {
    }

    public void CancelReservedLordSkill()
    {
        // The mark follows the manager's flag after cancelling rather than being hidden outright.
        BattleManager.instance.tagManager.CancelReservedTagExecution();
        reservedTagMark.SetActive(BattleManager.instance.tagManager.hasReservedTagExecution);
    }
    
    private void OnClickChange(GameObject go)
    {
        // Each guard returns silently with no sound. The tag also needs dungeon 1052704 to be
        // cleared or the current dungeon to be a TOG event dungeon.
        if (GameStage.instance.currentMember == null)
        {
            return;
        }

        if (GameStage.instance.currentMember.DropOut)
        {
            return;
        }

        bool isClearTutorialDungeon = DungeonManager.instance.isClearDungeon(1052704, false);
        bool isEVENT = GameRule.instance.isTOGEventDungeon(DungeonManager.instance.curDungeon.dgId);

        if (!isClearTutorialDungeon && !isEVENT)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        BattleManager.instance.tagManager.DoImmediatelyTagExecution();

        reservedTagMark.SetActive(BattleManager.instance.tagManager.hasReservedTagExecution);
    }

    /// <summary>
    /// Only three event types change anything; any other type leaves the UI as it is. Tag-in shows
    /// the turn count and the in-use mark and clears the other marks. Tag-out hides the count and
    /// shows the not-able mark when no tags remain (for example remainTagCount 0 shows it).
    /// End-turn only refreshes the count. Every branch ends by refreshing the awakening display.
    /// </summary>
    private void OnEveneUpdateTagInfo(TagEventType tagEventType)
    {
        if (tagEventType == TagEventType.MercenaryCharacterTagIn)
        {
            uiLeftTurnCount.gameObject.SetActive(true);
            uiLeftTurnCount.text = BattleManager.instance.tagManager.remainTurnCount.ToString();
            mercenaryUsingMark.SetActive(true);
            reservedTagMark.SetActive(false);
            notAbleToTagMark.SetActive(false);
            SetAwakeUI();
        }
        else if (tagEventType == TagEventType.MercenaryCharacterTagOut)
        {
            uiLeftTurnCount.gameObject.SetActive(false);
            mercenaryUsingMark.SetActive(false);
            reservedTagMark.SetActive(false);
            notAbleToTagMark.SetActive(BattleManager.instance.tagManager.remainTagCount <= 0);
            SetAwakeUI();
        }
        else if (tagEventType == TagEventType.MercenaryCharacterEndTurn)
        {
            uiLeftTurnCount.gameObject.SetActive(true);
            uiLeftTurnCount.text = BattleManager.instance.tagManager.remainTurnCount.ToString();
            SetAwakeUI();
        }
    }

    /// <summary>
    /// Acts only for a grade 6 mercenary. With no tags left or the mercenary in use, it shows the
    /// awakened group and hides the count and the effect. Otherwise it reads the remaining turns of
    /// skill slot 4: 0 shows the awakened group with its effect, while for example 3 shows the
    /// count group reading "3" and hides the effect. An invalid skill id or missing skill data
    /// leaves the UI unchanged.
    /// </summary>
    private void SetAwakeUI()
    {
        if (BattleManager.instance.tagManager.mercenaryCreatureData == null)
        {
            return;
        }

        if (BattleManager.instance.tagManager.mercenaryCreatureData.grade != 6)
        {
            return;
        }

        if (BattleManager.instance.tagManager.remainTagCount <= 0 || BattleManager.instance.tagManager.isUsingMercenaryCharacter)
        {
            awakenCharacterGroup.SetActive(true);
            awakeningSkillCountGroup.SetActive(false);

            if (awakeningSkillEffect != null)
            {
                awakeningSkillEffect.gameObject.SetActive(false);
            }

            return;
        }

        int skillId = BattleManager.instance.tagManager.mercenaryCreatureData.skillId(4);

        if (Global.IsInvalidValue(skillId))
        {
            return;
        }

        SkillData skillData = SkillDataOverlappedManager.GetData(skillId, BattleManager.instance.tagManager.mercenaryCreatureData.instanceId);

        if (skillData == null)
        {
            return;
        }

        int remainCount = GameRule.GetReaminTurnCountByData(skillData);

        if (remainCount == 0)
        {
            awakeningSkillCountGroup.SetActive(false);
            awakenCharacterGroup.SetActive(true);

            if (awakeningSkillEffect == null)
            {
                // The effect is created under the awakened group. If creation fails, the method
                // returns with the groups already switched and retries on the next refresh.
                awakeningSkillEffect = EffectManager.PlayUIEffect(EffectId.SkillAwakenFriends01, awakenCharacterGroup.gameObject, true, true);

                if (awakeningSkillEffect == null)
                {
                    return;
                }
            }

            if (awakeningSkillEffect != null)
            {
                awakeningSkillEffect.gameObject.SetActive(true);
            }
        }
        else
        {
            awakeningSkillCountGroup.SetActive(true);
            uiLeftAwakeningSkillount.text = remainCount.ToString();
            awakenCharacterGroup.SetActive(false);

            if (awakeningSkillEffect != null)
            {
                awakeningSkillEffect.gameObject.SetActive(false);
            }
        }
    }

    #region "Register GameObject For Tutorial Button"

    /// <summary>
    /// The mercenary button is registered with the tutorial only in the MercenaryButton phase, only
    /// when the tutorial allows that button, and only if the button itself is active (activeSelf,
    /// not its hierarchy).
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialActionBtnPhase uiType)
    {
        GameObject gobtn = null;

        switch (uiType)
        {
            case TutorialActionBtnPhase.MercenaryButton:
                if (TutorialManager.instance.IsUseSpecialSkillButton(TutorialSpecialButton.MercenaryButton))
                {
                    gobtn = changeButton.gameObject;
                }
                break;
        }

        if (gobtn != null && gobtn.activeSelf)
        {
            evnetbtn.SetEventGameObject(gobtn, gobtn.transform.parent, -1, true, true);
        }
    }

    #endregion
}
