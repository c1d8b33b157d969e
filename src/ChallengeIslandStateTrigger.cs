/*
 * Fires a scripted challenge phase at the end of an opponent turn when a watched value crosses
 * configured thresholds. Each frame the base update calls UpdateTrigger, which hooks the stage's
 * camp end-turn event once; for the boss-HP kind it also hooks spawn registration to capture the
 * tagged boss. On a qualifying end turn, the phase kind supplies the boss's hpPercentage, the turn
 * number or the opponent camp size. EnableChangeStat then picks a phase, and
 * ExecuteCurrentActionIndex takes that phase's action ID. IsTriggerActive lets the next frame fire
 * once, and DoTrigger clears it without spending count.
 */
using System;
using UnityEngine;

public class ChallengeIslandStateTrigger : EventTrigger
{
	[SerializeField]
	private GameTurnQueryType turnQueryType = GameTurnQueryType.OpponentCampEnd;

    [SerializeField]
    private string tagBossMonster;

    [SerializeField]
    private int dataLength;

    [SerializeField]
    private ChallengePhaseKind pahseKinds;

    /// <summary>
    /// Per-phase arrays, all indexed by phase and sized to dataLength by SelfCreateTrigger: the
    /// threshold, whether the phase matches at or above it (otherwise strictly below), whether the
    /// search may go back past it, and the action ID.
    /// </summary>
    [SerializeField]
    private int[] conditionValues;

    [SerializeField]
    private bool[] IsOverValuePhase;

    [SerializeField]
    private bool[] IsBackPhase;

    [SerializeField]
    private byte[] phaseActionID;

    private bool IsInitSetup;
    private bool IsTriggerActive;
    private bool IsMomentWaitTrigger;
    /// <summary>
    /// Phase last reached, -1 before any match; EnableChangeStat starts its next search from it.
    /// </summary>
    private int iPhaseIndex = -1;

	private ChallengeIslandStateTrigger[] challengeTriggers;
    /// <summary>
    /// Action ID of the current phase, -1 until a phase is reached; read by whoever handles this
    /// trigger's event.
    /// </summary>
    public int ExecuteCurrentActionIndex
    {
        get;
        private set;
    }

    public Character taggingMonster
    {
        get;
        private set;
    }

	public override void Setup()
	{
		base.Setup();
	}
    // FOR CHILD DATA FUNCTIONS WITH EVENT TRIGGER
    protected override void UpdateTrigger()
    {
		base.UpdateTrigger();
        // Hooking runs from the frame loop because GameStage.instance may not exist yet;
        // InitTriggerData retries each frame until it does, then stops.
        InitTriggerData();
	}

    protected override bool IsTriggerable()
    {
		// Nothing fires before the stage events are hooked; after that, only an end-turn
		// evaluation that set IsTriggerActive fires.
		if(!IsInitSetup)
			return false;

		if(IsTriggerActive)
			return true;

		return false;
    }

    protected override void DoTrigger()
	{
        IsTriggerActive = false;
    }

	public override void SelfDestroyScript()
	{
		if(GameStage.instance != null)
		{
			GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
            GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegisterCreature;
		}

		base.SelfDestroyScript();
	}

    private void OnCampEndTurn(GameCampType campType, int turnNo)
    {
		// Only the opponent camp's turn end is evaluated; turn numbers 0 and int.MaxValue are
		// ignored.
		if(campType != GameCampType.Opponent0 || turnNo == int.MaxValue || turnNo == 0)
			return;

		switch(pahseKinds)
		{
			case ChallengePhaseKind.CompareBossHp:
				IsTriggerActive = UpdateCharacterHP();
				break;

			case ChallengePhaseKind.GameTurn:
				IsTriggerActive = UpdateTurnCount(turnNo);
				break;

			case ChallengePhaseKind.OpponentCount:
				IsTriggerActive = UpdateOpponentCount();
				break;
		}
	}

	private void OnRegisterCreature(StageObjectType stageObjectType, Character opponent)
	{
        if(!string.IsNullOrEmpty(tagBossMonster) && opponent.gametag.IsEqualTagName(tagBossMonster))
		{
	        // Only the first match is kept: the handler unsubscribes itself, so later spawns with
	        // the same tag do not replace the boss.
	        taggingMonster = opponent;
            GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegisterCreature;
		}
    }

    private void InitTriggerData()
	{
        if (IsInitSetup || GameStage.instance == null)
            return;

        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

        ExecuteCurrentActionIndex = -1;
        iPhaseIndex = -1;

		// Spawn registration matters only for the boss-HP kind, which needs a reference to the
		// tagged boss.
		if(pahseKinds == ChallengePhaseKind.CompareBossHp)
		{
	        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegisterCreature;
	        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegisterCreature;
		}
		
        IsInitSetup = true;

    }

    private bool UpdateCharacterHP()
    {
        // No phase change is reported while the boss is unknown, dropped out or dead, so those
        // turns leave IsTriggerActive false.
        if (taggingMonster == null)
            return false;

        if (taggingMonster.DropOut)
            return false;

        if (taggingMonster.stats.IsDead())
            return false;

        if (EnableChangeStat(taggingMonster.stats.hpPercentage))
        {
			ExecuteCurrentActionIndex = phaseActionID[iPhaseIndex];


			return true;
        }
        return false;
    }

    private bool UpdateTurnCount(int turnNo)
    {

        if (EnableChangeStat(turnNo))
        {

			ExecuteCurrentActionIndex = phaseActionID[iPhaseIndex];

			return true;
        }
        return false;
    }

    private bool UpdateOpponentCount()
    {
        int compareValue = GameStage.instance.opponentCamp.Count;

        if (EnableChangeStat(compareValue))
        {

            ExecuteCurrentActionIndex = phaseActionID[iPhaseIndex];

            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the phase matching cmpValue, scanning every phase and keeping the last match. Once a
    /// phase is reached and it is not marked IsBackPhase, indices up to it are skipped, so phases
    /// only move forward. Example with thresholds {70, 40, 10}, none over-value: HP 50 matches only
    /// index 0 (70 &gt; 50). A later HP 30 skips index 0 and matches index 1 (40 &gt; 30) but not
    /// index 2, so the phase becomes 1.
    /// </summary>
    private bool EnableChangeStat(int cmpValue)
    {
		int getCondit = -1;

		int iBegin = iPhaseIndex;

		for(int i = 0 ; i < dataLength ; i++)
		{
			if(iBegin != -1 && !IsBackPhase[iBegin] && i <= iBegin)
				continue;
			
			if(IsOverValuePhase[i])
			{
				if(conditionValues[i] <= cmpValue)
					getCondit = i;
			}
			else
			{
				if(conditionValues[i] > cmpValue)
					getCondit = i;
			}
		}

		if(getCondit != -1)
		{
			iPhaseIndex = getCondit;
			return true;
		}

		// With no new match but a phase already reached, it still returns true, so the caller
		// re-sends the current phase's action on this turn too.
		if(iPhaseIndex != -1)
			return true;

		return false;
	}

    /// <summary>
    /// Collects triggers of this type under the same parent, leaving out any that share this
    /// object's name; the array keeps the full length, so unused tail slots stay null, and the
    /// loops below skip nulls.
    /// </summary>
    private void InitSequenceExecuteTrigger()
	{
		int iCnt = 0;
		Transform parent = transform.parent;

		ChallengeIslandStateTrigger[] childArray = parent.GetComponentsInChildren<ChallengeIslandStateTrigger>();

		challengeTriggers = new ChallengeIslandStateTrigger[childArray.Length];

		for (int i = 0; i < childArray.Length; i++)
        {
            if (name.Equals(childArray[i].name))
                continue;

            challengeTriggers[iCnt++] = childArray[i];
        }

		if(childArray.Length == 0)
			challengeTriggers = new ChallengeIslandStateTrigger[0];
	}

    private void PasueTrigger()
	{
		for(int i = 0 ; i < challengeTriggers.Length ; i++)
		{
			if(challengeTriggers[i] == null)
				continue;

			if(challengeTriggers[i].IsTriggerActive)
				IsMomentWaitTrigger = true;
		}
	}

	public bool IsByReleaseAction()
	{
		for(int i = 0 ; i < challengeTriggers.Length ; i++)
		{
			if(challengeTriggers[i] == null)
				continue;

			if(challengeTriggers[i].IsTriggerActive)
				return true;
		}

		return false;
	}

	public void ReleasePauseOtherTrigger()
	{
		for(int i = 0 ; i < challengeTriggers.Length ; i++)
		{
			if(challengeTriggers[i] == null)
				continue;

			if(challengeTriggers[i].IsTriggerActive)
			{
				challengeTriggers[i].ReleaseMoment(false);
				return;
			}

		}
	}

	private void ReleaseMoment(bool isReleaseMomnetPasue)
	{
		IsMomentWaitTrigger = isReleaseMomnetPasue;
	}

    /// <summary>
    /// Reads the layout written by ExtractionSetupDataToStr, starting after the type name at index
    /// 0; dataLength must match the number of four-value phase groups that follow.
    /// </summary>
    public override int SelfCreateTrigger(string[] strdata)
    {
        int currentIndex = base.SelfCreateTrigger(strdata);

        count = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
		pahseKinds = (ChallengePhaseKind)GameEventParser.GetStrTypeByte(strdata, currentIndex++);
		tagBossMonster = GameEventParser.GetStrDataCheck(strdata, currentIndex++);
        turnQueryType = GameEventParser.GetGameTurnQueryType(GameEventParser.GetStrDataCheck(strdata, currentIndex++));
        dataLength = GameEventParser.GetStrTypeInt(strdata, currentIndex++);

        conditionValues = new int[dataLength];
        IsOverValuePhase = new bool[dataLength];
        IsBackPhase = new bool[dataLength];
        phaseActionID = new byte[dataLength];

        for (int i = 0; i < dataLength; i++)
        {
            conditionValues[i] = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
            IsOverValuePhase[i] = GameEventParser.GetStrTypeBool(strdata, currentIndex++, false);
            IsBackPhase[i] = GameEventParser.GetStrTypeBool(strdata, currentIndex++, false);
            phaseActionID[i] = GameEventParser.GetStrTypeByte(strdata, currentIndex++);
        }

        count = -1;
        return 0;
    }

    /// <summary>
    /// Writes the type name, count, the phase kind as its byte number, the boss tag, the turn query
    /// type name and dataLength, then the condition, over flag, back flag and action ID of each
    /// phase.
    /// </summary>
    public override string ExtractionSetupDataToStr()
    {
        string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

        dataString += GameEventParser.StrdataSpliter(count.ToString());
        dataString += GameEventParser.StrdataSpliter(((byte)pahseKinds).ToString());
        dataString += GameEventParser.StrdataSpliter(tagBossMonster);
        dataString += GameEventParser.StrdataSpliter(turnQueryType.ToString());
        dataString += GameEventParser.StrdataSpliter(dataLength.ToString());

        for (int i = 0; i < dataLength; i++)
        {
            dataString += GameEventParser.StrdataSpliter(conditionValues[i].ToString());
            dataString += GameEventParser.StrdataSpliter(IsOverValuePhase[i].ToString());
            dataString += GameEventParser.StrdataSpliter(IsBackPhase[i].ToString());
            dataString += GameEventParser.StrdataSpliter(phaseActionID[i].ToString());
        }
        return dataString;
    }
}
