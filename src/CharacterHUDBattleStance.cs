/*
 * Shows a character's battle stance mark. SetBattleStance picks a sprite and a side colour, then
 * enables only the tweener whose index equals the stance value. For Defense it also plays a colour
 * tween and a UI effect. Map objects get the sprite and colour without any animation.
 */
using UnityEngine;

public class CharacterHUDBattleStance : MonoBehaviour
{
    [SerializeField]
    private UISprite uiMark;

    [SerializeField]
    private TweenColor uiDefenseMarkColorTweener;

    [SerializeField]
    private Color[] uiMarkColors = new Color[2];
    [SerializeField]
    private UITweener[] uiMarkTweeners = new UITweener[2];

    /// <summary>
    /// Starts at Max so that the first real stance always passes the same-stance check.
    /// </summary>
    private BattleStanceType currentType = BattleStanceType.Max;

    //--------------------------------------------------
    #region Operations

    public void SetBattleStance(BattleStanceType battleStanceType, HUDHPType characterType)
    {
        // Repeating the current stance returns early, so running tweens are not restarted.
        if (battleStanceType == currentType)
        {
            return;
        }

        // Index 0 colours partners, and index 1 colours every other type.
        Color markColor = uiMarkColors[(characterType == HUDHPType.Partner ? 0 : 1)];
        this.currentType = battleStanceType;

        this.uiMark.spriteName = SpriteManager.GetBattleStanceType(currentType);
        this.uiMark.color = markColor;

        if (characterType == HUDHPType.MapObject)
        {
            return;
        }

        // Relies on the tweener array order matching the stance enum's integer values.
        for (int i = 0; i < uiMarkTweeners.Length; i++)
        {
            if (i == (int)currentType)
            {
                uiMarkTweeners[i].ResetToBeginning();
                uiMarkTweeners[i].enabled = true;
            }
            else
            {
                uiMarkTweeners[i].enabled = false;
            }
        }

        if (currentType == BattleStanceType.Defense)
        {
            uiDefenseMarkColorTweener.to = markColor;
            uiDefenseMarkColorTweener.ResetToBeginning();
            uiDefenseMarkColorTweener.enabled = true;

            EffectManager.PlayUIEffect(EffectId.DefenseBattleStance, this.gameObject, true, true);
        }
        else
        {
            uiDefenseMarkColorTweener.enabled = false;
        }
    }
    #endregion
}
