/*
 * Setup subscribes to EventGenerator's character-registration event, and each registered character
 * of objectType gets an end-turn handler. When such a character ends its turn on the tile named
 * tileName while count is positive, the handler asks the turn controller to wait for the event. It
 * also sets a flag that IsTriggerable consumes once. DoTrigger unsubscribes from registration, so
 * characters registered afterward are not watched. Handlers already attached stay until their
 * character's next end turn with count at 0 or below.
 */
using UnityEngine;

public class TileTrigger : EventTrigger {

    [SerializeField]
    int _startTurnNo;

    [SerializeField]
    int _interval;

    [SerializeField]
    StageObjectType objectType;

    [SerializeField]
    GameMapTile gameMapTile;

    [SerializeField]
    string tileName;

    bool IsPlayAction = false;

    bool IsTriggerEvent = false;

    public int startTurnNo {
        get {
            return _startTurnNo;
        }

        set {
            _startTurnNo = Mathf.Max(0, value);
        }
    }

    public int interval {
        get {
            return _interval;
        }

        set {
            // The floor here is 0 rather than 1; this class does not divide by interval.
            _interval = Mathf.Max(0, value);
        }
    }

    public override void Setup( ) {

        base.Setup( );

        // DoTrigger clears IsTriggerEvent, so a later Setup subscribes again.
        if (IsTriggerEvent == false) {
            IsTriggerEvent = true;

            EventGenerator.instance.OnTriggerRegisterCharacter -= OnRegisterTurnEvent;
            EventGenerator.instance.OnTriggerRegisterCharacter += OnRegisterTurnEvent;
        }
    }

    protected override void OnEnable( ) {
        base.OnEnable( );
    }

    protected override void OnDisable( ) {
        base.OnDisable( );
    }

    void OnRegisterTurnEvent(StageObjectType objType, Character chr) {
        if (objType == objectType) {
            // The handler is added without removing it first, so a character registered twice gets
            // two handlers.
            chr.OnTileTriggerEndTurnEvent += OnEndTurnCharacter;
        }
    }

    void OnEndTurnCharacter(Character chr) {
        // Handlers detach lazily: a character removes this handler on its first end turn after
        // count is 0 or less.
        if (count <= 0) {
            chr.OnTileTriggerEndTurnEvent -= OnEndTurnCharacter;
            return;
        }

        // Characters with no assets or no current tile are ignored.
        if (chr.assets == null) {

            return;
        }

        if (chr.assets.tile == null) {
            return;
        }

        if (chr.assets.tile.IsEqualTile(tileName)) {

            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            IsPlayAction = true;

        } else {

            return;
        }
    }

    protected override bool IsTriggerable( ) {

        // The result depends only on IsPlayAction, which is cleared on read, so one matching end
        // turn gives one true.
        if (IsPlayAction) {

            IsPlayAction = false;

            return true;
        }

        return false;
    }

    protected override void DoTrigger( ) {

        base.DoTrigger( );
        // Clearing the flag lets a later Setup resubscribe.
        IsTriggerEvent = false;
        EventGenerator.instance.OnTriggerRegisterCharacter -= OnRegisterTurnEvent;

    }

    void OnCompleteEvent(GameEvent completedEvent) {

    }
    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            count = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            startTurnNo = GameEventParser.GetStrTypeInt(strdata, strLength++);
            interval = GameEventParser.GetStrTypeInt(strdata, strLength++);
            objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(strdata, strLength++));
            // tileName is the last field, so strLength is not advanced after it.
            tileName = GameEventParser.GetStrDataCheck(strdata, strLength);
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(count.ToString( ));
            strData += GameEventParser.StrdataSpliter(startTurnNo.ToString( ));
            strData += GameEventParser.StrdataSpliter(interval.ToString( ));
            strData += GameEventParser.StrdataSpliter(objectType.ToString( ));
            strData += GameEventParser.StrdataSpliter(tileName);

        }

        return strData;
    }
}
