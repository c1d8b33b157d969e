/*
 * Fires once, on the first frame's check, because IsTriggerable does not consult count; its
 * serialized form is only the type name, and parsing reads nothing else.
 */
using UnityEngine;

public class EmptyTrigger : EventTrigger
{
    #region ParamData
    private bool isComplete = false;
    #endregion

    protected override bool IsTriggerable()
    {
        if (!isComplete)
        {
            isComplete = true;
            return true;
        }

        return false;
    }

    public override int SelfCreateTrigger(string[] strdata)
    {
        int currentIndex = base.SelfCreateTrigger(strdata);

        return 0;
    }

    public override string ExtractionSetupDataToStr()
    {
        string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

        return dataString;
    }
}
