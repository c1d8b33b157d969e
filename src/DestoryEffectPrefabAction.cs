/*
 * Event action that waits for its delay and then asks EffectPrefabActionManager to destroy effect
 * objects tagged with deleteTagName. UpdateAction latches isTimeComplete once the delay is
 * reached, IsCompletable reports that flag, and DoComplete sends the destroy request. The tag is
 * the only field added to the setup data.
 */
using UnityEngine;

public class DestoryEffectPrefabAction : EventAction
{


    [SerializeField]
    private string deleteTagName = string.Empty;
    private bool isTimeComplete = false;
    public DestoryEffectPrefabAction()
    {
    }

    public override void Setup()
    {
        base.Setup();
        currentAccumTime = 0f;
        isTimeComplete = false;
    }

    protected override void UpdateAction()
    {
        // After the flag is latched, the timer no longer advances.
        if (isTimeComplete) { return; }

        currentAccumTime += Time.deltaTime;
        // For example, delay 2 with frames of 0.9s reaches 2.7 on the third frame; the flag is
        // set, the timer is pinned at 3, and later frames add nothing.
        if (currentAccumTime >= delay) {
            isTimeComplete = true;
            currentAccumTime = delay + 1f;
        }
    }

    protected override bool IsCompletable()
    {
        if (isTimeComplete) { return true; }
        return false;
    }

    protected override void DoComplete()
    {
        EffectPrefabActionManager.instance.DestoryEffectObjTag(deleteTagName);
    }

    #region Excution Setup Data Converter
    
    public override string ExtractionSetupDataToStr()
    {
        string result = base.ExtractionSetupDataToStr();
        result += GameEventParser.StrdataSpliter(deleteTagName.ToString());

        return result;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int idx = base.SelfSetupData(datas);
        deleteTagName = GameEventParser.GetStrDataCheck(datas, idx++);


        return 0;
    }

    #endregion

    #region Object Life

    public override void OnSkipEventScript()
    {
        excutionMode = EventAction.ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    #endregion
}
