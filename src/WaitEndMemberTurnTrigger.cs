/*
 * Fires when one particular member of the current camp ends its turn. Setup subscribes to the
 * stage's member end-turn event. On each call, ExcuteEvent runs when objectType matches the
 * current camp, Player with the player camp or Monster with Opponent0. It compares how many
 * members remain against sequenceNo, and on a match or an empty camp it arms the trigger and asks
 * the turn controller to wait. DoTrigger marks completion and unsubscribes.
 */
using UnityEngine;

public class WaitEndMemberTurnTrigger : EventTrigger {
    [SerializeField]
    int sequenceNo;

    [SerializeField]
    StageObjectType objectType;

    bool IsTrigger = false;

    bool IsCompleted = false;

    public override void Setup( ) {
        base.Setup( );

        IsTrigger = false;

        // The handler is added without removing it first, so each Setup call adds another
        // subscription.
        GameStage.instance.OnEndTurnMemberEvent += OnEventEndTurnOfMember;
    }

    protected override void OnEnable( ) {
        base.OnEnable( );
    }

    protected override void OnDisable( ) {
        base.OnDisable( );
    }

    void OnEventEndTurnOfMember( ) {
        // After completion, a further call only detaches this handler.
        if (IsCompleted) {
            GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
            return;
        }

        if (objectType == StageObjectType.Player &&
            GameStage.instance.currentCamp.campType == GameCampType.Player) {
            ExcuteEvent( );

        } else if (objectType == StageObjectType.Monster &&
                    GameStage.instance.currentCamp.campType == GameCampType.Opponent0) {
            ExcuteEvent( );
            return;
        }
    }

    bool ExcuteEvent( ) {
        int campElementCount = GameStage.instance.currentCamp.Count;
        int memberTurnCount = GameStage.instance.currentCamp.memberTurnCount;

        // An empty camp fires whatever sequenceNo is.
        if (campElementCount == 0) {
            IsTrigger = true;
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            return true;
        }

        if (campElementCount < memberTurnCount) {
            return false;
        }

        // The difference is Count - memberTurnCount: with 5 members and memberTurnCount 3 it is 2,
        // so sequenceNo 2 fires. A memberTurnCount above Count returned false just above.
        if ((campElementCount - memberTurnCount) != sequenceNo) {
            return false;
        }

        IsTrigger = true;
        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);

        return true;
    }

    protected override bool IsTriggerable( ) {

        if (IsTrigger == true) {
            return true;
        }

        return false;
    }

    protected override void DoTrigger( ) {

        base.DoTrigger( );

        // IsCompleted makes any later end-turn call detach this handler without firing.
        IsCompleted = true;
        IsTrigger = false;

        GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
    }

    public override void SelfDestroyScript( ) {
        if (GameStage.instance != null) {
            GameStage.instance.OnEndTurnMemberEvent -= OnEventEndTurnOfMember;
        }

        base.SelfDestroyScript( );
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            sequenceNo = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            // objectType is the last field and is read without advancing strLength.
            objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(strdata, strLength));
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(sequenceNo.ToString( ));
            strData += GameEventParser.StrdataSpliter(objectType.ToString( ));
        }

        return strData;
    }
}
