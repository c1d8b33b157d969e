/*
 * Fires after another GameEvent completes. Setup looks for a sibling whose name contains
 * completionName, takes its GameEvent and hooks its completion. The handler only sets a flag, and
 * IsTriggerable fires once that flag is set and the base count allows it.
 */
using UnityEngine;

public class EventCompletionTrigger : EventTrigger
{
	#region ParamData
	[SerializeField]
	private GameEvent completionEvent;

	[SerializeField]
	private string completionName;

	private bool isTriggered; 
	#endregion

	public override void Setup()
	{
		base.Setup();

		isTriggered = false;

		FindWithConnectEvnt();
		
		if (completionEvent != null)
		{
			completionEvent.OnCompleteEvent -= OnCompleteEvent;
			completionEvent.OnCompleteEvent += OnCompleteEvent;
		}
	}

	// FOR CHILD DATA FUNCTIONS WITH EVENT TRIGGER
	protected override void UpdateTrigger()
	{
		base.UpdateTrigger();
	}

	protected override bool IsTriggerable()
	{
		return base.IsTriggerable() && isTriggered;
	}

	protected override void DoTrigger()
	{
		base.DoTrigger();    
	}
	


	private void OnCompleteEvent(GameEvent completedEvent)
	{
		isTriggered = true;
	}

	private void FindWithConnectEvnt()
	{
		// With an empty name, any completionEvent assigned in the inspector is kept.
		if(completionName == string.Empty)
			return;

		Transform tempControllTransform = null;

		foreach (Transform childTransform in this.transform.parent)
		{
			// Every sibling is checked, and the last name match wins.
			if(childTransform.name.Contains(this.completionName))
			{
				tempControllTransform = childTransform;
			}
		}

		if(tempControllTransform == null)
			return;

		completionEvent = tempControllTransform.gameObject.GetComponent<GameEvent>();
	}

	public override int SelfCreateTrigger(string[] strdata)
	{
		int currentIndex = base.SelfCreateTrigger(strdata);
		count = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
		// completionName is the final field, so the index is not advanced.
		completionName = GameEventParser.GetStrDataCheck(strdata, currentIndex);
		return 0;
	}
	public override string ExtractionSetupDataToStr()
	{
		string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

		dataString += GameEventParser.StrdataSpliter(count.ToString());
		dataString += GameEventParser.StrdataSpliter(this.completionName);

		return dataString;
	}
}
