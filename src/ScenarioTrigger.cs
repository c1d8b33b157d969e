/*
 * Fires once a connected GameObject is gone. Setup fills connectObject, if it was not assigned, by
 * searching the parent's children for connnectObjectName. IsTriggerable is true whenever the base
 * allows it and connectObject compares equal to null. Unity's null comparison also treats a
 * destroyed object as null.
 */
using UnityEngine;

public class ScenarioTrigger : EventTrigger {

    [SerializeField]
    GameObject connectObject;

    [SerializeField]
    string connnectObjectName;

    public override void Setup( ) {

        base.Setup( );

        // If no child has that name, connectObject stays null and the trigger condition holds from
        // the start.
        if (connectObject == null) {
            Transform findObject = UtilFunc.FindChildTransformWithName(transform.parent, connnectObjectName);
            if (findObject != null) {
                connectObject = findObject.gameObject;
            }
        }

    }

    protected override void UpdateTrigger( ) {

        base.UpdateTrigger( );
    }

    protected override bool IsTriggerable( ) {

        return ( base.IsTriggerable( ) && connectObject == null );
    }

    protected override void DoTrigger( ) {
        base.DoTrigger( );
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            // Only the object name is stored and read, matching ExtractionSetupDataToStr.
            connnectObjectName = GameEventParser.GetStrDataCheck(strdata, strLength++);
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(connnectObjectName);
        }

        return strData;
    }
}
