/*
 * Shows a tutorial screen overlay (transparent, black, or dark with a hole) once a start signal
 * has arrived and the delay has run out. The start signal comes either at once or from the
 * OnStartTurnEvent of the tutorial players picked by characteTag. After the delay, UpdateAction
 * chooses the overlay object and its TutorialFadeView controller. IsCompletable then shows the
 * view and waits for the controller to report completion, or ends early when the back-button popup
 * callback fires. DoComplete optionally hides the overlay and then removes that popup callback.
 */
using UnityEngine;
using System;

/// <summary>
/// +5 사용하지 않음. TutorialAction 참고. 화면 효과 설정
/// </summary>
public class TutorialFadeScreenAction : EventAction
{
	[SerializeField]
	bool IsStartAfterGUI;
	
	[SerializeField]
	string characteTag;

	[SerializeField]
	bool IsAutoClosed = false;
	
	[SerializeField]
	TutorialViewShape viewShape;
	
	bool IsExecute = false;
	bool IsAtStart;
	bool IsShowContent;

	GameObject fadeObject;

	TutorialFadeView viewCtrl;
	
	bool IsBackButtonCompleted;

    public TutorialFadeScreenAction()
    {
       
    }
	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
		IsAtStart = false;
		IsExecute = false;
		IsShowContent = false;
	}

	void OnShowStartAction() {
		IsAtStart = true;
	}

	protected override void UpdateAction() {

		// While the camp is missing, the method returns before the timer runs, so the delay does
		// not start counting.
		if (IsStartAfterGUI) {
			if (GameStage.instance.playerCamp == null) {
				return;
			}
			
			foreach (Character player in GameStage.instance.playerCamp) {
				TutorialPlayer tplayer = player as TutorialPlayer;

				if (tplayer != null) {
					// With the tag "all", only the first tutorial player found is hooked.
					// Otherwise every tutorial player whose tag matches is hooked.
					if (characteTag.Equals("all")) {
						// Removing the handler before adding it keeps a single subscription even
						// though this runs every frame.
						player.OnStartTurnEvent -= OnShowStartAction;
						player.OnStartTurnEvent += OnShowStartAction;
						break;
					} else {
						if (player.gametag.tagName.Equals(characteTag)) {
							player.OnStartTurnEvent -= OnShowStartAction;
							player.OnStartTurnEvent += OnShowStartAction;
						}
					}
				}
			}
		} else { // 해당 조건을 만들지 않을 경우 바로 시작되도록.
			OnShowStartAction();
		}
		
		this.currentAccumTime += Time.deltaTime;
		
		if (this.currentAccumTime >= this.delay) {
			this.currentAccumTime = this.delay + 1.0f;
		}
		
		if (this.currentAccumTime >= this.delay && !IsExecute) {
			
			switch (viewShape) {
				// Transparent and BlackScreen share the same sprite object; the view kind is
				// applied later in ShowContents.
				case TutorialViewShape.Transparent : {
					fadeObject = GUIManager.instance.tutorialGUIManager.fadeScreenSprite.gameObject;
					viewCtrl = fadeObject.GetComponent<TutorialFadeView>();
					// An existing TutorialFadeView is reused, so repeated actions do not add more
					// controllers to the shared object.
					if (viewCtrl == null) {
						viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
					}
				} break;
				case TutorialViewShape.BlackScreen : {
					fadeObject = GUIManager.instance.tutorialGUIManager.fadeScreenSprite.gameObject;
					viewCtrl = fadeObject.GetComponent<TutorialFadeView>();
					if (viewCtrl == null) {
						viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
					}
				} break;
				case TutorialViewShape.Hole : {
					fadeObject = GUIManager.instance.tutorialGUIManager.fadeHoleDarkObj;
					viewCtrl = fadeObject.GetComponent<TutorialFadeView>();
					if (viewCtrl == null) {
						viewCtrl = fadeObject.AddComponent<TutorialFadeView>();
					}
					
					// 떠있는 팝업을 몽땅 다 닫는다.
					InputController.instance.PushPopup(OnCompletedBackButton, true);
					
				} break;
			}
			IsExecute = true;
		}
	}
	
	
	protected override bool IsCompletable() {
		// The back-button callback ends the action at once, before any start check.
		if (IsBackButtonCompleted) {  // fade 중에 취소버튼 눌렀을 때 진행 제한.
			IsBackButtonCompleted = true;
			return true;
		}
		
		// Nothing is shown until the start signal arrives, either at once or at a player's turn
		// start, and the view controller has been chosen after the delay.
		if (!IsAtStart || !IsExecute) {
			return false;
		}
		
		// ShowContents guards itself with IsShowContent, so the view call runs only on the first
		// pass after the start.
		ShowContents();

		if (IsExecute && viewCtrl.IsCompleted) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The OnCompletedBackButton popup action is removed for every view shape, including
	/// Transparent and BlackScreen, which never pushed it.
	/// </summary>
	protected override void DoComplete() {
		// FadeOut 으로 sprite 가 보일때 직접 비활성처리 하는 것을 방지하려면 false;
		if (IsAutoClosed) { 
			fadeObject.SetActive(false);
		}
		
		// 뒤로*: 떠있는 팝업을 몽땅 다 닫고 씬 시작 종료.
		InputController.instance.RemoveAtPopupAction(OnCompletedBackButton);
	}
	
	void OnCompletedBackButton(GameObject go) {
		IsBackButtonCompleted = true;
	}
	
	public override void OnSkipEventScript() {
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	void ShowContents() {
		if (IsShowContent) {
			return;
		}
		
		IsShowContent = true;
		
		// action start -> start event 를 붙이기 때문에 stlye 에 따라 전처리.(컴포넌트화 때문)
		switch (viewShape) {
			case TutorialViewShape.Transparent : {
				viewCtrl.ShowTransparentView(fadeObject);
			} break;
			case TutorialViewShape.Hole : {
				viewCtrl.ShowHoleView(fadeObject);
			} break;
			case TutorialViewShape.BlackScreen : {
				viewCtrl.ShowBlackScreenView(fadeObject);
			} break;
		}
	}

	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(IsAutoClosed.ToString());
		str += GameEventParser.StrdataSpliter(characteTag);
		
		str += GameEventParser.StrdataSpliter(IsStartAfterGUI.ToString());
		
		// viewShape is written as its byte value, matching the byte read in SelfSetupData.
		str += GameEventParser.StrdataSpliter(((byte)viewShape).ToString());
		
		return str;
	}
	
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);
		
		IsAutoClosed = GameEventParser.GetStrTypeBool(datas, dataIdx++, false);
		
		characteTag = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		
		IsStartAfterGUI = GameEventParser.GetStrTypeBool(datas, dataIdx++, false);
		
		viewShape = (TutorialViewShape)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		return 0;
	}
	
}
