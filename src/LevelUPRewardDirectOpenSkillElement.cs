/*
 * Shows the popup for a newly opened skill, of a creature or of the lord, in two stages.
 * UpdateCreatureSkill or UpdateLordSkill creates the shared RewardIcon once, fills the names and
 * illustration, records kind and hides the icon behind the lock. PlayDirect plays tween group 1
 * with the lock shown. OnCompleteAppearTweenPosition then reveals the icon with an effect and
 * plays group 2, and OnCompleteDisappearTweenPosition reports completion. isFirstDirectComplete
 * tracks which stage is running, so a background tap finishes only the current group.
 */
using UnityEngine;

public class LevelUPRewardDirectOpenSkillElement : LevelUPRewardDirectBaseElement
{
    [SerializeField] UISprite uiCreatureIllust;
    [SerializeField] GameObject uiSkillIconParent;    
    [SerializeField] UILabel uiCreatureName;
    [SerializeField] UILabel uiSkillName;
    [SerializeField] GameObject uiLock;
    [SerializeField] UILabel uiTitle;

    [HideInInspector]
    public OpenSkillKind kind = OpenSkillKind.None;
    private RewardIcon uiRewardIcon;
    
    /// <summary>
    /// False until the first tween group finishes; PlayDirect resets it and
    /// OnCompleteAppearTweenPosition sets it.
    /// </summary>
    private bool isFirstDirectComplete;


    #region mono

    void Awake()
    {
        uiTitle.text = StringTableManager.GetString(UIText.GetNewSkill);
        // A tap anywhere on this object finishes the running tween group; OnDestroy removes the
        // same handler.
        UIEventListener.Get(this.gameObject).onClick += this.OnBackgroundPressed;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // The icon is kept across disables and only its illustration is cleared here; OnDestroy
        // destroys it.
        if (uiRewardIcon != null)
        {
            uiRewardIcon.ClearIllust();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        UIEventListener.Get(this.gameObject).onClick -= this.OnBackgroundPressed;
        if (uiRewardIcon != null)
        {
            Destroy(uiRewardIcon.gameObject);
        }
        uiRewardIcon = null;
    }
    #endregion


    #region implement RewardPopupDirection
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.CreatureOpenSkill;
    }
    #endregion


    /// <summary>
    /// Returns false when the creature instance, its master data or the skill at index is missing.
    /// The icon is created first either way, and on failure the labels keep their earlier values.
    /// </summary>
    public bool UpdateCreatureSkill(long instanceID, int index)
    {
        CreateIcon();
        
        InventoryCreatureData instanceData = InventoryCreatureManager.instance.GetItem(instanceID);
        if (instanceData == null) { return false; }
        
        CreatureData masterData = instanceData.data;
        if (masterData == null) { return false; }

        SkillData skillMasterData = SkillDataOverlappedManager.GetDataAtIndexInCreatureData(instanceData, index);
        if (skillMasterData == null) { return false; }

        uiSkillName.text = skillMasterData.skillName;
        uiCreatureName.text = instanceData.name;

        string spriteName = instanceData.illustName;
        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        uiCreatureIllust.spriteName = spriteName;

        uiRewardIcon.UpdateDisplayAtCreatureSkill(skillMasterData, index, -1, false);

        kind = OpenSkillKind.Creature;

        // Leaves the lock visible and the icon hidden so the reveal stage after PlayDirect has
        // something to show.
        AllDisableForDirect();
        return true;
    }

    public void UpdateLordSkill(int dataID)
    {
        CreateIcon();
        
        ActiveData masterdata = ActiveDataManager.GetData(dataID);

        uiRewardIcon.UpdateDisplayAtLordSkill(dataID, true);

        kind = OpenSkillKind.Lord;

        uiSkillName.text = masterdata.name;
        uiCreatureName.text = StringTableManager.GetString(UIText.CommonLord);

        string spriteName = LordUserManager.instance.lordData.iconName;
        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        uiCreatureIllust.spriteName = spriteName;
        AllDisableForDirect();
    }

    private void AllDisableForDirect()
    {
        uiLock.SetActive(true);
        uiRewardIcon.gameObject.SetActive(false);
    }

    private void CreateIcon()
    {
        WidgetGUIPrefabs guiObj = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // The icon is created only on first use and reused by later updates, placed at the origin
        // of uiSkillIconParent.
        if (uiRewardIcon == null)
        {
            RewardIcon itemPf = guiObj.rewardIconPrefab;

            uiRewardIcon = Instantiate(itemPf) as RewardIcon;

            UtilFunc.SetTransform(uiRewardIcon.gameObject, uiSkillIconParent.transform, itemPf.transform);

            uiRewardIcon.transform.localPosition = Vector3.zero;
        }
        
    }

    /// <summary>
    /// true shows the lock and hides the icon; false swaps them and plays the big reward effect on
    /// the icon. Both paths play the popup touch sound.
    /// </summary>
    private void PossibeViewSkillIcon(bool isLock)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        if (isLock)
        {
            uiLock.SetActive(true);
            uiRewardIcon.gameObject.SetActive(false);
        }
        else
        {
            uiLock.SetActive(false);
            uiRewardIcon.gameObject.SetActive(true);
            uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true, false);
        }
    }

    public override void PlayDirect()
    {
		base.PlayDirect();
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);

        isFirstDirectComplete = false;
        PossibeViewSkillIcon(true);
        AnimationUtil.PlayTween(gameObject, true, 1);
    }

    #region ConfirmLevelUPReward Animation EventHandler
    public void OnCompleteAppearTweenPosition()
    {
        isFirstDirectComplete = true;
        ShowPossibleSkillIcon();
    }

    private void ShowPossibleSkillIcon()
    {
        PossibeViewSkillIcon(false);
        AnimationUtil.PlayTween(gameObject, true, 2);
    }

    public void OnCompleteDisappearTweenPosition()
    {
        OnCompleteDirect();
    }
    #endregion

    private void OnBackgroundPressed(GameObject go)
    {
        // Before the appear stage completes, a tap finishes tween group 1; afterwards it finishes
        // group 2.
        if (!isFirstDirectComplete)
        {
            AnimationUtil.FinishAllTween(gameObject, 1);
        }
        else
        {
            AnimationUtil.FinishAllTween(gameObject, 2);
        }
    }

}
