/// <summary>
/// Ends a wait at camp end of turn once the delay has passed. If the same object has no
/// WaitEndCampTurnTrigger, or its trigger was not released by an action, it post-processes intruded
/// spawns and sets the turn state to UndoCampEndTurn. Otherwise it releases the trigger's paused
/// triggers. Whenever the trigger exists, its stop check is turned on again afterwards.
/// </summary>
public class ReleaseWaitCampEndTurnAction : EventAction
{
	private WaitEndCampTurnTrigger waitEndCampTurnTrigger;

	public ReleaseWaitCampEndTurnAction()
	{
	}

	public override void Start()
	{
		// Caches the trigger component on the same GameObject, if there is one.
		if (this.waitEndCampTurnTrigger == null)
		{
			this.waitEndCampTurnTrigger = base.gameObject.GetComponent<WaitEndCampTurnTrigger>();
		}
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += global::UnityEngine.Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		if (this.currentAccumTime < this.delay)
		{
			return false;
		}
		return true;
	}

	protected override void DoComplete()
	{
		if (this.waitEndCampTurnTrigger == null)
		{
			GameStage.instance.DeferredPostProcessIntrudedSpawnObjects();
			GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoCampEndTurn);
		}
		else
		{
			if (!this.waitEndCampTurnTrigger.IsByReleaseAction())
			{
				GameStage.instance.DeferredPostProcessIntrudedSpawnObjects();
				GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoCampEndTurn);
			}
			else
			{
				this.waitEndCampTurnTrigger.ReleasePauseOtherTrigger();
			}
			// Runs for both trigger cases, after the turn change or the release.
			this.waitEndCampTurnTrigger.EnableCheckStopTrigger();
		}
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string text = base.ExtractionSetupDataToStr();
		return text + string.Empty;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int result = base.SelfSetupData(datas);
		return result;
	}
}
