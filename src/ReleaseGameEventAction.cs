/// <summary>
/// Once delay seconds of frame time have added up, tells GameStage to move on to the next game
/// event; it stores nothing beyond the base setup data.
/// </summary>
public class ReleaseGameEventAction : EventAction
{
	public ReleaseGameEventAction()
	{
	}

	public override void Start()
	{
		base.Start();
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
		GameStage.instance.ActionEventNextGameEvent();
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string text = base.ExtractionSetupDataToStr();
		// Adds no fields, so the written form is the base data only.
		return text + string.Empty;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int result = base.SelfSetupData(datas);
		return result;
	}
}
