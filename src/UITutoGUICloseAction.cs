/*
 * Closes one tutorial GUI, chosen by guiResType, after delay seconds. Setup zeroes the timer, and
 * UpdateAction sets IsExecute once the accumulated Time.deltaTime reaches delay. IsCompletable
 * reports that flag, and DoComplete asks the tutorial GUI manager to close the chosen GUI.
 * Skipping marks the action complete and destroys it without closing anything.
 */
using System;
using UnityEngine;

public class UITutoGUICloseAction : EventAction
{
    [SerializeField]
    private TutorialGUIRes guiResType;

    private bool IsExecute;

    public UITutoGUICloseAction() { }

    // Set up
    public override void Setup()
    {
        base.Setup();

        currentAccumTime = 0;
    }

    // Action
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;

        if (currentAccumTime >= delay && !IsExecute)
            IsExecute = true;

        // Pins the timer just past delay so it stops growing; with delay 0.5 it stays at 1.5.
        if (currentAccumTime >= delay)
            currentAccumTime = delay + 1;
    }

    // Check complete
    protected override bool IsCompletable()
    {
        if (IsExecute)
            return true;

        return false;
    }

    // Complete
    protected override void DoComplete()
    {
        GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(guiResType);
    }

    // Skip
    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    // ----- Editer

    // Extraction data
    public override string ExtractionSetupDataToStr()
    {
        string str = base.ExtractionSetupDataToStr();
        str += GameEventParser.StrdataSpliter(((byte)guiResType).ToString());
        return str;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i = base.SelfSetupData(datas);

        guiResType = (TutorialGUIRes)GameEventParser.GetStrTypeByte(datas, i++);
        return 0;
    }
}
