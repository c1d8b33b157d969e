/*
 * Waits for the action's delay and then counts as complete. Its DoComplete closes the tutorial GUI
 * chosen by guiResType and, when a nightmare scenario effect manager exists, deactivates that
 * manager's object.
 */
using UnityEngine;

public class TutorialGUICloseAction : EventAction
{
	[SerializeField]
	TutorialGUIRes guiResType;
	
	bool IsExecute;

	public TutorialGUICloseAction()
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
		
		if (currentAccumTime >= this.delay && !IsExecute) {
			IsExecute = true;
		}
		
		// Holding the timer at delay + 1 keeps it past the delay without further growth. For
		// example, with delay 0.5 a timer of 0.52 becomes 1.5.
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
	
	protected override void DoComplete() {
		GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(guiResType);
		if (DungeonNightmareManager.instance.nightmareScenarioEffectManager != null) {
			DungeonNightmareManager.instance.nightmareScenarioEffectManager.gameObject.SetActive(false);
		}
	}
	
	
	public override void OnSkipEventScript() {
		
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(((byte)guiResType).ToString());

		return str;
	}
	
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);	
		
		// guiResType travels as a byte, in the same position where ExtractionSetupDataToStr writes
		// it.
		guiResType = (TutorialGUIRes)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		return 0;
	}
	
	
}
