/// <summary>
/// After the delay, waits until the GuildRaidDestroyMonsterTrigger on the same object has no
/// connected triggers left, then resets its count. Once that is done it undoes the member
/// end-of-turn wait, unless the battle is exiting or the mission is already complete.
/// </summary>
public class ReleaseWaitMemeberTrunTriggerAction : EventAction
{
	private bool IsInit;

	private bool IscompletedAction;

	private GuildRaidDestroyMonsterTrigger parentTrigger;

	public ReleaseWaitMemeberTrunTriggerAction()
	{
	}

	public override void Setup()
	{
		base.Setup();
		this.IscompletedAction = false;
		this.currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += global::UnityEngine.Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		if (this.IscompletedAction)
		{
			return true;
		}
		if (this.currentAccumTime >= this.delay)
		{
			// The component is fetched on the first check after the delay; its count is tested
			// from the next call on.
			if (this.parentTrigger == null)
			{
				this.parentTrigger = base.gameObject.GetComponent<GuildRaidDestroyMonsterTrigger>();
			}
			else if (this.parentTrigger.connectTrigger <= 0)
			{
				this.parentTrigger.InitTriggerConnectCount();
				// This call still returns false, so completion is reported on the following call.
				this.IscompletedAction = true;
			}
		}
		return false;
	}

	protected override void DoComplete()
	{
		GameStage instance = GameStage.instance;
		// No turn change happens once the battle is exiting or the mission check is complete.
		if (instance.IsBattleExitState || instance.missionMgr.isCheckMssionCompleted)
		{
			return;
		}
		GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoMemberEndTurnForEvent);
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
		base.SelfSetupData(datas);
		return 0;
	}
}
