/// <summary>
/// Once delay seconds of frame time have added up, sets the turn controller to
/// UndoWaitMemberMapObjectActionState. It carries no settings beyond the base data.
/// </summary>
public class ReleaseWaitMapObjEventAction : EventAction
{
	public ReleaseWaitMapObjEventAction()
	{
	}

	public override void Start()
	{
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
		GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoWaitMemberMapObjectActionState);
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string text = base.ExtractionSetupDataToStr();
		// No extra fields; the written form is the base data only.
		return text + string.Empty;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int result = base.SelfSetupData(datas);
		return result;
	}
}
