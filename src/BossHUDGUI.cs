/*
 * Shows one character's boss HUD: a portrait, HP and MP gauges, and a grid of buff and debuff
 * icons. CreateHUD must be called with the character first. It builds the portrait, subscribes
 * OnUpdateStateCreature to the character's stat event and fills the gauges at once. Stat events
 * then drive SetHp and SetMp, while PlayRealHP lets a second HP gauge trail the first.
 * UpdateStatusEffect copies the status icons from the character's own HUD into a list of icons
 * that grows on demand and is reused. OnDestroy destroys the portraits, unsubscribes from the stat
 * event and destroys the buff icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossHUDGUI : WindowGUI
{
    [SerializeField]
    private UISlider uiHpHitGuage;
    [SerializeField]
    private TweenSliderWithLoop uiHpRealGuage;
    [SerializeField]
    private UISlider uiMpGuage;   // 몬스터 가운데는 임시 사용
    [SerializeField]
    private GameObject uiIconParent;
    [SerializeField]
    private GameObject uiBuffIconParent;

    // buff 아이콘
    [SerializeField]
    int listCount = 3;
    /// <summary>
    /// Offset between grid cells: x per column and y per row, negative so rows stack downward.
    /// </summary>
    private Vector2 gapPosition = new Vector2(32.3f, -32.7f);
    /// <summary>
    /// Icons owned by this HUD. The list grows through CreateOneBuffIcon and never shrinks; surplus
    /// entries are only hidden.
    /// </summary>
    List<BuffDebuffIcon> buffDebuffList = new List<BuffDebuffIcon>();

    /// <summary>
    /// The character shown. CreateHUD sets it, and it is used to filter stat events and to find the
    /// status source.
    /// </summary>
    Character owner;
    GameGUI gameGUI;
    PortraitIconAsPlayer playerIcon;
    PortraitIconAsMonster monsterIcon;

    //--------------------------------------------------
    #region MonoBehaviour
    protected override void Awake()
    {
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    protected override void Start()
    {
        gameGUI = GUIManager.instance.uiGameGUI;
    }

    protected override void OnDestroy()
    {
        // Portraits are destroyed before the owner checks, so they are removed even when no owner
        // was set or the owner dropped out.
        if (playerIcon != null)
        {
            UtilFunc.Destroy(playerIcon.gameObject);
        }

        if (monsterIcon != null)
        {
            UtilFunc.Destroy(monsterIcon.gameObject);
        }

        if (null == owner)
            return;

        if (owner.DropOut)
        {
            return;
        }

        if (owner.stats == null)
        {
            return;
        }

        // Unsubscribing and destroying the buff icons happen only when an owner is set, has not
        // dropped out and still has stats; otherwise both steps are skipped.
        owner.stats.OnUpdateStat -= OnUpdateStateCreature;
        for (int i = 0; i < buffDebuffList.Count; i++)
        {
            if (buffDebuffList[i] != null)
            {
                UtilFunc.Destroy(buffDebuffList[i].gameObject);
            }
        }
    }
    #endregion

    //--------------------------------------------------
    #region CreateHUD
    public void CreateHUD(Character member)
    {
        // The owner is stored before CreateIcon, which reads its type and data.
        owner = member;

        CreateIcon();

        // Subscribing and then invoking once with ALL makes the gauges show current values without
        // waiting for the first stat change.
        owner.stats.OnUpdateStat += OnUpdateStateCreature;
        OnUpdateStateCreature(StatUpdateFlag.ALL, owner);
    }

    /// <summary>
    /// Instantiates both portrait kinds under the icon parent on every call, then shows the one
    /// that matches the character type. Npc, TutorialPlayer and NightmareNPCPlayer get the player
    /// portrait, Monster gets the monster portrait, and MapObject gets neither. Any other type
    /// changes no visibility.
    /// </summary>
    private void CreateIcon()
    {
        WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsMonster monsterIconPrefab = prefab.monsterIconPrefab;
        PortraitIconAsPlayer playerIconPrefab = prefab.playerIconPrefab;

        monsterIcon = Instantiate(monsterIconPrefab) as PortraitIconAsMonster;
        UtilFunc.SetTransform(monsterIcon.gameObject, uiIconParent.transform, monsterIconPrefab.transform);

        playerIcon = Instantiate(playerIconPrefab) as PortraitIconAsPlayer;
        UtilFunc.SetTransform(playerIcon.gameObject, uiIconParent.transform, playerIconPrefab.transform);

        //몬스터와 플레이어 분리
        //플레이어
        if (owner.characterType == CharacterType.Npc ||
            owner.characterType == CharacterType.TutorialPlayer ||
            owner.characterType == CharacterType.NightmareNPCPlayer)
        {
            CreatureData data = CreatureDataManager.GetData(owner.data.id);
            InventoryCreatureData invenData = owner.data as InventoryCreatureData;
            // Characters backed by inventory data are displayed from that data. Others fall back
            // to the creature table entry, with 1 passed as the second argument.
            if (invenData != null)
            {
                playerIcon.UpdateDisplay(invenData);
            }
            else
            {
                playerIcon.UpdateDisplay(data, 1);
            }

            playerIcon.gameObject.SetActive(true);
            monsterIcon.gameObject.SetActive(false);
        }
        else if (owner.characterType == CharacterType.Monster)
        {
            // The monster record points to a creature id. The container combines both records with
            // the owner, and its level is what the portrait shows.
            MonsterData monsterData = MonsterDataManager.GetData(owner.data.id);
            CreatureData data = CreatureDataManager.GetData(monsterData.creatureid);
            CreatureDataContainer containter = new CreatureDataContainer(owner, data, LordType.OPPONNENT, monsterData);

            monsterIcon.UpdateDisplay(monsterData);
            monsterIcon.UpdateDisplayAtLevel(containter.level);
            
            monsterIcon.gameObject.SetActive(true);
            playerIcon.gameObject.SetActive(false);
        }
        else if (owner.characterType == CharacterType.MapObject)
        {
            monsterIcon.gameObject.SetActive(false);
            playerIcon.gameObject.SetActive(false);
        }
    }
    #endregion

    //--------------------------------------------------
    #region Numerics
    public void SetHp(int hp, int maxHp)
    {
        // The gauge value is the fraction hp / maxHp, so 750 of 1000 gives 0.75. The float cast
        // avoids integer division, which would give 0.
        uiHpHitGuage.value = (float)hp / maxHp;
    }

    public void SetMp(int mp, int maxMp)
    {
        uiMpGuage.value = (float)mp / maxMp;
    }

    /// <summary>
    /// Keeps the trailing "real" HP gauge in step with the hit gauge. Passing false snaps it
    /// straight to the hit value; passing true tweens it over 0.25 seconds from its current value
    /// to the hit value.
    /// </summary>
    public void PlayRealHP(bool isPlay)
    {
        if (!isPlay)
        {
            uiHpRealGuage.value = uiHpHitGuage.value;
            uiHpRealGuage.UpdateSliderWithLoop(uiHpHitGuage.value, uiHpHitGuage.value, 0, false);
        }
        else
        {
            uiHpRealGuage.duration = 0.25f;
            uiHpRealGuage.UpdateSliderWithLoop(uiHpRealGuage.value, uiHpHitGuage.value, 0, false);
        }
    }
    #endregion

    #region buffDebuffInfoUtil
    /// <summary>
    /// Mirrors the owner's status icons. It hides every owned icon first and returns early with no
    /// owner or after dropout. Then, for each of the owner's status entries, it fills, shows and
    /// places an icon, creating icons when the list is too short.
    /// </summary>
    public void UpdateStatusEffect()
    {
        for (int i = 0; i < buffDebuffList.Count; i++)
        {
            buffDebuffList[i].gameObject.SetActive(false);
        }

        if (null == owner)
            return;

        if (owner.DropOut)
        {
            return;
        }

        BaseHUDGUI hud = owner.assets.hud;

        Vector3 localPosition = Vector3.zero;

        // Clamped so that a negative count acts as zero.
        int buffTotalCount = Mathf.Max(0, BuffDebuffIconManager.GetBuffTotalCount(owner));

        if (buffTotalCount == 0)
        {
            for (int i = 0; i < this.buffDebuffList.Count; i++)
            {
                this.buffDebuffList[i].gameObject.SetActive(false);
            }

            return;
        }

        for (int i = 0; i < buffTotalCount; i++)
        {
            BuffDebuffIcon icon = null;
            // Reads the source entry at the same index from the owner's HUD list, so that list is
            // expected to hold at least buffTotalCount entries.
            BuffDebuffIcon effectIcon = hud.buffDebuffList[i];

            // The list is shorter than i + 1 only when i equals its count, so one new icon is
            // appended and lands at index i.
            if (this.buffDebuffList.Count < i + 1)
            {
                icon = this.CreateOneBuffIcon();
            }
            else
            {
                icon = this.buffDebuffList[i];
            }

            // A skill effect takes priority over a lord skill. An entry with neither is hidden but
            // still occupies a grid cell.
            if (effectIcon.skillEffect != null)
            {
                icon.UpdateIconSkill(effectIcon.skillEffect, effectIcon.remainTurn, effectIcon.isShowTurn);
                icon.gameObject.SetActive(true);
            }
            else if (effectIcon.lordSkill != null)
            {
                icon.UpdateIconLordSkill(effectIcon.lordSkill);
                icon.gameObject.SetActive(true);
            }
            else
            {
                icon.gameObject.SetActive(false);
            }

            // The grid fills row by row. With listCount 3, index 4 sits at column 1, row 1, which
            // is (32.3, -32.7), and index 2 sits at (64.6, 0).
            localPosition.x = this.gapPosition.x * (i % listCount);
            localPosition.y = this.gapPosition.y * (i / listCount);

            icon.transform.localPosition = localPosition;
        }

        // Icons past the current total stay hidden until a later call needs them again.
        for (int i = buffTotalCount; i < this.buffDebuffList.Count; i++)
        {
            if (i < 0 || i >= this.buffDebuffList.Count)
            {
                break;
            }

            this.buffDebuffList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Instantiates one icon under the buff parent and appends it to buffDebuffList.
    /// UpdateStatusEffect relies on this append so that index i exists afterward.
    /// </summary>
    private BuffDebuffIcon CreateOneBuffIcon()
    {
        WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        BuffDebuffIcon prefabIcon = prefab.buffDebuffGUIPrefab;
        Vector3 localPosition = Vector3.zero;

        BuffDebuffIcon icon = Instantiate(prefabIcon) as BuffDebuffIcon;
        UtilFunc.SetTransform(icon.gameObject, uiBuffIconParent.transform, prefabIcon.transform);
        this.buffDebuffList.Add(icon);

        return icon;
    }

    #endregion

    #region UpdateSystem
    /// <summary>
    /// Ignores events for any other character, then updates each gauge whose bit is set in flag;
    /// one call can update both.
    /// </summary>
    void OnUpdateStateCreature(StatUpdateFlag flag, Character owner)
    {
        if (this.owner != owner)
        {
            return;
        } 

        if ((flag & StatUpdateFlag.HP) != 0)
        {
            this.SetHp(owner.stats.hp, owner.stats.maxHp);
        }

        if ((flag & StatUpdateFlag.MP) != 0)
        {
            this.SetMp(owner.stats.mp, owner.stats.maxMp);
        }
    }
    #endregion
}
