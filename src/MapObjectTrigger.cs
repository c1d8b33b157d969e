/*
 * Fires on camp end turns for one map object found by tag. IsTriggerable first finds a live object
 * in the stage's map-object camp whose tag equals tagName. It caches that object and its
 * MapObjectAI and marks the object as controlled by the event. Once an object has been found,
 * losing it, whether null or dropped out, makes the GameEvent skip its script. Setup subscribes to
 * the camp end-turn event, where the cached AI decides whether isTrigger is set. DoTrigger clears
 * the flag and zeroes count when the object is missing or has dropped out.
 */
using UnityEngine;

public class MapObjectTrigger : EventTrigger {
    [SerializeField]
    GameTurnQueryType _queryType;

    [SerializeField]
    int _startTurnNo;

    [SerializeField]
    int _interval;

    [SerializeField]
    int turnNo = -1;

    [SerializeField]
    string tagName;

    bool IsCreated = false;
    bool isTrigger = false;
    bool isRegisterEvent = false;

    MapObject _tagObject;

    MapObjectAI mapObjAi;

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
            _startTurnNo = Mathf.Max(0, value);
        }
    }

    public int interval {
        get {
            return _interval;
        }

        set {
            _interval = Mathf.Max(1, value);
        }
    }

    public MapObject tagObject {
        get {
            return _tagObject;
        }
    }

    public override void Setup( ) {
        base.Setup( );

        if (isRegisterEvent == false) {
            isRegisterEvent = true;
            // The flag stops repeated Setup calls from adding the handler more than once.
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

        // The object lookup runs on every poll until a match is found, so any isTrigger value is
        // ignored while no object exists.
        if (IsFindMapObject( ) == false) {
            return false;
        }

        if (isTrigger == true) {
            return true;
        }
        return false;
    }

    protected override void DoTrigger( ) {
        // Resets the per-fire state, so the next end turn has to set isTrigger again.
        turnNo = -1;
        isTrigger = false;

        // Zeroes count when no tag or object is present, and below when the object has dropped
        // out.
        if (tagName == string.Empty || tagObject == null) {
            count = 0;
        }

        if (tagObject != null&&tagObject.DropOut) {
            count = 0;
        }
    }

    bool IsFindMapObject( ) {
        // Fast path: the cached object is still in play.
        if (tagObject != null && tagObject.DropOut == false) {
            return true;
        }

        // IsCreated stays true once an object has been found, so a later null or dropped object
        // ends the event instead of starting a new search.
        if (IsCreated) {
            if (tagObject == null) {
                GameEvent gameEvent = gameObject.GetComponent<GameEvent>( );
                gameEvent.SkipEventScript( );
                return false;
            }

            if (tagObject.DropOut) {
                GameEvent gameEvent = gameObject.GetComponent<GameEvent>( );
                gameEvent.SkipEventScript( );
                return false;
            }
        }

        if (GameStage.instance == null || GameStage.instance.mapobjCamp == null) {
            return false;
        }

        // Takes the first matching object; null, dropped-out and dead entries are passed over.
        foreach (MapObject source in GameStage.instance.mapobjCamp) {
            if (source == null) {
                continue;
            }

            if (source.DropOut) {
                continue;
            }

            if (source.stats.IsDead()) {
                continue;
            }

            if (source.gametag.IsEqualTagName(tagName)) {
                IsCreated = true;
                _tagObject = source;
                // This is a direct cast, so an ai that is not a MapObjectAI throws
                // InvalidCastException here.
                mapObjAi = (MapObjectAI)tagObject.ai;
                tagObject.isContollerEvent = true;
                return true;
            }
        }

        return false;
    }

    void OnEndTurnOfCamp(GameCampType campType, int curTurn) {
        if (mapObjAi != null && tagObject != null && tagObject.DropOut == false) {
            {
                // Turns before startTurnNo never fire; from it on, the object's AI decides from the
                // query type, camp, turn and interval.
                isTrigger = curTurn >= startTurnNo && mapObjAi.CampEndTurnForEvent(queryType, campType, curTurn, interval);
            }
        } else {
            // Without a cached live object, every end turn clears the flag.
            isTrigger = false;
        }
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            // Reads count, queryType, startTurnNo, interval and tagName in write order;
            // startTurnNo is clamped to at least 0 and interval to at least 1.
            count = GameEventParser.GetStrTypeInt(strdata, strLength++);
            queryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, strLength++));
            startTurnNo = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            interval = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            tagName = GameEventParser.GetStrDataCheck(strdata, strLength++);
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
            strData += GameEventParser.StrdataSpliter(tagName);
        }

        return strData;
    }
}
