using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD above a character on the battle map: hp bars and labels, turn number, buff icons and the
/// text shown while an attack plays. CharacterHUDGUI fills in the icons; this base binds the HUD to
/// its owner and keeps the shared widgets.
/// </summary>
public class BaseHUDGUI : MonoBehaviour
{
    /// <summary>Side of the owner; the number picks the owner's gauge in the HUD's gauge array.</summary>
    public enum OwnerType
    {
        Player = 0,
        Opponent,
    }

    [SerializeField]
    protected UILabel[] uiHPLabel;
    [SerializeField]
    protected UISlider[] uiBigHpGuages;
    [SerializeField]
    protected SpriteButton uiPointTypes;
    [SerializeField]
    protected UITable uiBuffGrid;
    [SerializeField]
    protected GameObject uiHudText;

    protected Character owner;
    protected OwnerType ownerType;
    protected GameGUI gameGUI;
    public List<BuffDebuffIcon> buffDebuffList = new List<BuffDebuffIcon>();

    protected virtual UISlider uiHpGuage
    {
        get { return null; }
    }

    /// <summary>
    /// Makes the HUD of a character from the widget prefab and binds it to its owner.
    /// </summary>
    public static BaseHUDGUI CreateHUD(Character owner)
    {
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        BaseHUDGUI hud = Instantiate(widgetPrefabs.hudGUIPrefab) as BaseHUDGUI;
        hud.owner = owner;
        hud.ownerType = (owner.camp != null && owner.camp.campType == GameCampType.Player) ? OwnerType.Player : OwnerType.Opponent;
        AttatchToMember(hud, owner, false);
        return hud;
    }

    /// <summary>
    /// Puts the HUD over its owner's head node.
    /// </summary>
    public static void AttatchToMember(BaseHUDGUI hud, Character owner, bool isMove)
    {
        CharacterAsset asset = owner.assets as CharacterAsset;
        if (asset != null)
            asset.AttatchToHead(hud.transform, 0.0f, 0.0f, isMove);
        // A unit without a head node keeps its HUD all the same: the HUD goes (and hides) with it.
        if (hud.transform.parent == null)
            hud.transform.parent = owner.transform;
    }

    public virtual float SetHpWithTween(int hp, int maxHp, bool fromZero = false)
    {
        SetHp(hp, maxHp);
        return 0.0f;
    }

    public virtual void SetHp(int hp, int maxHp)
    {
        if (uiHpGuage != null)
            uiHpGuage.value = maxHp > 0 ? (float)hp / (float)maxHp : 0.0f;
    }

    public virtual void SetTurnNo(int turnNo) { }
    public virtual void EndCampTurn() { }
    public virtual void EndTurn() { }
    public virtual void ShowAttackIcon(bool isShow) { }
    public virtual void HideIcon() { }
    public virtual void ShowCoopIcon(bool isShow = true) { }
    public virtual void EnableBossIcon(bool isEnable) { }
    public virtual void ShowBossIcon(bool isShow) { }
    public virtual void HideIconInGameGUI(bool isHide) { }

    /// <summary>
    /// Turns the point marks off once the owner has spent its turn.
    /// </summary>
    public void AniEndCrystal()
    {
        if (uiPointTypes != null)
            uiPointTypes.state = SpriteButton.ButtonState.Off;
    }

    /// <summary>
    /// Refreshes hp and buff icons when the owner's stats change.
    /// </summary>
    protected void OnUpdateStateCreature(StatUpdateFlag flag, Character character)
    {
        if (owner != character)
            return;

        if ((flag & StatUpdateFlag.HP) > 0)
            SetHp(owner.stats.hp, owner.stats.maxHp);

        UpdateStatusEffect();
    }

    public void UpdateHud()
    {
        if (owner == null || owner.stats == null)
            return;

        SetHp(owner.stats.hp, owner.stats.maxHp);
        UpdateStatusEffect();
    }

    /// <summary>
    /// Shows one icon per buff or debuff the owner carries; the list only grows, spare icons hide.
    /// </summary>
    public void UpdateStatusEffect()
    {
        if (owner == null || owner.effects == null)
            return;

        List<StatusEffect> effects = owner.effects.GetEffectContinerCanShowBuffIcon();
        for (int i = 0; i < effects.Count; ++i)
        {
            if (buffDebuffList.Count <= i)
            {
                WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                BuffDebuffIcon newIcon = Instantiate(widgetPrefabs.buffDebuffGUIPrefab) as BuffDebuffIcon;
                newIcon.transform.parent = uiBuffGrid != null ? uiBuffGrid.transform : transform;
                buffDebuffList.Add(newIcon);
            }
            buffDebuffList[i].UpdateIconSkill(effects[i].statusEffectData, effects[i].remainTurnNum);
            buffDebuffList[i].gameObject.SetActive(true);
        }
        for (int i = effects.Count; i < buffDebuffList.Count; ++i)
            buffDebuffList[i].gameObject.SetActive(false);

        if (uiBuffGrid != null)
            uiBuffGrid.Reposition();
    }

    public bool isShowBuff()
    {
        for (int i = 0; i < buffDebuffList.Count; ++i)
        {
            if (buffDebuffList[i] != null && buffDebuffList[i].gameObject.activeSelf)
                return true;
        }
        return false;
    }

    public void ShowHudTextForDelay()
    {
        if (uiHudText != null)
            uiHudText.SetActive(true);
    }

    public void HideHudTextForDelay()
    {
        if (uiHudText != null)
            uiHudText.SetActive(false);
    }
}
