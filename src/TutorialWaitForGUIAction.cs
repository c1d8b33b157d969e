/*
 * Waits until the delay has passed and a tutorial player's turn has started. For ActionButtonGUI
 * it subscribes OnExecuteAction to OnStartTurnEvent on tutorial players, either all of them or
 * those whose tag equals characteTag. It retries this each frame until a subscription succeeds.
 * Completion needs both delayExecute and IsExecute.
 */
using UnityEngine;

public class TutorialWaitForGUIAction : EventAction {
	[SerializeField()]
	private TutorialWaitGUI wiatGui;
	
	[SerializeField()]
	private string characteTag = "all";

	
	private bool IsExecute = false;
	private bool delayExecute = false;
	
	private bool IsSetupCharacter = false;
	
	
	public override void Setup()
	{
		base.Setup ();
		IsSetupCharacter = false;
		currentAccumTime = 0;
	}
	
	void OnExecuteAction()
	{
		IsExecute = true;
	}
	
	
	protected override void UpdateAction()
	{
		if(!IsSetupCharacter)
		{
			switch(wiatGui)
			{
			case TutorialWaitGUI.ActionButtonGUI:			
				// With no camp yet, this returns before the timer is advanced.
				if(GameStage.instance.playerCamp == null)
				{
					return;
				}
				foreach(Character character in GameStage.instance.playerCamp)
				{
					if(character as TutorialPlayer == null)
					{
						continue;	
					}
					// With "all", only the first tutorial player found is subscribed. Otherwise
					// every player with a matching tag is subscribed.
					if(characteTag.Equals("all"))
					{
						IsSetupCharacter = true;
						character.OnStartTurnEvent += OnExecuteAction;
						break;
					}
					
					if(character.gametag.tagName.Equals(characteTag))
					{
						IsSetupCharacter = true;
						character.OnStartTurnEvent += OnExecuteAction;
					}
				}
				break;
			}
		}
		
		currentAccumTime += Time.deltaTime;
		if(currentAccumTime >= delay)
		{
			// The timer is clamped above delay, so delayExecute stays set once reached.
			currentAccumTime = delay + 1;	
		}
		
		if(currentAccumTime >= delay  && !delayExecute)
		{
			delayExecute = true;
		}
	}
	
	protected override bool IsCompletable()
	{
		if(!delayExecute)
		{
			return false;	
		}
		if(IsExecute)
		{
			return true;
		}
		
		return false;
	}
	
	protected override void DoComplete()
	{
		
	}
	
	/// <summary>
	/// Skipping forces completion and destroys this component.
	/// </summary>
	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;	
		
		UtilFunc.Destroy(this);
	}
	
	#region static Parser
	public override string ExtractionSetupDataToStr ()
	{
		string returnVal = base.ExtractionSetupDataToStr ();
		returnVal += GameEventParser.StrdataSpliter(characteTag);
		// The enum is stored as its byte value after the tag, and SelfSetupData reads the two
		// fields in that same order.
		returnVal += GameEventParser.StrdataSpliter(((byte)wiatGui).ToString());
		return returnVal;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		int index = base.SelfSetupData (datas);
		characteTag =GameEventParser.GetStrDataCheck(datas, index++);
		wiatGui = (TutorialWaitGUI)GameEventParser.GetStrTypeByte(datas, index++);
		return 0;
	}
	
	#endregion
}
