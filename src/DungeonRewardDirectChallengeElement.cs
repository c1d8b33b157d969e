/*
 * Shows the popup that announces an opened dungeon challenge. Start sets the fixed title,
 * UpdateChallgeOpen writes the description, and PlayDirect plays the result sound and tween group
 * 0. OnCompleteDisappearTweenPosition then reports completion to the base class.
 */
using UnityEngine;

public class DungeonRewardDirectChallengeElement : LevelUPRewardDirectBaseElement {

    [SerializeField] UILabel uiChallengeDesc;
    [SerializeField] UILabel uiTitle;

    public DungeonRewardDirectChallengeElement()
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
        uiTitle.text = StringTableManager.GetString(UIText.OpenChallengeTitle);
    }

    void OnDestroy()
    {
    }

    #region implement RewardPopupDirection
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.DungeonChallenge;
    }
    #endregion

    /// <summary>
    /// The OpenMissionDesc format gets the dungeon name as argument 0 and the mission type's
    /// localized name as argument 1.
    /// </summary>
    public void UpdateChallgeOpen(DungeonMissionType type, string dungeonName)
    {
        string missionName = StringTableManager.GetString(type);
        uiChallengeDesc.text = string.Format(StringTableManager.GetString(UIText.OpenMissionDesc), dungeonName, missionName);
    }

    public override void PlayDirect()
    {
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        AnimationUtil.PlayTween(gameObject, true, 0);
    }

    #region ConfirmLevelUPReward Animation EventHandler
    /// <summary>
    /// Completion is reported only through base.OnCompleteDirect.
    /// </summary>
    public void OnCompleteDisappearTweenPosition()
    {
        base.OnCompleteDirect();
    }
    #endregion
}
