using UnityEngine;

/// <summary>
/// +7 우측 상단 '>>'의 환경에 따른 인삭
/// 배치의 경우 에디터에서 (우측 상단에) 외부에서 붙여 놨으면 괜찮지만, 그렇지 않은 경우도 많을수 있으므로
/// (찾아서 끄는 방식) Action으로 구현함
/// </summary>
public class TutorialHideSkipButtonAction : EventAction
{
	bool IsExecute;
	
	public TutorialHideSkipButtonAction()
    {
       
    }
	
	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
		
		// doloopaction 에서 행해지는 GUI 키고 끄기.
	}

	protected override void UpdateAction() {	
		
		// 이펙트가 진정한 시작은 딜레이 후 부터.
		this.currentAccumTime += Time.deltaTime;
		
		// Completes on the first frame the delay has elapsed; the button is hidden in DoComplete.
		if (currentAccumTime >= this.delay && !IsExecute) {
			IsExecute = true;
		}
		
		if (this.currentAccumTime >= this.delay) {
			this.currentAccumTime = this.delay + 1.0f;
		}
	}
	
	protected override bool IsCompletable() {	
		if (IsExecute) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Nothing happens if the tutorial skip button does not exist.
	/// </summary>
	protected override void DoComplete() {
		
		TutorialSkipButton skipBtn = GUIManager.instance.tutorialGUIManager.tutorialUISkipButton;
		if (skipBtn != null) {
			skipBtn.HideOutOfView();
		}
	}
	
	
	public override void OnSkipEventScript() {
		
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		
		return str;
	}
	
	/// <summary>
	/// No fields of its own; only the base data is read.
	/// </summary>
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);	
		
		
		return 0;
	}
	
	
}
