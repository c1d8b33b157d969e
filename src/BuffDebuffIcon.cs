/*
 * A single status icon that shows a skill effect, lord skill, guild skill or crystal skill, with
 * an optional remaining-turn count. Each Update method overwrites the icon's sprite, texts and
 * source fields and hides the description tooltip. Tapping the icon shows the description for one
 * second. The click handler is attached only while the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class BuffDebuffIcon : MonoBehaviour 
{
    [SerializeField]
    private UISprite uiIcon;
    [SerializeField]
    public UILabel uiCount;
    [SerializeField]
    private UILabel uiDesc;
    [SerializeField]
    private GameObject uiDescGroup;

    /// <summary>
    /// True while the tooltip is up, which stops a second tap from starting another timer.
    /// </summary>
    private bool isShowTooltip = false;

    /// <summary>
    /// Also set to true by the guild and crystal updates, not only by lord skills.
    /// </summary>
    public bool isLordSkill = false;
    public bool isShowTurn = false;

    [HideInInspector]
    public SkillEffectTable skillEffect = null;
    [HideInInspector]
    public LordActiveSkill lordSkill = null;

    /// <summary>
    /// Holds -1 until an Update method stores a count.
    /// </summary>
    [HideInInspector]
    public int remainTurn = -1;

    //--------------------------------------------------
    #region Initialize

    private void OnEnable()
    {
        // Attached in OnEnable and removed in OnDisable, so re-enabling a reused icon does not add
        // the handler twice.
        UIEventListener.Get(this.gameObject).onClick += OnTouchedPressed;
    }

    private void OnDisable()
    {
        UIEventListener.Get(this.gameObject).onClick -= OnTouchedPressed;
    }

    #endregion

    //--------------------------------------------------
    #region Update
    public void UpdateIconSkill(SkillEffectTable effect, int remainTurn, bool isShowTurn = true)
    {
        skillEffect = effect;
        lordSkill = null;

        this.remainTurn = remainTurn;
        this.isShowTurn = isShowTurn;

        // Renames the sprite object after the effect text and id.
        uiIcon.name = string.Format("{0} - {1}", effect.effectString, effect.skillEffectId);

        // The atlas is looked up from the icon name, so the sprite name set below must come from
        // the same effectIcon.
        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(effect.effectIcon));
        uiDescGroup.SetActive(false);
        isShowTooltip = false;
        isLordSkill = false;

        uiIcon.spriteName = effect.effectIcon;

        if (isShowTurn)
        {
            uiCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), remainTurn);
        }
        else
        {
            uiCount.text = string.Empty;
        }

        // Effects whose target type's enum name contains "Tile" never show a count. isShowTurn is
        // also cleared, so HideTurnCount keeps the count off later.
        string targetTypePrefix = UtilFunc.GetEnumName(typeof(EffectTargetType), effect.effectTarget);
        if (targetTypePrefix.Contains("Tile"))
        {
            uiCount.gameObject.SetActive(false);
            this.isShowTurn = false;
        }
        else
        {
            uiCount.gameObject.SetActive(true);
        }

        uiDesc.text = effect.effectString;
    }
    public void UpdateIconLordSkill(LordActiveSkill lordSkill)
    {
        skillEffect = null;
        this.lordSkill = lordSkill;

        // The stored count is one more than the skill's own remaining turns, so 0 remaining
        // displays as 1.
        this.remainTurn = lordSkill.remainTurn + 1;
        this.isShowTurn = true;

        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
        uiIcon.spriteName = lordSkill.activeData.iconString;
        uiDescGroup.SetActive(false);
        isShowTooltip = false;
        isLordSkill = true;

        uiCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), remainTurn);
        uiDesc.text = lordSkill.activeData.name;
    }

    public void UpdateIconGuildSkill(GuildSkillEffect guildEffect)
    {
        skillEffect = null;
        this.lordSkill = null;

        this.remainTurn = guildEffect.remainTurn + 1;
        this.isShowTurn = true;

        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
        uiIcon.spriteName = guildEffect.dataInfo.skillIcon;
        // Only these two effect ids set the description and count. Any other id leaves the
        // previous texts in place.
        if (guildEffect.data.guildSkillEffectId == (int)GuildSkillEffect.EffectId.DamageResistFromBoss)
        {
            uiDesc.text = guildEffect.dataInfo.skillName;
            uiCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), remainTurn);
        }
        else if (guildEffect.data.guildSkillEffectId == (int)GuildSkillEffect.EffectId.HpHealFortime)
        {
            uiDesc.text = guildEffect.dataInfo.skillName;
            uiCount.text = string.Empty;
        }

        uiDescGroup.SetActive(false);
        isShowTooltip = false;
        isLordSkill = true;
    }
    public void UpdateIconCrystalSkill(CrystalSkillEffect crystalEffect)
    {
        skillEffect = null;
        this.lordSkill = null;

        this.remainTurn = crystalEffect.remainTurn + 1;
        this.isShowTurn = true;

        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
        uiIcon.spriteName = crystalEffect.skillData.skillIcon;
        uiDesc.text = crystalEffect.effectData.effectString;
        uiCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), remainTurn);
        uiDescGroup.SetActive(false);
        isShowTooltip = false;
        isLordSkill = true;
    }

    /// <summary>
    /// Shows or hides the count on request, but only for icons whose isShowTurn is still true; all
    /// others stay hidden.
    /// </summary>
    public void HideTurnCount(bool isActive)
    {
        if (this.isShowTurn)
        {
            uiCount.gameObject.SetActive(isActive);
        }
        else
        {
            uiCount.gameObject.SetActive(false);    // 강제 OFF
        }
    }

    #endregion

    //--------------------------------------------------
    #region Event
    private void OnTouchedPressed(GameObject go)
    {
        // A tap while the tooltip is showing is ignored, so only one hide coroutine runs at a
        // time.
        if (isShowTooltip)
            return;

        isShowTooltip = true;
        uiDescGroup.SetActive(true);
        StartCoroutine(OnTimeToDisable());
    }

    /// <summary>
    /// Hides the description one second after it was shown and allows the next tap.
    /// </summary>
    IEnumerator OnTimeToDisable()
    {
        yield return new WaitForSeconds(1f);
        uiDescGroup.SetActive(false);
        isShowTooltip = false;
    }

    #endregion
}
