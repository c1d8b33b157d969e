/*
 * Fills one row of the level-up package popup for the reward at a table index. It shows exactly
 * one of three state objects (already received, claimable, still locked), writes that state's
 * bottom label and all three top labels, and sets the reward text and sprite from the same table
 * row.
 */
using UnityEngine;

public class LevelUpPackagePopupElement : WindowGUI 
{
	#region public variables

    [SerializeField]
    private GameObject clearOn;

    [SerializeField]
    private GameObject clearOff;

    [SerializeField]
    private GameObject clearNone;

    [SerializeField]
    private UILabel[] uiTopLabel;

    [SerializeField]
    private UILabel[] uiBottomLabel;

    [SerializeField]
    private UISprite uiRewardImage;

    [SerializeField]
    private UILabel uiRewardLabel;

    private enum RewardLabelType
    {
        ClearOn = 0,
        ClearOff,
        ClearNone,
        TypeNo
    }

	#endregion

	#region Function Part

    /// <summary>
    /// Returns true when the reward was already received or the lord's level has reached the
    /// target. Passing isClearNone forces the locked state whatever the user data says. Example:
    /// target 10, lord level 12, not yet received gives the claimable state and returns true.
    /// </summary>
    public bool SetRewardInfo(int index, bool isClearNone)
    {
        bool rewarded = false;

        int levelAchieve = LvUpRewardManager.GetDataAtIndex(index).levelAchieve;

        // 유저의 정보를 가져옴
        LordUser lordUser = LordUserManager.instance.lordUser;
        LordData lordData = LordUserManager.instance.lordData;

        // 클리어 받음
        if (!isClearNone && lordUser.IsLevelupPackageRewardReceived(levelAchieve))
        {
            clearOn.SetActive(false);
            clearOff.SetActive(true);
            clearNone.SetActive(false);
            // The bottom labels are indexed by RewardLabelType, so this writes uiBottomLabel[1];
            // the array must follow the enum's order.
            uiBottomLabel[(int)RewardLabelType.ClearOff].text = StringTableManager.GetString(UIText.LevelupPackageRewardComplete);
            rewarded = true;
        }
        // 레벨 업해서 클리어 됨
        else if (!isClearNone && lordData.lordLevel >= levelAchieve)
        {
            clearOn.SetActive(true);
            clearOff.SetActive(false);
            clearNone.SetActive(false);
            uiBottomLabel[(int)RewardLabelType.ClearOn].text = StringTableManager.GetString(UIText.LevelupPackageRewardEnabled);
            rewarded = true;
        }
        // 아직 레벨 더 올려야됨
        else
        {
            clearOn.SetActive(false);
            clearOff.SetActive(false);
            clearNone.SetActive(true);
            // The locked state formats the target level into its text, for example level 15 into
            // the LevelupPackageLevel2 string.
            uiBottomLabel[(int)RewardLabelType.ClearNone].text = string.Format(StringTableManager.GetString(UIText.LevelupPackageLevel2), levelAchieve);
        }

        // TypeNo is 3, so all three top labels are written on every call, whichever state is
        // visible, and uiTopLabel must hold at least three labels.
        for (int i = 0; i < (int)RewardLabelType.TypeNo; i++)
        {
            uiTopLabel[i].text = string.Format(StringTableManager.GetString(UIText.LevelupPackageLevel), levelAchieve);
        }

        // 보상
        uiRewardLabel.text = LvUpRewardManager.GetDataAtIndex(index).levelReward.ToString();

        // The atlas and the sprite name are both resolved from the same image id, so they always
        // refer to one table entry.
        uiRewardImage.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(LvUpRewardManager.GetDataAtIndex(index).levelRewardImage.ToString(), string.Empty);
        uiRewardImage.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(LvUpRewardManager.GetDataAtIndex(index).levelRewardImage.ToString(), string.Empty);

        return rewarded;
    }

    #endregion
}
