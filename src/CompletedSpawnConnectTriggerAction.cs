/*
 * Event action that waits for its delay and then calls EventGenerator's guild raid spawn update
 * with -1. Setup clears the one-shot flag and the timer that UpdateAction advances. IsCompletable
 * sends the call and returns true only on the first check that meets the delay.
 */
using UnityEngine;

public class CompletedSpawnConnectTriggerAction : EventAction
{
    private bool IsCompletedAction = false;

    public CompletedSpawnConnectTriggerAction()
    {
    }

    public override void Setup()
    {
        base.Setup();
        IsCompletedAction = false;
        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // Once the update has been sent, later checks return false, so the spawn update is not
        // sent again.
        if (IsCompletedAction) { return false; }

        if (currentAccumTime >= delay)
        {
            EventGenerator.instance.UpdateGuildRaidSpawnEvent(-1);

            IsCompletedAction = true;
            return true; ;
        }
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
