/*
 * Shows a tutorial fade screen in one of three shapes after delay seconds and finishes when the
 * fade view reports it is done. UpdateAction picks the target object from the tutorial GUI manager
 * and gets or adds its TutorialFadeView. IsCompletable then starts the view once through
 * ShowContents and polls its IsCompleted. Transparent and BlackScreen share the fade screen
 * sprite's object, while Hole uses a separate dark object.
 */
using System;
using UnityEngine;


public class UITutoGUIFadeScreenAction : EventAction
{
    [SerializeField]
    private bool IsAutoClosed;

    [SerializeField]
    private TutorialViewShape viewShape;

    private bool IsExecute;

    private GameObject fadeObject;

    private bool IsAtStart;

    private TutorialFadeView viewCtrl;

    /// <summary>
    /// Makes ShowContents start the view only once per run.
    /// </summary>
    private bool IsShowContent;

    public UITutoGUIFadeScreenAction() { }

    // Set up
    public override void Setup()
    {
        base.Setup();

        currentAccumTime = 0;
        IsAtStart = false;
        IsExecute = false;
        IsShowContent = false;
		
        // Sets IsAtStart right away, so the first check in IsCompletable passes as soon as Setup
        // has run.
        OnShowStartAction();
    }

    private void OnShowStartAction()
    {
        IsAtStart = true;
    }

    // Action
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;

        if (currentAccumTime >= delay)
            currentAccumTime = delay + 1;

        if (currentAccumTime >= delay && !IsExecute)
        {
            switch (viewShape)
            {
                case TutorialViewShape.Transparent:
                    fadeObject = GUIManager.instance.tutorialGUIManager.fadeScreenSprite.gameObject;
                    viewCtrl = fadeObject.GetComponent<TutorialFadeView>();

                    // Reuses a TutorialFadeView already on the shared object and adds one only
                    // when none is attached, so repeated runs do not stack components.
                    if (viewCtrl == null)
                        viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
                    break;

                case TutorialViewShape.Hole:
                    fadeObject = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
                    viewCtrl = fadeObject.GetComponent<TutorialFadeView>();

                    if (viewCtrl == null)
                        viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
                    break;

                case TutorialViewShape.BlackScreen:
                    fadeObject = GUIManager.instance.tutorialGUIManager.fadeScreenSprite.gameObject;
                    viewCtrl = fadeObject.GetComponent<TutorialFadeView>();

                    if (viewCtrl == null)
                        viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
                    break;
            }

            // Set after the switch so the selection happens once; later calls only keep the timer
            // pinned.
            IsExecute = true;
        }
    }

    // Check complete
    protected override bool IsCompletable()
    {
        if (!IsAtStart)
            return false;

        // 뎁스가 되느 이벤트 갯수가 갯수에 따라 뎁스가 달라지기에 Execute가 된이후로 검사함.
        ShowContents();

        // Completion needs both the object selected by UpdateAction and the view's own IsCompleted
        // report.
        if (IsExecute && viewCtrl.IsCompleted)
            return true;

        return false;
    }

    // Complete
    protected override void DoComplete()
    {
        // Without IsAutoClosed the fade object stays active after this action; the skip path never
        // hides it.
        if (IsAutoClosed)
            fadeObject.SetActive(false);
    }

    // Skip
    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    private void ShowContents()
    {
        // Before UpdateAction has picked the view this returns early, so the calls from
        // IsCompletable do nothing until the delay has passed.
        if (viewCtrl == null)
            return;

        if (IsShowContent)
            return;

        IsShowContent = true;

        switch (viewShape)
        {
            case TutorialViewShape.Transparent:
                viewCtrl.ShowTransparentView(fadeObject);
                break;
            case TutorialViewShape.Hole:
                viewCtrl.ShowHoleView(fadeObject);
                break;
            case TutorialViewShape.BlackScreen:
                viewCtrl.ShowBlackScreenView(fadeObject);
                break;
        }
    }

    // ----- Editer

    // Extraction data
    public override string ExtractionSetupDataToStr()
    {
        string str = base.ExtractionSetupDataToStr();

        // Written after the base data as a bool then a byte, the order SelfSetupData reads them.
        str += GameEventParser.StrdataSpliter(IsAutoClosed.ToString());
        str += GameEventParser.StrdataSpliter(((byte)viewShape).ToString());
        
        return str;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i = base.SelfSetupData(datas);

        IsAutoClosed = GameEventParser.GetStrTypeBool (datas, i++);
        viewShape = (TutorialViewShape)GameEventParser.GetStrTypeByte(datas, i++);

        return 0;
    }
}
