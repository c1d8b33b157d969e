/*
 * Fires when a selected object exists (Create) or once that object has been removed (Destroy). For
 * Destroy, the first frame with a selected object hooks either the living character's die event or
 * a DestroyEventNotifier on the object. The handler flags the destruction and can hold the turn
 * for this event. The base count check and decrement still apply.
 */
using UnityEngine;

public class CreationTrigger : EventTrigger
{
	[SerializeField]
	private ObjectParam objectParam;

	[SerializeField]
	private CreationType creationType;

	[SerializeField]
	private bool isWaitEvent = false;

	private bool isDestroyed = false;

	private bool isAttachedNotifier = false;

	public override int count
	{
		get
		{
			return base.count;
		}

		set
		{
			// Bounds are 0 and 1 through UtilFunc.MinMax, replacing the base setter's lower bound.
			base.count = UtilFunc.MinMax(0, value, 1);
		}
	}

	public override void Awake()
	{
		base.Awake();

		if(objectParam == null)
			return;
	}

	public override void SelfDestroyScript()
	{
		if (objectParam != null)
		{
			if (objectParam.selectedObject != null)
			{
				DestroyEventNotifier notifier = objectParam.selectedObject.GetComponent<DestroyEventNotifier>();

				if (notifier != null)
					notifier.OnDestroyEvent -= OnDestroyObject;

				Character timleyDiedCharacter = objectParam.selectedObject.GetComponent<Character>();

				// For a living character, the die handler is removed and the object is counted as
				// destroyed without requesting a turn hold.
				if (timleyDiedCharacter != null && !timleyDiedCharacter.DropOut)
				{
					timleyDiedCharacter.OnDieEvent -= OnDieEvent;
					isDestroyed = true;
					isWaitEvent = false;
				}
			}

			objectParam.SelfDestroyScript();
		}

		base.SelfDestroyScript();
	}

	protected override void UpdateTrigger()
	{
		base.UpdateTrigger();

		// Hooking happens once; until a selected object exists, the check repeats each frame.
		if (isAttachedNotifier)
			return;

		if (creationType == CreationType.Destroy && objectParam.selectedObject != null)
		{
			Character timleyDiedCharacter = objectParam.selectedObject.GetComponent<Character>();

			// A living character reports through OnDieEvent; anything else, including a character
			// already dropped out, gets a DestroyEventNotifier if it lacks one.
			if (timleyDiedCharacter != null && !timleyDiedCharacter.DropOut)
			{
				timleyDiedCharacter.OnDieEvent -= OnDieEvent;
				timleyDiedCharacter.OnDieEvent += OnDieEvent;
			}
			else
			{
				DestroyEventNotifier notifier = objectParam.selectedObject.GetComponent<DestroyEventNotifier>();

				if (notifier == null)
					notifier = objectParam.selectedObject.AddComponent<DestroyEventNotifier>();

				notifier.OnDestroyEvent -= OnDestroyObject;
				notifier.OnDestroyEvent += OnDestroyObject;
			}

			isAttachedNotifier = true;
		}
	}

	protected override bool IsTriggerable()
	{
		if (!base.IsTriggerable())
			return false;

		switch (creationType)
		{
			case CreationType.Create:
				if (objectParam.selectedObject != null)
					return true;
				break;
			case CreationType.Destroy:
				if (isDestroyed)
					return true;
				break;
		}

		return false;
	}

	protected override void DoTrigger()
	{
		base.DoTrigger();
	}

	private void OnDestroyObject(DestroyEventNotifier notifier)
	{
		// The handler removes itself, since each hook serves a single destruction.
		notifier.OnDestroyEvent -= OnDestroyObject;
		isDestroyed = true;

		if (GameStage.instance == null)
			return;

		// Only with isWaitEvent is TurnControlState.WaitMemberEndTurnForEvent requested.
		if(isWaitEvent)
			GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
	}

	private void OnDieEvent (Character notifier)
	{
		notifier.OnDieEvent -= OnDieEvent;
		isDestroyed = true;

		if (GameStage.instance == null)
			return;

		if(isWaitEvent)
			GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
	}

	public override int SelfCreateTrigger(string[] strdata)
	{
		int currentIndex = base.SelfCreateTrigger(strdata);

		count = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
		creationType = GameEventParser.GetCreationTypeStr(GameEventParser.GetStrDataCheck(strdata, currentIndex++));
		isWaitEvent = GameEventParser.GetStrTypeBool(strdata, currentIndex++, false);

		// The object parameter is read last and advances currentIndex itself through the ref
		// argument.
		GameEventParser.CreateParamData(strdata, this.gameObject, ref currentIndex, ref objectParam);

		return 0;
	}

	public override string ExtractionSetupDataToStr()
	{
		string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

		dataString += GameEventParser.StrdataSpliter(count.ToString());
		dataString += GameEventParser.StrdataSpliter(creationType.ToString());
		dataString += GameEventParser.StrdataSpliter(isWaitEvent.ToString());
		dataString += GameEventParser.StrDataObjectPram(objectParam);

		return dataString;
	}
}
