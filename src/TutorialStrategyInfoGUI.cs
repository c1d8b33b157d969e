/*
 * Window that explains one strategy advantage type. OnEnable applies the dungeon UI mode to the
 * anchor objects and subscribes a click on the window that closes it; OnDisable unsubscribes it.
 * ShowAdvantage hides the three info objects, then shows one and fills the title and description
 * from the string table. It then saves a flag per advantage type with ES2 so the tip can be
 * recorded as seen.
 */
using UnityEngine;

public class TutorialStrategyInfoGUI : WindowGUI
{
    [SerializeField]
    private UILabel	uiStrategyInfoTitle;
    [SerializeField]
    private UILabel	uiStrategyInfoDesc;
    [SerializeField]
    private GameObject jopInfoObject;
    [SerializeField]
    private GameObject directionInfoObject;
    [SerializeField]
    private GameObject tileInfoObject;

    [SerializeField]
    private GameObject[] uiAnchorObjects;

    protected override void OnEnable()
    {
        // Runs on every enable, so the anchors are updated each time the window is shown.
        ChangeUIMode();
        UIEventListener.Get(gameObject).onClick += OnClickGUI;
    }

    protected override void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnClickGUI;
    }

    private void OnClickGUI(GameObject go)
    {
        CloseWindow();
    }

    public void ShowAdvantage(StrategyAdvantageType advantageType)
    {
        jopInfoObject.gameObject.SetActive(false);
        directionInfoObject.gameObject.SetActive(false);
        tileInfoObject.gameObject.SetActive(false);

        switch (advantageType)
        {
            // CoopPlay leaves all three info objects hidden and keeps the previous labels, but is
            // still saved as seen below.
            case StrategyAdvantageType.CoopPlay:    // Coop play, provide advantage with skill activation
                break;
            case StrategyAdvantageType.Jop:         // Job specialty
                uiStrategyInfoTitle.text = StringTableManager.GetStringAtValue(38516);
                uiStrategyInfoDesc.text = StringTableManager.GetStringAtValue(38517);
                jopInfoObject.gameObject.SetActive(true);
                break;
            case StrategyAdvantageType.Direction:   // Direction has advantage
                uiStrategyInfoTitle.text = StringTableManager.GetStringAtValue(38518);
                uiStrategyInfoDesc.text = StringTableManager.GetStringAtValue(38519);
                directionInfoObject.gameObject.SetActive(true);
                break;
            case StrategyAdvantageType.Tile:        // Tiles have Advantage
                uiStrategyInfoTitle.text = StringTableManager.GetStringAtValue(38520);
                uiStrategyInfoDesc.text = StringTableManager.GetStringAtValue(38521);
                tileInfoObject.gameObject.SetActive(true);
                break;
        }

        // 이미 본 튜토리얼 정보를 체크
        var saveFilePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, string.Format("isShowedStrategyAdvantageType{0}", advantageType));
        // Saved for every type that reaches this point, including values that match no case above.
        ES2.Save(true, saveFilePath);
    }

    internal void ChangeUIMode()
    {
        GameRule.ChangeDungeonUIMode(uiAnchorObjects);
    }
}
