/*
 * Types out a string-table text into a tutorial dialogue label after the action's delay, then
 * completes when the TutorialTextFlow component reports it is done. Setup picks the label and
 * dresses the mini-dialogue popup. UpdateAction loads the text, shows and positions the window,
 * and starts the flow on a helper GameObject. DoComplete optionally clears and hides the window
 * and destroys that helper. Skipping destroys the helper and hides the popup.
 */
using UnityEngine;
using System;

public class TutorialTextFlowAction : EventAction
{
	[SerializeField]
	TextPlacement textplacement;

	[SerializeField]
	bool IsCompltedClosed = false;
	
	[SerializeField]
	TutorialActionBtnPhase objPosType;
	
	[SerializeField]
	TextWindowType textWindowType;
	
	[SerializeField]
	MiniDialogueSpriteType miniDialogueIconType;

	[SerializeField]
	NGUIText.Alignment alignment = NGUIText.Alignment.Left;
	
	
	/// <summary>
	/// Read as an int from the event script and passed through DataFunc.ConverHexToDec before the
	/// string-table lookup. The converted value replaces the field.
	/// </summary>
	[SerializeField] int stringTableIdx = -1;



	bool IsExecute;

	UILabel uiLabel;

	TutorialTextFlow flowtext;

	Vector3 targetObjpos;
	
	string textContent;

	/// <summary>
	/// Helper object that holds the TutorialTextFlow component; it is destroyed on completion or
	/// skip.
	/// </summary>
	GameObject textFlowControllerGo;
    
	
	public TutorialTextFlowAction()
    {
       
    }

	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
		
		// EmptyDialogue writes straight into explainText. Every other window type uses the
		// mini-dialogue label, whose parent is the popup that gets shown and moved.
		switch (textWindowType) {
			case TextWindowType.EmptyDialogue : {
				uiLabel = GUIManager.instance.tutorialGUIManager.explainText;
			} break;
			default : {
				uiLabel = GUIManager.instance.tutorialGUIManager.miniDialogue;
			} break;
		}
		
		Transform miniPopup = uiLabel.transform.parent;
		if (miniPopup != null) {
			Transform backGround = miniPopup.FindChild("BackGround");
			
			if (backGround != null) {
				// label 설정
				if (textWindowType != TextWindowType.EmptyDialogue) {
					// Talk/Label shows the speaker name from the string table: the guide entry for
					// the guide type, and the lord entry otherwise.
					UILabel label = miniPopup.FindChild("Talk/Label").GetComponent<UILabel>();
					label.text = (miniDialogueIconType == MiniDialogueSpriteType.guide) ? "GUIDE" : "LORD" ;
					label.text = (miniDialogueIconType == MiniDialogueSpriteType.guide) ? StringTableManager.GetString(UIText.TutorialGuide) : StringTableManager.GetString(UIText.TutorialLord);
				}
				
				// sprite 설정
				foreach (Transform go in backGround) {
					go.gameObject.SetActive(false);
					if (go.name.Equals(miniDialogueIconType.ToString())) {
						go.gameObject.SetActive(true);
					}
				}

			}
		}
	}
	
	
	protected override void UpdateAction() {	
		
		// 이펙트가 진정한 시작은 딜레이 후 부터.
		this.currentAccumTime += Time.deltaTime;
		
		if (currentAccumTime >= this.delay && !IsExecute) {
			stringTableIdx = DataFunc.ConverHexToDec(stringTableIdx);
			 
			textContent = StringTableManager.instance.GetDataId(stringTableIdx);
			
			IsExecute = true;
			
			uiLabel.text = string.Empty;
			
			switch (textWindowType) {
				case TextWindowType.EmptyDialogue : {
					uiLabel.gameObject.SetActive(true);
				} break;
				default : {
					uiLabel.transform.parent.gameObject.SetActive(true);
				} break;
			}
			
			
			// 버튼 위치기반의 대화창위치 설정 (guiobject perent 에서 변경)
			InitObjectPos();
		
			if (textFlowControllerGo == null) {
				textFlowControllerGo = new GameObject("TextFlowController");
			}
			flowtext = textFlowControllerGo.AddComponent<TutorialTextFlow>();
			flowtext.StartTextFlow(textContent, uiLabel, true, textWindowType);
		} 
	}
	
	
	protected override bool IsCompletable() {
		// flowtext stays null until the delay has run out, so the action cannot complete before
		// the text starts.
		if (flowtext == null) {
			return false;
		}
		
		if (flowtext.IsComplete) {
			return true;
		}
		
		return false;
	}
	
	protected override void DoComplete() {
		
		// Without IsCompltedClosed, the window and its text stay on screen, so a following text
		// action can reuse them.
		if (IsCompltedClosed) {
			uiLabel.text = string.Empty;
			switch (textWindowType) {
				case TextWindowType.EmptyDialogue : {
					uiLabel.gameObject.SetActive(false);
				} break;
				default : {
					uiLabel.transform.parent.gameObject.SetActive(false);
				} break;
			}
		}
		
		// 다음 대화창을 위하여.
		if (textFlowControllerGo != null) {
			UtilFunc.Destroy(textFlowControllerGo);	
		}
	}

	public override void OnSkipEventScript() {
		
		IsExecute = true;
		
		if (textFlowControllerGo != null) {
			UtilFunc.Destroy(textFlowControllerGo);
		}
		
		// 2015 액션 삭제에 따른 해당 창 삭제시키기.
		if (uiLabel != null && uiLabel.transform.parent != null) {
			// The parent is skipped when its name contains TutorialGUIManager, so a label placed
			// directly under that manager does not deactivate the whole manager.
			if (!uiLabel.transform.parent.name.Contains("TutorialGUIManager")) {
				uiLabel.transform.parent.gameObject.SetActive(false);
			}
		}
		
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	void InitObjectPos() {
		uiLabel.alignment = alignment;
		
		float buttonSize = 150f;
		float targetStandardValue = 400f;
		float centerStandardValue = 350f;
		
		
		// The action button position for objPosType is the starting point. If that window is
		// missing, the previous targetObjpos is kept.
		ActionButtonGUI actionButton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		if (actionButton != null) {
			targetObjpos = actionButton.GetButtonPos(objPosType);
		} 
		
		// Screen placements replace the position with fixed values; for example, LeftUpper gives
		// (-400, 350). ObjectLeftBottom and ObjectRightBottom also replace it, with (-150, -150)
		// and (150, -150). Only the ObjectUpper cases add to the button position; for example, a
		// button at (200, -300) with ObjectRightUpper gives (350, -150). Any placement not listed
		// keeps the button position.
		switch (textplacement) {
			case TextPlacement.Center : {
				targetObjpos = Vector3.zero;
			} break;
			case TextPlacement.LeftUpper : {
				targetObjpos = new Vector3(-targetStandardValue, centerStandardValue, 0);
			} break;
			case TextPlacement.RightUpper : {
				targetObjpos = new Vector3(targetStandardValue, centerStandardValue, 0);
			} break;
			case TextPlacement.Right : {
				targetObjpos = new Vector3(targetStandardValue, 0, 0);
			} break;
			case TextPlacement.Left : {
				targetObjpos = new Vector3(-targetStandardValue, 0, 0);
			} break;
			case TextPlacement.RightBottom : {
				targetObjpos = new Vector3(targetStandardValue, -centerStandardValue, 0);
			} break;
			case TextPlacement.LeftBottom : {
				targetObjpos = new Vector3(-targetStandardValue, -centerStandardValue, 0);
			} break;
			case TextPlacement.ObjectLeftBottom : {
				targetObjpos = new Vector3(-buttonSize, -buttonSize, 0);
			} break;
			case TextPlacement.ObjectRightBottom : {
				targetObjpos = new Vector3(buttonSize, -buttonSize, 0);
			} break;
			case TextPlacement.ObjectLeftUpper : {
				targetObjpos += new Vector3(-buttonSize, buttonSize, 0);
			} break;
			case TextPlacement.ObjectRightUpper : {
				targetObjpos += new Vector3(buttonSize, buttonSize, 0);
			} break;
		}

		// z is always forced to the popup depth, whatever the placement.
		targetObjpos.z = GameDefs.PopupPosition.z;
        
		
		// EmptyDialogue moves the label itself; other types move the popup that holds it.
		switch (textWindowType) {
			case TextWindowType.EmptyDialogue : {
				uiLabel.transform.localPosition = targetObjpos;
			} break;
			default : {
				uiLabel.transform.parent.localPosition = targetObjpos;
			} break;
		}
	}
	
	public override string ExtractionSetupDataToStr() {
		
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(IsCompltedClosed.ToString());
		str += GameEventParser.StrdataSpliter(((byte)textplacement).ToString());
		str += GameEventParser.StrdataSpliter(((byte)objPosType).ToString());
		str += GameEventParser.StrdataSpliter(((byte)alignment).ToString());
		
		
		str += GameEventParser.StrdataSpliter(stringTableIdx.ToString());
		
		
		str += GameEventParser.StrdataSpliter(((byte)textWindowType).ToString());
		
		return str;
	}
	
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);
		
		IsCompltedClosed = GameEventParser.GetStrTypeBool(datas, dataIdx++, false);

		textplacement = (TextPlacement)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		objPosType = (TutorialActionBtnPhase)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		alignment = (NGUIText.Alignment)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		

		stringTableIdx = GameEventParser.GetStrTypeInt(datas, dataIdx++);
		

		
		textWindowType = (TextWindowType)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		return 0;
	}
	
	
}
