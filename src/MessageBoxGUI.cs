/*
 * A reusable modal message box. Show copies a MessageBoxData into the labels, buttons, checkbox
 * and input field, chooses a button layout, moves the box under the current UI anchor and opens
 * it. The layout type stored by ChangeButtonState decides which single handler is pushed to
 * InputController as the back action and bound to the background. The OK, Cancel and Close
 * handlers remove that same action, close the window and then report one shared MessageBoxResult
 * to the data's handler. Closing returns the box under MessageBoxManager, and an optional timer
 * presses the first visible button.
 */
using UnityEngine;

/// \brief 메세지 박스 화면
public class MessageBoxGUI : WindowGUI {
	/// UILabel. 메세지 박스 제목 레이블.
	[SerializeField]
	protected UILabel uiMessageBoxTitle;

	/// <summary>
	/// Shown only when Show receives a non-empty warningMessage.
	/// </summary>
	[SerializeField]
	protected UILabel warningLabel;
	
	/// <summary>
	/// Shown only when there is no warning text and isWarningMark is set, so the mark and the
	/// warning label never appear together.
	/// </summary>
	[SerializeField]
	protected GameObject warningMarkObj;

	/// UILabel. 메세지 박스 설명 레이블.
	[SerializeField]
	protected UILabel uiDesc;
	/// UIButton. 예를 누를 수 있는 버튼.
	[SerializeField]
	protected UIButton uiOKButton;
	/// UIButton. 아니오를 누를 수 있는 버튼.
	[SerializeField]
	protected UIButton uiCancelButton;
	/// UIButton. 닫기를 누를 수 있는 버튼.
	[SerializeField]
	protected UIButton uiCloseButton;
	/// UIInput. 입력을 받을 수 있는 인풋.
	[SerializeField]
	protected UIInput messageInput;
	/// <summary>
	/// Hidden when checkBoxText is invalid, and reset to Off on every Show. Its state is mirrored
	/// into reusltData.isCheck.
	/// </summary>
	[SerializeField]
	protected UIButton uiButtonCheckBox;
	/// <summary>
	/// When allowBackgroundTouch is set, a tap here runs the same handler as the back action.
	/// </summary>
	[SerializeField]
	protected UISprite uiBackground;

	/// MessageBoxData. 메세지 박스 데이터.
	protected MessageBoxData _messageBoxData;

	/// <summary>
	/// Written only by ChangeButtonState. The handlers read it to remove the InputController action
	/// that SetButtonEvent pushed for this layout.
	/// </summary>
	protected MessageBoxShowType currentShoType;
	
	/// <summary>
	/// Position of the OK button when Cancel is shown. The OK-only layout keeps y and z and zeroes
	/// x, giving (0, 38.97794, 0).
	/// </summary>
	public Vector3 originPosition = new Vector3(139.9955f, 38.97794f, 0.0f);
	/// MessageBoxResult. 결과 값.
	protected MessageBoxResult reusltData = new MessageBoxResult();
	/// \brief 메세지 박스 데이터 프로퍼티.
	public MessageBoxData messageBoxData {
		get { return _messageBoxData; }
		set { _messageBoxData = value; }
	}

	// 초기화.
	protected override void Awake() {
		// The box persists across scene loads. It is then parked under MessageBoxManager at local
		// z 100, the same place InitPosition restores.
		GameObject.DontDestroyOnLoad(gameObject);
		// MessageBoxManager 객체의 하위 노드를 현 객체로 설정.
		transform.parent = MessageBoxManager.instance.transform;
		transform.localPosition = new Vector3(0, 0, 100);
	}

	/// 활성화.
	protected override void OnEnable() {
		// While the equipment divert window is open, it is told that a box opened; OnDisable sends
		// the matching close event.
		if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert)) {
			EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenMessageBox, -1);
		} 
		// 자동 닫힘 설정.
		if(_messageBoxData.autoCloseTime > 0) {
			// The timer only starts when autoCloseTime is above zero. It reads _messageBoxData
			// here, so data must be assigned before the object is enabled; Show assigns it before
			// SwitchParent activates the object.
			StartCoroutine(OnAutoClose());
		}

		// Button handler 등록.
		if (uiCancelButton != null) {
			// Each enable subscribes and OnDisable unsubscribes, so the cycle that SwitchParent
			// forces does not stack handlers.
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		}
		if (uiOKButton != null) {
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		}
		if (uiButtonCheckBox != null) {
			UIEventListener.Get(uiButtonCheckBox.gameObject).onClick += OnCheckButtonPressed;
		}
		if (uiCloseButton != null) {
			UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		}
		if(TutorialManager.instance != null) {
			// An OK-type box that opens outside a tutorial releases any pushed-button lock.
			if(this.currentShoType == MessageBoxShowType.OK && TutorialManager.instance.curTutorialState == TutorialNumbering.None) {
				if(TutorialManager.instance.IsLockPushButton) {
					TutorialManager.instance.UnLockInstantLockButton();
				}
			}
		}

	}
	
	/// 비활성화.
	protected override void OnDisable() {
		if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert)) {
			if(EventGenerator.instance != null) {
				EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseMessageBox, -1);
			}
		} 

		// Stops a pending auto-close, so a box that is already closed cannot press a button later.
		StopAllCoroutines();

		// Button hanlder 해제.
		if (uiCancelButton != null) {
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
		if (uiOKButton != null) {
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}
		if (uiButtonCheckBox != null) {
			UIEventListener.Get(uiButtonCheckBox.gameObject).onClick -= OnCheckButtonPressed;
		}
		if (uiCloseButton != null) {
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
		if(TutorialManager.instance != null) {
			// OK and INPUT boxes re-arm the instant button lock when they go away.
			if(this.currentShoType == MessageBoxShowType.OK || this.currentShoType == MessageBoxShowType.INPUT) {
				TutorialManager.instance.InitializeInstantLockButton();
			}
		}
	}
	
	protected override void OnDestroy() {
	}

    public override bool CloseWindow()
    {
        // The box goes back under MessageBoxManager rather than staying under the title or GUI
        // anchor that SwitchParent chose.
        if (MessageBoxManager.instance != null)
			this.transform.parent = MessageBoxManager.instance.transform;

        return base.CloseWindow();
    }

	/// 부모 아래로 이동.
	protected void SwitchParent() {
		// The active state is recorded so that it can be restored after the object is forced
		// active for the reparent.
		bool activeState = gameObject.activeSelf;
		Vector3 pos = Vector3.zero;
		Vector3 scale = Vector3.one;

		gameObject.SetActive(true);

		// The title scene's anchor takes priority; GUIManager's anchor is used only when no
		// TitleSceneManager exists.
		if(null != TitleSceneManager.instance) {
			this.transform.parent = TitleSceneManager.instance.uiAnchor.transform;
		} else {
			this.transform.parent = GUIManager.instance.uiAnchor.transform;
		}
		
		// The box lands at x 0, y 0 and the popup depth from GameDefs, with unit scale.
		pos.z = GameDefs.PopupPosition.z;
		transform.localPosition = pos;
		transform.localScale = scale;

		// An already-active box is switched off and on here, so OnDisable and OnEnable run again.
		// That re-registers the handlers and restarts the auto-close timer. An inactive box ends
		// inactive, and OpenWindow then shows it.
		if(activeState) {
			gameObject.SetActive(false);
		}
		gameObject.SetActive(activeState);
	}

	protected void InitPosition() {
		// Restores the same local position that Awake sets.
		transform.localPosition = new Vector3(0, 0, 100);
	}
	
	/// 메세지 박스를 보여줌.
	/// \param data MessageBoxData 식별자. 각종 프로퍼티 데이터
	public virtual void Show(ref MessageBoxData data) {
		//button text
		if (uiOKButton != null) {
			// Invalid button texts fall back to MessageBoxManager's shared OK and cancel strings.
			if(true == Global.IsInvalidValue(data.OKButtonText)) {
				uiOKButton.titleText = MessageBoxManager.OKString;
			} else {
				uiOKButton.titleText = data.OKButtonText;
			}

			// The SpriteOnOff state and label follow the data. While the state is Off,
			// OnOKButtonPressed ignores presses and the box stays open.
			if(ButtonState.Off == data.OKButtonState) {
				SpriteOnOff onOff = uiOKButton.gameObject.GetComponent<SpriteOnOff>();
				if(null != onOff) {
					onOff.state = data.OKButtonState;

					if(true == Global.IsInvalidValue(data.OKButtonText)) {
						onOff.SetLabel(MessageBoxManager.OKString);
					} else {
						onOff.SetLabel(data.OKButtonText);
					}
				}
			} else {
				SpriteOnOff onOff = uiOKButton.gameObject.GetComponent<SpriteOnOff>();
				if(null != onOff) {
					onOff.state = data.OKButtonState;

					if(true == Global.IsInvalidValue(data.OKButtonText)) {
						onOff.SetLabel(MessageBoxManager.OKString);
					} else {
						onOff.SetLabel(data.OKButtonText);
					}
				}
			}
		}
		if (uiCancelButton != null) {
			if(true == Global.IsInvalidValue(data.cancelButtonText)) {
				uiCancelButton.titleText = MessageBoxManager.cancelString;
			} else {
				uiCancelButton.titleText = data.cancelButtonText;
			}
		}
		if (uiButtonCheckBox != null) {
			// The checkbox appears only when it has a caption, and it always starts unchecked.
			if(true == Global.IsInvalidValue(data.checkBoxText)) {
				uiButtonCheckBox.gameObject.SetActive(false);
			} else {
				uiButtonCheckBox.titleText = data.checkBoxText;
				uiButtonCheckBox.gameObject.SetActive(true);
			}
			// Always off.
			reusltData.isCheck = false;
			SpriteOnOff onOff = uiButtonCheckBox.gameObject.GetComponent<SpriteOnOff>();
			if(null != onOff) {
				onOff.state = ButtonState.Off;
			}
		}

		// label 
		if (uiMessageBoxTitle != null) {
			// A title with no valid text falls back to the notice string.
			if(true == Global.IsInvalidValue(data.titleMessage)) {
				uiMessageBoxTitle.text = MessageBoxManager.noticeString;
			} else {
				uiMessageBoxTitle.text = data.titleMessage;
			}
		}

		if(null != warningLabel) {
			warningLabel.text = data.warningMessage;
			// Null and empty warning texts both hide the label.
			if(string.IsNullOrEmpty(warningLabel.text)) {
				warningLabel.gameObject.SetActive(false);
			} else {
				warningLabel.gameObject.SetActive(true);
			}
		}
		
		if(null != warningMarkObj) {
			if(string.IsNullOrEmpty(data.warningMessage) && data.isWarningMark) {
				warningMarkObj.SetActive(true);
			} else {
				warningMarkObj.SetActive(false);
			}
		}

		if (uiDesc != null) {
			uiDesc.text = data.messageText;
		}

		// Input layouts clear both the field and the stored message, so an earlier entry is never
		// reported again.
		if(MessageBoxShowType.INPUT == data.messageBoxButtonType || MessageBoxShowType.INPUT_CANCEL == data.messageBoxButtonType) {
			reusltData.message = string.Empty;
			if(null != messageInput) {
				messageInput.value = string.Empty;
				messageInput.gameObject.SetActive(true);
			}
		} else {
			if(null != messageInput) {
				messageInput.gameObject.SetActive(false);
			}
		}

		// Data.
		_messageBoxData = data;
		// Runs after _messageBoxData is replaced, so SetButtonEvent checks
		// allowBackgroundTouch on the new data.
		ChangeButtonState(data.messageBoxButtonType);
		// reusltData is one instance reused by every Show. Only isCheck, the message for input
		// layouts and expandParams are refreshed here, and resultType is set by whichever handler
		// closes the box.
		reusltData.expandParams = data.expandParams;

		// Sound.
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		// 부모 변경.
		SwitchParent();

		// UI.
		OpenWindow();
	}
	
	/// 각 버튼의 notify 이벤트 핸들러 등록.
	protected virtual void SetButtonEvent() {
		// Earlier background bindings are removed first, so repeated Show calls leave at most one
		// background handler.
		if(null != uiBackground) {
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
		}
		// OK button만 있는 경우.
		if(MessageBoxShowType.OK == currentShoType || MessageBoxShowType.INPUT == currentShoType) {
			// With only OK available, the back action and the background tap both act as OK.
			InputController.instance.PushPopup(OnOKButtonPressed, false);
			if(null != uiBackground && null != _messageBoxData && _messageBoxData.allowBackgroundTouch) {
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick += OnOKButtonPressed;
			}
		}
		// OK, Cancel button 있는 경우.
		else if(MessageBoxShowType.OK_CANCEL == currentShoType || MessageBoxShowType.INPUT_CANCEL == currentShoType) {
			// With Cancel available, back and background both cancel rather than confirm.
			InputController.instance.PushPopup(OnCancelButtonPressed, false);
			if(null != uiBackground && null != _messageBoxData && _messageBoxData.allowBackgroundTouch) {
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick += OnCancelButtonPressed;
			}
		}
		// OK, Cancel, Close button 있는 경우.
		else if(MessageBoxShowType.OK_CANCEL_CLOSE == currentShoType) {
			// The three-button layout maps back and background to Close.
			InputController.instance.PushPopup(OnCloseButtonPressed, false);
			if(null != uiBackground && null != _messageBoxData && _messageBoxData.allowBackgroundTouch) {
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick += OnCloseButtonPressed;
			}
		}
	}
	
	/// 버튼의 상태 변경.
	/// \param type 메세지 박스 버튼 타입
	protected virtual void ChangeButtonState(MessageBoxShowType type) {
		// Stored before SetButtonEvent, which picks its handlers from currentShoType.
		currentShoType = type;
		// OK button만 있는 경우.
		if(MessageBoxShowType.OK == type || MessageBoxShowType.INPUT == type) {
			// Example: originPosition (139.9955, 38.97794, 0) becomes (0, 38.97794, 0), which
			// moves the lone OK button to x zero.
			Vector3 targetPosition = originPosition;
			targetPosition.x = 0f;
			uiOKButton.transform.localPosition = targetPosition;
			if (uiCancelButton != null) {
				uiCancelButton.gameObject.SetActive(false);
			}
			if (uiCloseButton != null) {
				uiCloseButton.gameObject.SetActive(false);
			}
			// OK and INPUT layouts release the tutorial's instant button lock as soon as they are
			// laid out.
			TutorialManager.instance.UnLockInstantLockButton();
		} 
		// OK, Cancel button 있는 경우.
		else if(MessageBoxShowType.OK_CANCEL == type || MessageBoxShowType.INPUT_CANCEL == type) {
			// With Cancel visible, the OK button goes back to originPosition.
			uiOKButton.transform.localPosition = originPosition;
			if (uiCancelButton != null) {
				uiCancelButton.gameObject.SetActive(true);
			}
			if (uiCloseButton != null) {
				uiCloseButton.gameObject.SetActive(false);
			}
		}
		// OK, Cancel, Close button 있는 경우.
		else if(MessageBoxShowType.OK_CANCEL_CLOSE == type) {
			uiOKButton.transform.localPosition = originPosition;
			if (uiCancelButton != null) {
				uiCancelButton.gameObject.SetActive(true);
			}
			if (uiCloseButton != null) {
				uiCloseButton.gameObject.SetActive(true);
			}
		}

		// 각 버튼의 notify 이벤트 핸들러 등록.
		SetButtonEvent();
	}
	
	/// 취소 버튼 누름 핸들러.
	protected virtual void OnCancelButtonPressed(GameObject go) {
		// The sound plays before the tutorial check, so during a tutorial a cancel press is heard
		// but changes nothing.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		if(TutorialManager.instance.curTutorialState != TutorialNumbering.None) {
			return;
		}
		// The removed action matches what SetButtonEvent pushed: Cancel for the two-button layouts
		// and Close for the three-button layout.
		if(MessageBoxShowType.OK_CANCEL == currentShoType || MessageBoxShowType.INPUT_CANCEL == currentShoType) {
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		} else if(MessageBoxShowType.OK_CANCEL_CLOSE == currentShoType) {
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		// 에러코드로 인한 알람 여부.
		InputController.instance.isErrorCodeAlarm = false;

		// The window closes before the result handler runs, so the handler sees the box already
		// closed.
		CloseWindow();
		
		reusltData.resultType = MessageBoxResultType.Cancel;
		_messageBoxData.CallEventResultHandler(reusltData);
	}
	
	/// OK 버튼 누름 핸들러.
	protected virtual void OnOKButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// A disabled OK button returns before anything is removed or closed.
		if(ButtonState.Off == _messageBoxData.OKButtonState) {
			return;
		}
		// Whichever back action this layout pushed is removed, even though OK is the button that
		// was pressed.
		if(MessageBoxShowType.OK == currentShoType || MessageBoxShowType.INPUT == currentShoType) {
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		} else if(MessageBoxShowType.OK_CANCEL == currentShoType || MessageBoxShowType.INPUT_CANCEL == currentShoType) {
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		} else if(MessageBoxShowType.OK_CANCEL_CLOSE == currentShoType) {
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		if(null != messageInput) {
			// The field's current value is copied whenever the field exists, including for layouts
			// where it is hidden.
			reusltData.message = messageInput.value;
		}

		// 에러코드로 인한 알람 여부.
		InputController.instance.isErrorCodeAlarm = false;
		
		CloseWindow();
		
		reusltData.resultType = MessageBoxResultType.OK;
		if(null != _messageBoxData) {
			_messageBoxData.CallEventResultHandler(reusltData);
		}
	}

	/// 체크박스 버튼 누름 핸들러.
	protected virtual void OnCheckButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SpriteOnOff onOff = uiButtonCheckBox.gameObject.GetComponent<SpriteOnOff>();
		// The checkbox flips state and reusltData.isCheck follows it. The component is read
		// without a null check.
		if(onOff.state == ButtonState.On) {
			onOff.state = ButtonState.Off;
		} else {
			onOff.state = ButtonState.On;
		}
		if(onOff.state == ButtonState.On) {
			reusltData.isCheck = true;
		} else {
			reusltData.isCheck = false;
		}
	}
	
	/// 닫기 버튼 누름 핸들러.
	protected virtual void OnCloseButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Close is only shown in the three-button layout, whose back action is always
		// OnCloseButtonPressed.
		InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);

		if(null != messageInput) {
			reusltData.message = messageInput.value;
		}

		// 에러코드로 인한 알람 여부.
		InputController.instance.isErrorCodeAlarm = false;

		CloseWindow();
		
		reusltData.resultType = MessageBoxResultType.Close;
		if(null != _messageBoxData) {
			_messageBoxData.CallEventResultHandler(reusltData);
		}
	}
	
	/// 자동 종료 코루틴 함수.
	/// \return 코루틴 열거자
	System.Collections.IEnumerator OnAutoClose() {
		// 일정 시간동안 대기.
		yield return new WaitForSeconds(_messageBoxData.autoCloseTime);
		
		// Buttons are tried in the order Cancel, OK, Close, and the first active one wins. An
		// OK_CANCEL box therefore auto-closes as Cancel, while an OK-only box closes as OK. The
		// buttons receive null as their GameObject.
		if(null != uiCancelButton && uiCancelButton.gameObject.activeSelf) {
			OnCancelButtonPressed(null);
			yield break;
		} else if(null != uiOKButton && uiOKButton.gameObject.activeSelf) {
			OnOKButtonPressed(null);
			yield break;
		} else if(null != uiCloseButton && uiCloseButton.gameObject.activeSelf) {
			OnCloseButtonPressed(null);
			yield break;
		}
	}

	// - 튜토리얼 설정. -------------------------
	public delegate void OnEventCheckMark();
	public event OnEventCheckMark onCheckMarkEvent;

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType) {
		GameObject btnObj = null;

		// Only the MessageBox OK phase is handled, and only while the box is open; every other
		// phase leaves btnObj null.
		switch (uiType) {
			case TutorialUIBtnPhase.MessageBoxOkButton:
				if(this.isOpened)
					btnObj = uiOKButton.gameObject;
				break;
		}

		// The OK button is handed to the tutorial at MessageBox depth, with its own parent, and
		// only if it is currently active.
		if(null != btnObj && true == btnObj.activeSelf) {
			evnetbtn.SetEventGameObject(btnObj, btnObj.transform.parent, TutorialDepth.MessageBox, true, true);
		}
	}
}
