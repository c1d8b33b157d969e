/*
 * Fires after an end turn of the camp chosen by queryType (player, opponent or system), from
 * occurTrunNo up to turn 254, and optionally only on every Interval-th qualifying end. Setup
 * subscribes to the camp end-turn event and collects the other WaitEndCampTurnTrigger components
 * under the same parent. If this trigger arms while another is already armed, it marks itself
 * paused, and IsTriggerable stays false until ReleasePauseOtherTrigger clears the pause through
 * ReleaseMoment. DoTrigger clears the armed flag and unsubscribes once count is 0.
 */
using UnityEngine;

public class WaitEndCampTurnTrigger : EventTrigger {
    [SerializeField]
    int occurTrunNo;

    [SerializeField]
    GameTurnQueryType queryType;

    [SerializeField]
    int Interval = -1;

    bool IsTrigger = false;
    bool IsMomentWaitTrigger = false;

    bool IsInit = false;
    WaitEndCampTurnTrigger[] waitTriggers = null;

    /// <summary>
    /// Starts at 1, so the first qualifying end turn fires; after that the countdown reloads from
    /// Interval.
    /// </summary>
    int iCalculateTurnCmpInterval = 1;

    public override void Setup( ) {
        base.Setup( );

        IsTrigger = false;
        IsMomentWaitTrigger = false;

        GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
        GameStage.instance.OnCampEndTurnEvent += OnEndTurnOfCamp;

        InitSetupTriggerActions( );

    }

    protected override void OnEnable( ) {
        base.OnEnable( );
    }

    protected override void OnDisable( ) {
        base.OnDisable( );
    }

    protected override bool IsTriggerable( ) {
        if (IsTrigger && IsMomentWaitTrigger == false) {
            return true;
        }

        return false;
    }

    protected override void DoTrigger( ) {
        base.DoTrigger( );
        IsTrigger = false;

        // Unsubscribes only when count has reached 0 after the base fire; a positive count keeps
        // listening.
        if (count == 0) {
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
        }
    }

    public override void SelfDestroyScript( ) {
        if (GameStage.instance != null) {
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnOfCamp;
        }

        base.SelfDestroyScript( );
    }

    void OnEndTurnOfCamp(GameCampType campType, int turnNo) {

        // Turns before occurTrunNo and turns from 255 on are dropped before any camp check.
        if (turnNo < occurTrunNo) {
            return;
        }

        if (turnNo >= 255) {
            return;
        }

        // Each branch pairs one query type with one camp; other combinations leave IsTrigger
        // unchanged, so an earlier armed state remains.
        if (queryType == GameTurnQueryType.PlayerCampEnd &&
            campType == GameCampType.Player) {

            IsTrigger = true;

            // For example, with Interval 3, qualifying ends count down 1→0 (fire, reload 3), then
            // 2, 1, 0 (fire), so the 1st, 4th and 7th qualifying ends fire. When
            // Global.IsInvalidValue rejects Interval, every qualifying end fires.
            if (Global.IsInvalidValue(Interval) == false) {
                iCalculateTurnCmpInterval--;

                if (iCalculateTurnCmpInterval != 0) {

                    IsTrigger = false;
                } else {

                    iCalculateTurnCmpInterval = Interval;
                }
            }


            if (IsTrigger == true) {

                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
            }
        } else if (queryType == GameTurnQueryType.OpponentCampEnd &&
                    campType == GameCampType.Opponent0) {

            IsTrigger = true;
            if (Global.IsInvalidValue(Interval) == false) {
                iCalculateTurnCmpInterval--;

                if (iCalculateTurnCmpInterval != 0) {
                    IsTrigger = false;
                } else {

                    iCalculateTurnCmpInterval = Interval;
                }
            }

            if (IsTrigger == true) {
                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
            }
        } else if (queryType == GameTurnQueryType.SystemCampEnd &&
                    campType == GameCampType.System0) {

            IsTrigger = true;
            if (Global.IsInvalidValue(Interval) == false) {
                iCalculateTurnCmpInterval--;

                if (iCalculateTurnCmpInterval != 0) {
                    IsTrigger = false;
                } else {

                    iCalculateTurnCmpInterval = Interval;
                }
            }

            if (IsTrigger == true) {

                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
            }
        }

        // Checked after arming: if any other trigger in the group is already armed, this one
        // pauses.
        if (IsTrigger == true) {
            PauseTrigger( );
        }
    }

    void InitSetupTriggerActions( ) {

        if (waitTriggers != null) {
            return;
        }

        int iWaitTriggerIndex = 0;

        Transform parentTransform = this.transform.parent;

        // The search includes this component, and entries are excluded by GameObject name, not
        // identity. The array has one slot fewer than were found, so at least one found component
        // must share this name. Slots left unfilled stay null, which the loops below skip.
        WaitEndCampTurnTrigger[] waitTriggersGetArray = parentTransform.GetComponentsInChildren<WaitEndCampTurnTrigger>( );

        if (waitTriggersGetArray.Length > 1) {
            waitTriggers = new WaitEndCampTurnTrigger[waitTriggersGetArray.Length - 1];

            for (int i = 0; i < waitTriggersGetArray.Length; i++) {
                if (name.Equals(waitTriggersGetArray[i].name)) {
                    continue;
                }
                waitTriggers[iWaitTriggerIndex++] = waitTriggersGetArray[i];
            }
        } else {
            waitTriggers = new WaitEndCampTurnTrigger[0];
        }
    }

    void PauseTrigger( ) {
        for (int i = 0; i < waitTriggers.Length; i++) {
            if (waitTriggers[i] == null) {
                continue;
            }

            if (waitTriggers[i].IsTrigger == true) {
                IsMomentWaitTrigger = true;
            }
        }
    }

    /// <summary>
    /// Reports whether any other trigger in the group is currently armed.
    /// </summary>
    public bool IsByReleaseAction( ) {
        for (int i = 0; i < waitTriggers.Length; i++) {
            if (waitTriggers[i] == null) {
                continue;
            }

            if (waitTriggers[i].IsTrigger == true) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Releases only the first armed trigger in array order by clearing its pause; the others stay
    /// paused.
    /// </summary>
    public void ReleasePauseOtherTrigger( ) {
        for (int i = 0; i < waitTriggers.Length; i++) {
            if (waitTriggers[i] == null) {
                continue;
            }

            if (waitTriggers[i].IsTrigger == true) {
                waitTriggers[i].ReleaseMoment(false);
                return;
            }
        }
    }

    /// <summary>
    /// Sets the pause flag to the value passed in; ReleasePauseOtherTrigger passes false.
    /// </summary>
    void ReleaseMoment(bool isReleaseMomnetPasue) {
        IsMomentWaitTrigger = isReleaseMomnetPasue;
    }
    /// <summary>
    /// Deactivates this GameObject once count has reached 0.
    /// </summary>
    public void EnableCheckStopTrigger( ) {
        if (count == 0) {
            gameObject.SetActive(false);
        }
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            occurTrunNo = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            queryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, strLength++));

            Interval = GameEventParser.GetStrTypeInt(strdata,  strLength++);

            // A parsed Interval of 0 or int.MaxValue becomes -1, and a count of 0 or int.MaxValue
            // becomes 1, so count is never saved as 0 through this path.
            if (Interval == int.MaxValue || Interval == 0) {
                Interval = -1;
            }

            count =GameEventParser.GetStrTypeInt(strdata,  strLength++);

            if (count == int.MaxValue || count == 0) {
                count =1;
            }
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(occurTrunNo.ToString( ));
            strData += GameEventParser.StrdataSpliter(queryType.ToString( ));
            strData += GameEventParser.StrdataSpliter(Interval.ToString( ));
            strData += GameEventParser.StrdataSpliter(count.ToString( ));
        }

        return strData;
    }
}
