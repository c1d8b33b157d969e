/*
 * Event action that only waits. Setup zeroes the timer, UpdateAction adds each frame's
 * Time.deltaTime, and IsCompletable reports true once the total reaches the base delay. DoComplete
 * does nothing, and no extra setup fields are written or read.
 */
using UnityEngine;

public class DelayAction : EventAction
{
    public DelayAction()
    {
    }

    public override void Setup()
    {
        base.Setup();
        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // For example, delay 0.5 with frames of 0.2s gives totals of 0.2, 0.4 and 0.6, so the
        // third frame completes.
        if (currentAccumTime >= delay) { return true; }
        return false;
    }

    protected override void DoComplete()
    {
    }

    #region Object Life

    public override void OnSkipEventScript()
    {
        excutionMode = EventAction.ExcutionMode.Completion;
        
        UtilFunc.Destroy(this);
    }

    #endregion

    #region Excution Setup Data Converter

    public override string ExtractionSetupDataToStr()
    {
        string result = base.ExtractionSetupDataToStr();

        return result;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int idx = base.SelfSetupData(datas);

        return 0;
    }

    #endregion
}
