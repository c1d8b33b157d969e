/*
 * Opens a window asking the player to choose a control layout, stores the choice in GameConfig,
 * and then lets the action complete. If a dungeon check through DungeonManager reports true, it
 * completes without opening the window. Completion depends only on isComplete, never on the delay.
 */
using UnityEngine;

public class ChangeControllerAction : EventAction
{
    bool isComplete;
    bool isStartAction;
    bool isShowController;


    public ChangeControllerAction()
    {

    }

#region EventAction 구현부.
    public override void Setup()
    {
        //파싱(전처리)
        base.Setup();

        currentAccumTime = 0.0f;

    }
    /// <summary>
    /// The window opens on the first update, before the delay has elapsed; reaching the delay only
    /// stops the time count.
    /// </summary>
    protected override void UpdateAction()
    {
        if (isStartAction)
            return;

        currentAccumTime += Time.deltaTime;
        if (currentAccumTime >= delay)
        {
            isStartAction = true;
        }

        if (!isShowController)
        {
            isShowController = true;
            InitControllerWindow();
        }
            
    }

    protected override bool IsCompletable()
    {
        if (isComplete)
        {
            return true;
        }

        return false;

    }
    /// <summary>
    /// Nothing to do here, since OnModeSelect already stored the choice and set isComplete.
    /// </summary>
    protected override void DoComplete()
    {

    }

    public override void OnSkipEventScript()
    {
        isComplete = true;

        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }
#endregion
    void InitControllerWindow()
    {
        if(DungeonManager.instance != null)
        {
            // When this check reports true, the window is never opened and the action completes at
            // once.
            bool checkAreaDungeon = DungeonManager.instance.isClearDungeon(1048592, false);
            if(checkAreaDungeon)
            {
                isComplete = true;
                return;
            }
        }

        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ChangeController);
        ChangeControllerGUI ctrlSchemeGUI = GUIManager.instance.GetWindow(WindowType.ChangeController) as ChangeControllerGUI;
        ctrlSchemeGUI.OnSelectModeEvent += OnModeSelect;
        ctrlSchemeGUI.OpenWindow();
    }
    void OnModeSelect(bool isLeft)
    {
        //1번만 실행
        ChangeControllerGUI ctrlSchemeGUI = GUIManager.instance.GetWindow(WindowType.ChangeController) as ChangeControllerGUI;
        // Removing the handler means a further selection in the same window does not run this
        // again.
        ctrlSchemeGUI.OnSelectModeEvent -= OnModeSelect;
        // Left stores 0 and the other side stores 1.
        GameConfig.instance.optionDungeonUI = (isLeft == true) ? (0) : (1);

        isComplete = true;
    }

#region EventAction 파일가져오고 내보내기...
    public override string ExtractionSetupDataToStr()
    {
        string myAllData = base.ExtractionSetupDataToStr();
        return myAllData;
    }
    /// <summary>
    /// datas의 [Index]는 0이 이 액션의 [이벤트 타입 파일(Ex. GameEventAction000)]이다.
    /// </summary>
    /// <param name="datas"></param>
    public override int SelfSetupData(params string[] datas)
    {
        // The action has no fields of its own, so only base data is read, and 0 is returned.
        base.SelfSetupData(datas);
        return 0;
    }
    #endregion
}
