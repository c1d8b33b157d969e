/*
 * Shows the popup for a discovered expedition artifact. Start sets the title, and SetArtifaceType
 * fills the name and explanation and puts an item icon under artifactItemParent. PlayDirect runs
 * the base direction with sound and tween group 0, and OnCompleteDisappearTweenPosition reports
 * completion.
 */
using UnityEngine;

public class ExpeditionArtifactDirectElement : LevelUPRewardDirectBaseElement {

    [SerializeField] UILabel titleLabel;
    [SerializeField] GameObject artifactItemParent;
    [SerializeField] UILabel artifactName;
    [SerializeField] UILabel artifactExplain;

    public ExpeditionArtifactDirectElement()
    {
    }

    // Use this for initialization
    void Start()
    {
        titleLabel.text = StringTableManager.GetString(UIText.ExpeditionRewardDiscoverArtifact);
    }

    #region implement RewardPopupDirection
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.ExpeditionArtifact;
    }
    #endregion

    public void SetArtifaceType(ExpeditionArtifactType expeditionArtifactType)
    {
        artifactName.text = StringTableManager.GetString(expeditionArtifactType);
        // The explanation is a format string whose placeholder takes the artifact's value from
        // EnumFunctions.
        artifactExplain.text = string.Format(StringTableManager.GetArtifactExplain(expeditionArtifactType), EnumFunctions.instance.GetArtifactValue(expeditionArtifactType));

        // Each call instantiates a new icon from the shared WidgetGUIPrefabs template and parents
        // it here; nothing in this class removes an earlier one.
        WidgetGUIPrefabs guiObj = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PortraitIconAsItem itemIcon = Instantiate(guiObj.itemIconPrefab) as PortraitIconAsItem;
        itemIcon.BoxColliderOnOFF(false);

        UtilFunc.SetTransform(itemIcon.gameObject, artifactItemParent.transform, guiObj.itemIconPrefab.transform);
        itemIcon.UpdateDisplay(expeditionArtifactType);
        // Local position is reset after SetTransform so the icon sits at the parent's origin.
        itemIcon.gameObject.transform.localPosition = Vector3.zero;
        itemIcon.gameObject.SetActive(true);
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
