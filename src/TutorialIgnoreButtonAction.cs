/*
 * Completes as soon as the delay has run out and does nothing on completion. buttonActType is only
 * carried through the event script string as a byte.
 */
using UnityEngine;

/// <summary>
/// +2타타 버프 공격 버튼 배치와 같이 직접 비활성화가 가능한 건에 대해서, 재확성이 가능
/// </summary>
public class TutorialIgnoreButtonAction : EventAction
{
	[SerializeField]
	TutorialActionBtnPhase buttonActType;
	
	bool IsExecute;
	
	public TutorialIgnoreButtonAction()
    {
       
    }

	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
	}

	protected override void UpdateAction() {	
		
		// 이펙트가 진정한 시작은 딜레이 후 부터.
		this.currentAccumTime += Time.deltaTime;
		
		// IsExecute is the only completion condition, so with a delay of zero IsCompletable
		// returns true after the first update.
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
	
	protected override void DoComplete() {
	}
	
	public override void OnSkipEventScript() {

		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(((byte)buttonActType).ToString());
		
		return str;
	}
	
	/// <summary>
	/// Returns 0 rather than the next data index.
	/// </summary>
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);	
		
		buttonActType = (TutorialActionBtnPhase)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		return 0;
	}

}
