/*
 * Shows the lord level-up popup. Start sets the fixed title and full-stamina text.
 * UpdateLordLevelupInfo fills the stamina gain, the lord illustration and a multi-line list of
 * mastery point gains and lord skill upgrades. Which of those lines appear depends on the LordMenu
 * and LordSkill unlocks checked through GameRule. PlayDirect runs the base direction with a sound,
 * tween group 0 and a random voice, and OnCompleteDisappearTweenPosition reports completion.
 */
using UnityEngine;
using System.Text;

public class LevelUPRewardDirectLordElement : LevelUPRewardDirectBaseElement {

    [SerializeField] UILabel uiIncreaseStamina;
    [SerializeField] UILabel uiFullStamina;
    [SerializeField] UILabel uiIncreaseMasteryPoint;
    [SerializeField] UISprite uiLordIllust;
    [SerializeField] UILabel uiTitle;

    public LevelUPRewardDirectLordElement()
    {
    }

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        uiTitle.text = StringTableManager.GetString(UIText.LordLevelUPTitle);
        uiFullStamina.text = StringTableManager.GetString(UIText.FullStaminaAsLordLevelUP);
    }

    void OnDestroy()
    {
    }

    #region implement RewardPopupDirection
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.LordLevelUP;
    }
    #endregion

    public void UpdateLordLevelupInfo(int beforeLevel, int afterLevel, int maxStamina, int battlePoint, int supportPoint)
    {
        // A zero or negative stamina gain leaves the label empty rather than showing a zero.
        if (maxStamina > 0) {
            uiIncreaseStamina.text = string.Format(StringTableManager.GetString(UIText.GetStaminaAsLordLevelUP), maxStamina);
        } else {
            uiIncreaseStamina.text = string.Empty;
        }

        // The sprite name is converted twice, as in the attack team slot popup, and names both the
        // atlas and the sprite.
        string illustName = GameRule.GetCreatureIllustSpriteName(LordUserManager.instance.lordData.illustName, 1);
        illustName = GameRule.GetCreatureIllustSpriteName(illustName, 1);
        uiLordIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
        uiLordIllust.spriteName = illustName;


        // Collects every detail line. A newline is added only when text is already present, so the
        // list never starts with a blank line.
        StringBuilder builder = new StringBuilder();


        // Mastery point lines appear only once the lord menu is unlocked. Battle comes before
        // support, and each appears only when its points are above zero.
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordMenu))
        {
            if (battlePoint > 0)
            {
                string desc = string.Format(StringTableManager.GetString(UIText.GetMasteryPointAsLordLevelUP),
                    StringTableManager.GetString(UIText.LordMenuBattleMastery),
                    battlePoint);
                builder.Append(desc);
            }

            if (supportPoint > 0)
            {
                if (!string.IsNullOrEmpty(builder.ToString()))
                {
                    builder.Append("\n");
                }
                string desc = string.Format(StringTableManager.GetString(UIText.GetMasteryPointAsLordLevelUP),
                    StringTableManager.GetString(UIText.LordMenuSupportMastery),
                    supportPoint);
                builder.Append(desc);
            }
        }

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LordSkill))
        {
            // Checks every level gained after beforeLevel up to and including afterLevel. For
            // example, 4 to 6 checks levels 5 and 6, and equal levels check none.
            for (int i = beforeLevel + 1; i <= afterLevel; i++)
            {
                ActiveSkillValue activeSkillValue = ActiveSkillValueManager.GetDataWithValue(0, i);
                if (activeSkillValue == null)
                {
                    continue;
                }

                int lordActiveSkillId = activeSkillValue.lordskillId;
                // The enabled-skill check applies only when a stage exists and it is not a guild
                // raid dungeon; otherwise the skill is listed without it.
                if (GameStage.instance != null && GameStage.instance.stageType != GameStageType.GuildRaidDungeon)
                {
                    if (!LordActiveSkillManager.instance.IsEnableActiveSkill(lordActiveSkillId))
                    {
                        continue;
                    }

                }

                ActiveData data = ActiveDataManager.GetData(lordActiveSkillId);
                if (data == null)
                {
                    continue;
                }

                string desc = string.Format(StringTableManager.GetString(UIText.UpgradeLordSkill),
                                    data.name,
                                    activeSkillValue.skillLevel);
                if (!string.IsNullOrEmpty(builder.ToString()))
                {
                    builder.Append("\n");
                }

                builder.Append(desc);
            }
        }


        uiIncreaseMasteryPoint.text = builder.ToString();


        //system:[55]Lord레벨에 따른 팝업 교체
        PackageShopManager.instance.InitializePopupShowCount(55);
        // The alarm fires only at level 100 or above on multiples of ten: 110 triggers it, while
        // 105 and 90 do not.
        if (afterLevel >= 100 && afterLevel % 10 == 0)
        {
            EventGenerator.instance.UpdateLordLevelupAlarm(afterLevel);
        }
    }

    public override void PlayDirect()
    {
		base.PlayDirect();
		
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        AnimationUtil.PlayTween(gameObject, true, 0);

        string path = SpeakManager.GetRandomVoiceAtCreature(999);
		SoundManager.instance.PlayVoice(path);
    }

    #region ConfirmLevelUPReward Animation EventHandler
    public void OnCompleteDisappearTweenPosition()
    {
        base.OnCompleteDirect();
    }
    #endregion
}
