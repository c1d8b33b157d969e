/*
 * Drives a battle-map character's HUD: the HP gauges and HP labels, the turn-number label, and the
 * attack, co-op and boss icons. In Start it subscribes to the owner's stats update event, with an
 * HP-only handler for map objects and the creature handler for other owners, and then requests one
 * full refresh; OnDestroy removes both handlers and destroys the buff/debuff icons. SetHp and
 * SetHpWithTween both finish in UpdateHPBar, which fills every label and big gauge and then shows
 * the player or the opponent variant. Icon visibility is kept in flags so HideIconInGameGUI can
 * hide icons for a while and restore them later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//전투(맵) 캐릭터 HUD
public class CharacterHUDGUI : BaseHUDGUI
{
    [SerializeField] UILabel uiTurnNo;
    [SerializeField] UISprite uiCoopIcon; // 캐릭터 협공 몇번째인지
    [SerializeField] UISprite uiAttackIcon; //공격 가능 아이콘

    /// <summary>
    /// uiHpGuage indexes this array by (int)ownerType, so the owner type's numeric value must be
    /// smaller than the array length.
    /// </summary>
    [SerializeField] UISlider[] uiHpGuages = new UISlider[5];
    [SerializeField] GameObject uiBossIcon;
    [SerializeField] UILabel uiBossIconLabel;

    /// <summary>
    /// Last requested visibility of each icon. HideIconInGameGUI(true) leaves these unchanged so
    /// that HideIconInGameGUI(false) can restore the icons.
    /// </summary>
    bool isShowAttackIcon;
    bool isShowCoopIcon;

    /// <summary>
    /// Captured in Awake before anything recolours the label. EndCampTurn puts it back after
    /// EndTurn has greyed the label.
    /// </summary>
    Color turnNoColor;
    /// <summary>
    /// Permission set by EnableBossIcon. ShowBossIcon shows the icon only while this is true.
    /// </summary>
    bool isShowBossIcon;

    protected override UISlider uiHpGuage
    {
        get { return uiHpGuages[(int)ownerType]; }
    }

    /// <summary>
    /// Restarts the gauge's TweenSlider with ResetToBeginning and UpdateSlider(0, 1) and returns
    /// the tween's duration so the caller can wait for it. Without a TweenSlider the gauge is set
    /// to full and 1 second is returned. The labels and big gauges are updated at once through
    /// UpdateHPBar.
    /// </summary>
    public override float SetHpWithTween(int hp, int maxHp, bool fromZero = false)
    {
        TweenSlider tweenSlider = uiHpGuage.GetComponent<TweenSlider>();
        float durationTime = 1.0f;

        if(tweenSlider != null)
        {
            tweenSlider.ResetToBeginning();
            tweenSlider.UpdateSlider(0.0f, 1.0f);
            durationTime = tweenSlider.duration;
        }
        else
            uiHpGuage.value = 1.0f;

        UpdateHPBar(hp, maxHp);

        return durationTime;
    }

    /// <summary>
    /// Sets the gauge at once to hp / maxHp, e.g. hp 30 of maxHp 120 gives 0.25, and also sets any
    /// TweenSlider's start and end to that value. This is float division, so a maxHp of 0 yields
    /// Infinity or NaN instead of throwing.
    /// </summary>
    public override void SetHp(int hp, int maxHp)
    {
        float makedValue = (float)hp / (float)maxHp;

        TweenSlider tweenSlider = uiHpGuage.GetComponent<TweenSlider>();
        if (tweenSlider != null)
        {
            float hpValue = (float)hp / (float)maxHp;
            tweenSlider.UpdateSlider(hpValue, hpValue);
        }
        uiHpGuage.value = makedValue;

        UpdateHPBar(hp, maxHp);
    }

    /// <summary>
    /// Writes the hp text, built from the StatInteger format string, to every label and the hp
    /// ratio to every big gauge. It then shows only index 0 of each array for a player owner and
    /// only index 1 for any other owner, so both arrays need at least two elements.
    /// </summary>
    void UpdateHPBar(int hp, int maxHp)
    {
        string formatString = string.Format(StringTableManager.GetString(UIText.StatInteger), hp);
        for (int i = 0; i < uiHPLabel.Length; ++i)
            uiHPLabel[i].text = string.Format("{0}", formatString);

        for (int i = 0; i < uiBigHpGuages.Length; ++i)
            uiBigHpGuages[i].value = (float)hp / (float)maxHp;

        // hide big hp percent;
        if(ownerType == BaseHUDGUI.OwnerType.Player)
        {
            uiBigHpGuages[0].gameObject.SetActive(true);
            uiBigHpGuages[1].gameObject.SetActive(false);

            uiHPLabel[0].gameObject.SetActive(true);
            uiHPLabel[1].gameObject.SetActive(false);
        }
        else
        {
            uiBigHpGuages[0].gameObject.SetActive(false);
            uiBigHpGuages[1].gameObject.SetActive(true);

            uiHPLabel[0].gameObject.SetActive(false);
            uiHPLabel[1].gameObject.SetActive(true);
        }


    }

    public override void SetTurnNo(int turnNo)
    {
        
            
    }

    #region Unity Function
    /// <summary>
    /// Hides the icons, every HP gauge and the turn label, and caches the turn label's colour.
    /// </summary>
    void Awake()
    {
        AniEndCrystal();
        ShowAttackIcon(false);
        ShowCoopIcon(false);

        for (int i = 0; i < uiHpGuages.Length; ++i)
            uiHpGuages[i].gameObject.SetActive(false);
        uiTurnNo.gameObject.SetActive(false);

        turnNoColor = uiTurnNo.color;

        uiPointTypes.state = SpriteButton.ButtonState.On;
    }

    void Start()
    {
        gameGUI = GUIManager.instance.uiGameGUI;

		// Map items get no stat subscription and no initial refresh.
		MapItem mapItem = ((Object)owner as MapItem) as MapItem;
        if (mapItem)
            return;

        if (owner == null || owner.stats == null)
            return;

        // Map objects listen only for HP changes, but they still get one full refresh through the
        // creature handler so their whole HUD starts in sync.
        MapObject mapObject = ((Object)owner as MapObject) as MapObject;
        if (mapObject)
        {
            owner.stats.OnUpdateStat += OnUpdateStateMapObject;
            OnUpdateStateCreature(StatUpdateFlag.ALL, owner);
        }
        else
        {
            owner.stats.OnUpdateStat += OnUpdateStateCreature;
            OnUpdateStateCreature(StatUpdateFlag.ALL, owner);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        // With no owner or no stats this returns early, and the buff/debuff icons are not
        // destroyed here.
        if (null == owner)
            return;

        if (owner.stats == null)
            return;

        // Both handlers are removed although Start adds at most one; removing a delegate that was
        // never added does nothing.
        owner.stats.OnUpdateStat -= OnUpdateStateCreature;
        owner.stats.OnUpdateStat -= OnUpdateStateMapObject;

        for (int i = 0; i < buffDebuffList.Count; ++i)
        {
            if ( buffDebuffList[i] != null )
            {
                UtilFunc.Destroy(buffDebuffList[i].gameObject);
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns true at the first character whose HUD reports isShowBuff, checking every camp except
    /// System0. Returns false when no character does or there are no camps.
    /// </summary>
    public static bool isShowBuffIconAllMemeber()
    {
        bool isShow = false;

        List<Camp> camps = GameStage.instance.allCamps;
        foreach (Camp camp in camps)
        {
            if (camp.campType == GameCampType.System0)
                continue;

            foreach (Character character in camp)
            {
                isShow = character.assets.hud.isShowBuff();

                if (isShow)
                    return isShow;
            }
        }
        return isShow;
    }

    public override void EndCampTurn()
    {
        uiTurnNo.color = turnNoColor;
        uiTurnNo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Greys the turn label once this character has finished its turn. EndCampTurn restores the
    /// cached colour and hides the label.
    /// </summary>
    public override void EndTurn()
    {
        AniEndCrystal();
        uiTurnNo.color = Color.grey;
    }

    /// <summary>
    /// The target sound plays on every call with true, including the restore done by
    /// HideIconInGameGUI(false).
    /// </summary>
    public override void ShowAttackIcon(bool isShow)
    {
        isShowAttackIcon = isShow;
        
        if(isShowAttackIcon)
            SoundManager.PlaySFX(UISoundType.CreatureTarget, gameObject);

        uiAttackIcon.gameObject.SetActive(isShowAttackIcon);
    }

    public override void HideIcon()
    {
        ShowCoopIcon(false);
        ShowAttackIcon(false);
        AniEndCrystal();
    }

    /// <summary>
    /// Showing plays the icon's tween through AnimationUtil. Hiding only deactivates the object.
    /// </summary>
    public override void ShowCoopIcon(bool isShow = true)
    {
        isShowCoopIcon = isShow;

        if(isShowCoopIcon)
            AnimationUtil.PlayTween(uiCoopIcon.gameObject, true, 0, true);
        else
            uiCoopIcon.gameObject.SetActive(false);
    }

    public override void EnableBossIcon(bool isEnable)
    {
        isShowBossIcon = isEnable;

        ShowBossIcon(isEnable);
    }

    /// <summary>
    /// The icon appears only when EnableBossIcon allowed it and isShow is true, and its label is
    /// then set from the DefenseBoss string; any other combination hides it. Nothing happens when
    /// no icon object is assigned.
    /// </summary>
    public override void ShowBossIcon(bool isShow)
    {
        if (uiBossIcon != null)
        {
            if (isShowBossIcon && isShow)
            {
                uiBossIcon.SetActive(isShowBossIcon);
                if (uiBossIconLabel != null)
                    uiBossIconLabel.text = StringTableManager.GetString(UIText.DefenseBoss);
            }
            else
                uiBossIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Hiding deactivates the objects without touching the flags, so passing false reapplies the
    /// last requested states through ShowCoopIcon and ShowAttackIcon.
    /// </summary>
    public override void HideIconInGameGUI(bool isHide)
    {
        if(isHide)
        {
            uiAttackIcon.gameObject.SetActive(false);
            uiCoopIcon.gameObject.SetActive(false);
        }else
        {
            ShowCoopIcon(isShowCoopIcon);
            ShowAttackIcon(isShowAttackIcon);
        }
    }

    public void AniJobtype(bool isActive)
    {
        
    }

    enum GuageUIType : byte
    {
        Player = 0,
        Opponent,
        MaxNum
    }

    void OnUpdateStateMapObject(StatUpdateFlag flag, Character owner)
    {
        // The event carries the character whose stats changed; updates for any other character are
        // ignored.
        if (this.owner != owner)
            return;

        // Only the HP bit (hp and max hp) triggers a refresh. Other stat changes are ignored here.
        if ((flag & StatUpdateFlag.HP) > 0)
        {
            SetHp(owner.stats.hp, owner.stats.maxHp);
        }
    }
}

public class BuffIconSort : IComparer<StatusEffect>
{
    /// <summary>
    /// Orders effects by remaining turns, ascending, e.g. 3, 1, 2 sorts to 1, 2, 3. Equal counts
    /// compare as 0.
    /// </summary>
    public int Compare(StatusEffect val1, StatusEffect val2)
    {
        if (val1.remainTurnNum > val2.remainTurnNum)
            return 1;

        if (val1.remainTurnNum == val2.remainTurnNum)
            return 0;

        return -1;
    }
}
