using UnityEngine;

/// <summary>
/// Base of every event action. ExecuteAction sets it running; each frame Update calls UpdateAction
/// and, once IsCompletable holds, DoComplete, marks it complete and tells OnCompleteEvent.
/// The CSV data starts with the type name, the delay and the execution method; subclasses read
/// their own fields from the index SelfSetupData returns.
/// </summary>
public abstract class EventAction : GameBehaviour
{
	public enum ExcutionMode
	{
		NotRunning,
		Running,
		Completion
	}

	/// <summary>
	/// Sequential actions start when the one before them completes; Immediately ones start with
	/// the first action when the event triggers.
	/// </summary>
	public enum ExcutionMethod
	{
		Sequential,
		Immediately
	}

	public delegate void OnComplete(EventAction completedAction);
	public event OnComplete OnCompleteEvent;

	[SerializeField]
	protected float delay = 0.0f;
	[SerializeField]
	protected ExcutionMethod excutionMethod = ExcutionMethod.Sequential;

	protected ExcutionMode excutionMode = ExcutionMode.NotRunning;
	protected float currentAccumTime = 0.0f;

	/// <summary>
	/// A completed action with this set is taken out of its event's list.
	/// </summary>
	public bool IsRemoveDestroy { get; set; }

	public bool IsEqual(ExcutionMode mode)
	{
		return excutionMode == mode;
	}

	public bool IsEqual(ExcutionMethod method)
	{
		return excutionMethod == method;
	}

	public override void Setup()
	{
		base.Setup();

		excutionMode = ExcutionMode.NotRunning;
		currentAccumTime = 0.0f;
	}

	public virtual void ExecuteAction()
	{
		excutionMode = ExcutionMode.Running;
	}

	protected virtual void Update()
	{
		if (excutionMode != ExcutionMode.Running)
			return;

		UpdateAction();

		// An action may complete itself (a skip) while updating.
		if (excutionMode == ExcutionMode.Running && IsCompletable())
		{
			DoComplete();
			excutionMode = ExcutionMode.Completion;

			if (OnCompleteEvent != null)
				OnCompleteEvent(this);
		}
	}

	protected abstract void UpdateAction();

	protected abstract bool IsCompletable();

	protected abstract void DoComplete();

	/// <summary>
	/// Called when the event is skipped; each action finishes what it must and marks itself
	/// complete.
	/// </summary>
	public abstract void OnSkipEventScript();

	/// <summary>
	/// Reads the base fields and returns the index of the first field of the subclass.
	/// </summary>
	public virtual int SelfSetupData(params string[] datas)
	{
		int index = 1;
		delay = GameEventParser.GetStrTypeFloat(datas, index++);
		excutionMethod = GameEventParser.GetStrDataCheck(datas, index++) == ExcutionMethod.Immediately.ToString()
			? ExcutionMethod.Immediately : ExcutionMethod.Sequential;
		return index;
	}

	public virtual string ExtractionSetupDataToStr()
	{
		string data = GameEventParser.StrdataSpliter(GetType().Name);
		data += GameEventParser.StrdataSpliter(delay.ToString());
		data += GameEventParser.StrdataSpliter(excutionMethod.ToString());
		return data;
	}

	public virtual string SerializeAsCsv()
	{
		return ExtractionSetupDataToStr();
	}

	public virtual int DeserializeAsCsv(params string[] serializedDatas)
	{
		return SelfSetupData(serializedDatas);
	}
}
