using UnityEngine;
using System;

/// <summary>
/// 터치관련 상호작용에 대한 설정을 매 정하는 Action. 실제 사용은 반대로 하여 사용해야 하므로. 사용시 Mod 조건을 잘 살펴볼것. 
/// ================
/// + 게임의 협의된 설계에 의해 이름은 NoTouchAction이지만 실제 사용은 반대
/// 수정은 component에서 처리할 것 IsInActiveInput이 false일 경우 (event setup에 명시화 필요)
/// IsIngoreButtonAtion을 통해서 GUIManager인 InputController 의 입력 유효성 여부를 판단
/// ================
/// </summary>
public class TutorialNoTouchAction : EventAction
{
	/// <summary>
	/// Copied to the first tutorial player's IsIgnoreButtonAction; per the class comment, the
	/// meaning is the reverse of the name.
	/// </summary>
	[SerializeField]
	bool isInActiveInput;
	
	TutorialPlayer tutorialPlayer;

    public TutorialNoTouchAction()
    {
       
    }
	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
	}

	bool OnInputEvent(GameMapTile maptile) {

		return false;
	}
	
	protected override void UpdateAction() {	
	}
	
	/// <summary>
	/// All work happens here: keeps returning false until a tutorial player exists, then sets its
	/// flag and completes at once.
	/// </summary>
	protected override bool IsCompletable() {
		if (GameStage.instance.playerCamp == null) {
			return false;
		}
		
		if (GameStage.instance.playerCamp.Count <= 0) {
			return false;
		}
		
		// Only the first tutorial player found gets the flag.
		foreach (Character player in GameStage.instance.playerCamp) {
			tutorialPlayer = player as TutorialPlayer;

			if (tutorialPlayer == null) {
				continue;	
			} else {
				tutorialPlayer.IsIgnoreButtonAction = isInActiveInput;
				return true;
			}
		}
		
		return false;
	}
	
	protected override void DoComplete() {
		
	}
	
	public override void OnSkipEventScript() {
		if (tutorialPlayer != null) {
			tutorialPlayer.ResetTutorialInfo();
		}
		
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(isInActiveInput.ToString());

		return str;
	}
	
	/// <summary>
	/// A single bool follows the base fields; it defaults to false when missing.
	/// </summary>
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);	
		
		isInActiveInput = GameEventParser.GetStrTypeBool(datas, dataIdx++, false);
		
		return 0;
	}
	
}
