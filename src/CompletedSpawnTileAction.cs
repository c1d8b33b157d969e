/*
 * Event action with no effect of its own: it completes once the time accumulated since Setup
 * reaches the base delay, so an event script can wait on it. Its setup-data methods add no fields
 * beyond the base ones.
 */
using UnityEngine;

public class CompletedSpawnTileAction : EventAction
{
    public CompletedSpawnTileAction()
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
        // A delay of 0 or less passes on any check, since the timer starts at 0 after Setup.
        if( currentAccumTime >= delay ) { return true; }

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
