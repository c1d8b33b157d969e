/*
 * Tutorial step that waits for the player to press one highlighted button, chosen by
 * buttonActType. Each frame, UpdateAction first binds a TutorialEventButton to the tutorial GUI's
 * circle button; for the two AllActionUIButtons phases it only toggles SetStopPushButton and
 * finishes at once. Until the button has a selection, it asks the matching GUI window to register
 * it. IsCompletable waits 0.1 seconds after setup before accepting a click, then hides and resets
 * the button. The phase is saved in the setup string as a byte.
 */
using UnityEngine;


public class TutorialButtonEventAction : EventAction
{
	[SerializeField]
	private TutorialActionBtnPhase buttonActType;

	/// <summary>
	/// Becomes true once pushActiveTime reaches 0.1 seconds after button setup, and clicks before
	/// that are ignored.
	/// </summary>
	private bool IsTouchActivation;
	private bool IsCompleteButtonSetup;
	/// <summary>
	/// Set for the AllActionUIButtons phases, which need no button and complete on the next check.
	/// </summary>
	private bool IsInstantlyCompleteAction;

	private Transform pushButtonTrans;
	private TutorialEventButton pushTutorialButtonEvent;
	private bool IsSettingObject;
	private float pushActiveTime;

	public TutorialButtonEventAction() : base()
	{
	}

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
	}

	protected override void UpdateAction() 
	{
		// Runs every frame but returns early once IsSettingObject is set.
		InitOnStateSetObject();
		if (IsInstantlyCompleteAction)
			return;

		if (IsCompleteButtonSetup)
			return;

		InitButtonParent();
	}

	protected override bool IsCompletable()
	{
		if (IsInstantlyCompleteAction)
			return true;

		if (!IsCompleteButtonSetup)
			return false;

		// pushActiveTime grows only here, so the 0.1 second wait counts the frames in which
		// IsCompletable is called.
		if (!IsTouchActivation)
		{
			pushActiveTime += Time.deltaTime;
			if (pushActiveTime >= 0.1f)
				IsTouchActivation = true;

			return false;
		}

		// A click hides the button and resets its position and scale before the step completes.
		if (pushTutorialButtonEvent.IsClicked)
		{
			ExecuteActionButton();
			return true;
		}

        return false;
    }

	protected override void DoComplete()
	{
		// Releases the push-button stop for every phase except AllActionUIButtonsInActive, which
		// keeps the stop it set in InitOnStateSetObject.
		if (buttonActType != TutorialActionBtnPhase.AllActionUIButtonsInActive)
			TutorialManager.instance.SetStopPushButton(false);
	}

	public override void OnSkipEventScript()
	{
		// Skipping hides the button without running DoComplete, so SetStopPushButton(false) is not
		// called on this path.
		ExecuteActionButton();

		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	//각 필요한 타겟버튼들을 이벤트버튼 쿼리 삽입
	private void InitOnStateSetObject()
	{
		if (IsSettingObject)
			return;
		
		// Every button phase uses the same circle button transform. Only the window that registers
		// it differs, in InitButtonParent.
		switch (buttonActType)
		{
			case TutorialActionBtnPhase.None:
			case TutorialActionBtnPhase.Move:
			case TutorialActionBtnPhase.SkillFirst:
			case TutorialActionBtnPhase.SkillSec:
			case TutorialActionBtnPhase.SkillThird:
			case TutorialActionBtnPhase.SkillAwakening:
			case TutorialActionBtnPhase.End:
			case TutorialActionBtnPhase.NormalCenter:
			case TutorialActionBtnPhase.CloseDetailCreatureInfo:
			case TutorialActionBtnPhase.UseLordSkillButton:
			case TutorialActionBtnPhase.MercenaryButton:
			case TutorialActionBtnPhase.FullScreen:
				TutorialManager.instance.SetStopPushButton(true);
				pushButtonTrans = GUIManager.instance.tutorialGUIManager.circleButtonTrans;					
				break;

			case TutorialActionBtnPhase.AllActionUIButtonsActive:
				IsInstantlyCompleteAction = true;
				TutorialManager.instance.SetStopPushButton(false);
				break;

			case TutorialActionBtnPhase.AllActionUIButtonsInActive:
				IsInstantlyCompleteAction = true;
				TutorialManager.instance.SetStopPushButton(true);
				break;
		}
		
		// An existing TutorialEventButton on the circle is reused, or else one is added. If
		// circleButtonTrans is null, IsSettingObject stays false and the lookup repeats next
		// frame.
		if(pushButtonTrans != null)
		{
			pushTutorialButtonEvent = pushButtonTrans.GetComponent<TutorialEventButton>();
			if(pushTutorialButtonEvent == null)
				pushTutorialButtonEvent = pushButtonTrans.gameObject.AddComponent<TutorialEventButton>();
				
			IsSettingObject = true;
		}

		if(IsInstantlyCompleteAction)
			IsSettingObject = true;
	}

	private void InitButtonParent()
	{
		// Once a window has selected a button, the event button is filled for this phase and
		// shown, and setup stops.
		if (pushTutorialButtonEvent.HasSelctedButton)
		{	
			IsCompleteButtonSetup = true;

			pushTutorialButtonEvent.ButtonFillAction(buttonActType);
			pushTutorialButtonEvent.gameObject.SetActive(true);
			
			return;
		}

		// Until then, each frame asks the phase's window to register the event button under the
		// tutorial GUI. If the window is missing, the request simply repeats next frame.
		switch (buttonActType)
		{
			case TutorialActionBtnPhase.None:
			case TutorialActionBtnPhase.Move:
			case TutorialActionBtnPhase.SkillFirst:
			case TutorialActionBtnPhase.SkillSec:
			case TutorialActionBtnPhase.SkillThird:
			case TutorialActionBtnPhase.SkillAwakening:
			case TutorialActionBtnPhase.End:
				{
					ActionButtonGUI actButtonGui = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
					if (actButtonGui != null)
						actButtonGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				}
				break;

			case TutorialActionBtnPhase.NormalCenter:
			case TutorialActionBtnPhase.FullScreen:
				// The centre and full-screen phases attach the button to its own transform.
				// FullScreen also scales it by 1000 on every axis.
				pushTutorialButtonEvent.SetEventGameObject(pushButtonTrans, null, -1, false, true);
				if (buttonActType == TutorialActionBtnPhase.FullScreen)
					pushButtonTrans.localScale = new Vector3(1000f, 1000f, 1000f);
				break;

			case TutorialActionBtnPhase.CloseDetailCreatureInfo:
				{
					CharacterDetailPopupGUI charDetailPopup = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI;
					if (charDetailPopup != null)
					{
						charDetailPopup.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
						// Enlarged to 1.3 in X and Y while Z stays 1.
						pushButtonTrans.localScale = new Vector3(1.3f, 1.3f, 1f);
					}
				}
				break;

			case TutorialActionBtnPhase.UseLordSkillButton:
				{
					LordSkillGUI lorddSkillGui = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
					if(lorddSkillGui != null)
						lorddSkillGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				}
				break;

			case TutorialActionBtnPhase.MercenaryButton:
				{
					FriendChangeGUI friendChangeGui = GUIManager.instance.GetWindow(WindowType.FriendChangeGUI) as FriendChangeGUI;
					if(friendChangeGui != null)
						friendChangeGui.OnRegisterEventButton(pushTutorialButtonEvent, GUIManager.instance.tutorialGUIManager.transform, buttonActType);
				}
				break;
		}
	}

	private void ExecuteActionButton()
	{		
		if(pushButtonTrans != null)
		{		
			// Resets the shared circle transform to zero position and unit scale before hiding it.
			pushButtonTrans.localPosition = Vector3.zero;
			pushButtonTrans.localScale = Vector3.one;
			pushButtonTrans.gameObject.SetActive(false);
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string totalStrData = base.ExtractionSetupDataToStr();

		// Stored as a byte, and SelfSetupData casts it back, so phase values must fit in 0..255.
		totalStrData += GameEventParser.StrdataSpliter(((byte)buttonActType).ToString());

		return totalStrData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);

		buttonActType = (TutorialActionBtnPhase)GameEventParser.GetStrTypeByte(datas, index++);
		return 0;
	}
}
