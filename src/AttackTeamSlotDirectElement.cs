/*
 * Shows a popup direction for an attack team slot. UpdateAttackTeamSlot fills or clears the lord
 * illustration, the two descriptions and the title. PlayDirect starts the base direction, the
 * result sound and tween group 0. OnCompleteDisappearTweenPosition ends the direction through the
 * base class.
 */
using UnityEngine;

public class AttackTeamSlotDirectElement : LevelUPRewardDirectBaseElement {

    [SerializeField] UILabel uiDesc1;
    [SerializeField] UILabel uiDesc2;
    [SerializeField] UISprite uiLordIllust;
    [SerializeField] UILabel uiTitle;

    public AttackTeamSlotDirectElement()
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
    }

    void OnDestroy()
    {
    }

    #region implement RewardPopupDirection
    /// <summary>
    /// Lets the shared popup logic tell this element apart; it always reports AttackTeamSlot.
    /// </summary>
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.AttackTeamSlot;
    }
    #endregion

    public void UpdateAttackTeamSlot(int index)
    {
        // Only index 5 fills the panel. Any other index empties the labels and drops the
        // illustration atlas, so an earlier fill does not linger.
        if (index == 5) {
            // The lord's illust name goes through GetCreatureIllustSpriteName twice with argument
            // 1, and the result names both the atlas lookup and the sprite.
            string illustName = GameRule.GetCreatureIllustSpriteName(LordUserManager.instance.lordData.illustName, 1);
            illustName = GameRule.GetCreatureIllustSpriteName(illustName, 1);
            uiLordIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
            uiLordIllust.spriteName = illustName;
            uiDesc1.text = StringTableManager.GetString(UIText.AttackTeamSlotDesc1);
            uiDesc2.text = StringTableManager.GetString(UIText.AttackTeamSlotDesc2);
            uiTitle.text = StringTableDefineManager.GetString(ClientMessageDefine.CommonNotice);
        } else {
            uiDesc1.text = string.Empty;
            uiDesc2.text = string.Empty;
            uiTitle.text = string.Empty;
            uiLordIllust.atlas = null;            
        }
    }

    public override void PlayDirect()
    {
		base.PlayDirect();

        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        AnimationUtil.PlayTween(gameObject, true, 0);
    }

    #region ConfirmLevelUPReward Animation EventHandler
    public void OnCompleteDisappearTweenPosition()
    {
        base.OnCompleteDirect();
    }
    #endregion
}
