/*
 * Subscribes once in Setup to the stage's camp end-turn event. When Opponent0 ends a qualifying
 * turn, it flags a pending fire, tells the turn controller to wait for map objects and forwards
 * the turn number to OnCampEndTurnEvent listeners. IsTriggerable consumes that flag once. Map
 * objects add and remove themselves through RegisterMpaobject and RemoveMpaobject. When DoTrigger
 * finds the list empty, it zeroes count, drops the list and makes the GameEvent skip its script.
 * SelfDestroyScript unsubscribes and asks the turn controller to undo the camp end-turn wait.
 */
using UnityEngine;

public class MapObjectSequenceTrigger : EventTrigger {

    [SerializeField]
    GameTurnQueryType _queryType;

    [SerializeField]
    int _startTurnNo;

    [SerializeField]
    int _interval;

    BetterList<MapObject> mapobjectlist = new BetterList<MapObject>( );

    public delegate void OnCampEndTurnHandler(int turn);
    public OnCampEndTurnHandler OnCampEndTurnEvent;

    public GameTurnQueryType queryType {
        get {
            return _queryType;
        }

        set {
            _queryType = value;
        }
    }

    public int startTurnNo {
        get {
            return _startTurnNo;
        }

        set {
            // Negative values become 0, which lets every turn pass the curTurn >= startTurnNo
            // test.
            _startTurnNo = Mathf.Max(0, value);
        }
    }

    public int interval {
        get {
            return _interval;
        }

        set {
            // Clamped to at least 1, so curTurn % interval in OnEndTurnOfCamp never divides by zero.
            _interval = Mathf.Max(1, value);
        }
    }

    bool HasRegisterCampTurnEvent = false;
    bool IsTriggerExcute = false;

    public override void Setup( ) {
        base.Setup( );

        if (HasRegisterCampTurnEvent == false) {
            HasRegisterCampTurnEvent = true;
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
            GameStage.instance.OnCampEndTurnEvent += OnEndTurnOfCamp;
        }
    }

    protected override void UpdateTrigger( ) {
        base.UpdateTrigger( );
    }

    protected override bool IsTriggerable( ) {
        if (base.IsTriggerable( ) == false) {
            return false;
        }

        // The flag is consumed on read, so one qualifying end turn yields one fire.
        if (IsTriggerExcute == true) {
            IsTriggerExcute = false;
            return true;
        }

        return false;
    }

    protected override void DoTrigger( ) {

        // Fires only once every registered map object has been removed; with any objects left,
        // count and the script are untouched.
        if (mapobjectlist.size == 0) {
            count = 0;
            mapobjectlist.Clear( );
            mapobjectlist = null;

            GameEvent gameEvent = gameObject.GetComponent<GameEvent>( );
            gameEvent.SkipEventScript( );
        }
    }

    public override void SelfDestroyScript( ) {

        if (GameStage.instance != null) {
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
            GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoCampEndTurn);
        }

        base.SelfDestroyScript( );
    }

    void EndCampTurnActions(int curTurn) {
        // Invokes listeners only when at least one is attached, since invoking a null delegate
        // throws.
        if (OnCampEndTurnEvent != null) {
            OnCampEndTurnEvent(curTurn);
        }
    }

    void OnEndTurnOfCamp(GameCampType campType, int curTurn) {
        // With interval 3 and startTurnNo 4, Opponent0 fires on turns 6, 9 and 12; turn 3 fails
        // the start check and turn 255 is excluded explicitly. Any other camp or turn clears the
        // flag, so a pending fire not yet read by IsTriggerable is dropped.
        if (campType == GameCampType.Opponent0 && curTurn % interval == 0 && !Global.IsInvalidValue(curTurn) && curTurn != 255 && curTurn >= startTurnNo) {
            IsTriggerExcute = true;
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampTurnForMapObject);
            EndCampTurnActions(curTurn);
        } else {
            IsTriggerExcute = false;
        }
    }

    public void RegisterMpaobject(MapObject addMapObj) {
        mapobjectlist.Add(addMapObj);
    }

    public void RemoveMpaobject(MapObject removeMapObj) {
        mapobjectlist.Remove(removeMapObj);
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            // Reads count, queryType, startTurnNo and interval in write order; the property
            // setters clamp startTurnNo to at least 0 and interval to at least 1.
            count = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            queryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, strLength++));
            startTurnNo = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            interval = GameEventParser.GetStrTypeInt(strdata,  strLength++);
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(count.ToString( ));
            strData += GameEventParser.StrdataSpliter(queryType.ToString( ));
            strData += GameEventParser.StrdataSpliter(startTurnNo.ToString( ));
            strData += GameEventParser.StrdataSpliter(interval.ToString( ));
        }

        return strData;
    }
}
