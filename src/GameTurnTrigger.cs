/*
 * Fires on chosen turns of one camp or at game start. Enabling hooks the stage's ready, start-turn
 * and end-turn events, and the handler matching queryType records the turn number in turnNo. Each
 * frame, IsTriggerable tests the recorded turn against startTurnNo and interval. DoTrigger clears
 * the record, so a recorded turn fires at most once. Disabling or destroying the script unhooks
 * the events.
 */
using UnityEngine;

public class GameTurnTrigger : EventTrigger
{
    #region ParamData
    [SerializeField]
    private GameTurnQueryType _queryType;

    [SerializeField]
    private int _startTurnNo;

    [SerializeField]
    private int _interval;

    [SerializeField]
    private bool _triggerAtStart;

    private bool IsRegisterEvent = false;

    #endregion

    /// <summary>
    /// Last recorded turn number; it starts at -1 and is reset to -1 after each fire.
    /// </summary>
    protected int turnNo = -1;

    public GameTurnQueryType queryType
    {
        get
        {
            return this._queryType;
        }
        set
        {
            this._queryType = value;
        }
    }

    public int startTurnNo
    {
        get
        {
            return this._startTurnNo;
        }

        set
        {
            this._startTurnNo = Mathf.Max(0, value);
        }
    }

    public int interval
    {
        get
        {
            return this._interval;
        }

        set
        {
            // Clamped to 0 or more; 0 means no repeat after startTurnNo.
            this._interval = Mathf.Max(0, value);
        }
    }

    public bool triggerAtStart
    {
        get
        {
            return this._triggerAtStart;
        }

        set
        {
            this._triggerAtStart = value;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RegisterEventTurnTrigger();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegisterEventTurnTrigger();
    }

    public override void Setup()
    {
        base.Setup();
    }

    // FOR CHILD DATA FUNCTIONS WITH EVENT TRIGGER
    protected override void UpdateTrigger()
    {
        base.UpdateTrigger();
    }

    protected override bool IsTriggerable()
    {
        if (!base.IsTriggerable())
            return false;

        // Without a recorded turn, as judged by Global.IsInvalidValue, a set triggerAtStart stores
        // turn 0, yet this check still returns false, so the start fire happens on a later frame.
        if (Global.IsInvalidValue(turnNo))
        {
            if (this.triggerAtStart)
                turnNo = 0;

            return false;
        }

        if (this.triggerAtStart)
            return true;

        if (turnNo == 0 && this.startTurnNo == 0)
            return true;

        if (turnNo == this.startTurnNo)
            return true;

        // Repeats every interval turns from startTurnNo: with startTurnNo 3 and interval 2, turns
        // 3, 5 and 7 fire, while turn 4 gives (4 - 3) % 2 = 1 and does not. The interval > 0 test
        // also avoids a modulo by zero.
        if (this.interval > 0 && turnNo >= this.startTurnNo && (turnNo - this.startTurnNo) % this.interval == 0)
            return true;

        return false;
    }

    protected override void DoTrigger()
    {
        base.DoTrigger();

        this.turnNo = -1;
        // Clearing triggerAtStart makes the start fire one-shot.
        this.triggerAtStart = false;
    }

    private void OnReadyGame()
    {
        // Game readiness arms the start fire only for the ReadyGame query type.
        if (this.queryType == GameTurnQueryType.ReadyGame)
        {
            this.triggerAtStart = true;
            this.turnNo = 0;
        }
    }

    private void OnStartTurnOfCamp(GameCampType campType, int turnNo)
    {
        // Each start query type matches one camp (Player0, Opponent0 or System0), and
        // OnEndTurnOfCamp pairs the end query types with the same camps.
        if ((this.queryType == GameTurnQueryType.PlayerCampStart && campType == GameCampType.Player0) ||
            (this.queryType == GameTurnQueryType.OpponentCampStart && campType == GameCampType.Opponent0) ||
            (this.queryType == GameTurnQueryType.SystemCampStart && campType == GameCampType.System0))
        {
            this.turnNo = turnNo;
        }
    }

    private void OnEndTurnOfCamp(GameCampType campType, int turnNo)
    {
        if ((this.queryType == GameTurnQueryType.PlayerCampEnd && campType == GameCampType.Player0) ||
            (this.queryType == GameTurnQueryType.OpponentCampEnd && campType == GameCampType.Opponent0) ||
            (this.queryType == GameTurnQueryType.SystemCampEnd && campType == GameCampType.System0))
        {
            this.turnNo = turnNo;
        }
    }

    public override void SelfDestroyScript()
    {
        UnRegisterEventTurnTrigger();
        base.SelfDestroyScript();
    }

    private void RegisterEventTurnTrigger()
    {
        // The flag prevents double subscription across repeated enables; it is set only when the
        // stage exists, so enabling without a stage hooks nothing.
        if (IsRegisterEvent)
            return;

        if (GameStage.instance != null)
        {
            IsRegisterEvent = true;
            GameStage.instance.OnReadyGameEvent += OnReadyGame;
            GameStage.instance.OnStartTurnEvent += OnStartTurnOfCamp;
            GameStage.instance.OnCampEndTurnEvent += OnEndTurnOfCamp;
        }
    }

    private void UnRegisterEventTurnTrigger()
    {
        if (GameStage.instance != null)
        {
            IsRegisterEvent = false;
            GameStage.instance.OnReadyGameEvent -= OnReadyGame;
            GameStage.instance.OnStartTurnEvent -= OnStartTurnOfCamp;
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
        }
    }

    public void FinishiTrigger()
    {
        // Count 0 fails the base count check, so no further fires happen.
        count = 0;
    }

    public override int SelfCreateTrigger(string[] strdata)
    {
        int currentIndex = base.SelfCreateTrigger(strdata);

        // Fields are read in the order ExtractionSetupDataToStr writes them, and the setters raise
        // a negative start turn or interval to 0.
        count = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
        this.queryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, currentIndex++));
        this.startTurnNo = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
        this.interval = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
        this.triggerAtStart = GameEventParser.GetStrTypeBool(strdata, currentIndex++, false);

        return 0;
    }

    public override string ExtractionSetupDataToStr()
    {
        string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

        dataString += GameEventParser.StrdataSpliter(count.ToString());
        dataString += GameEventParser.StrdataSpliter(this.queryType.ToString());
        dataString += GameEventParser.StrdataSpliter(this.startTurnNo.ToString());
        dataString += GameEventParser.StrdataSpliter(this.interval.ToString());
        dataString += GameEventParser.StrdataSpliter(this.triggerAtStart.ToString());

        return dataString;
    }
}
