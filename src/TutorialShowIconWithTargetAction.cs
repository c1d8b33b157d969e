/*
 * Shows the shared normal arrow icon of the tutorial GUI, pointing up or down according to
 * IconType, once the delay has run out. The action counts as complete as soon as the icon is
 * shown, and its DoComplete leaves the icon as it is.
 */
using UnityEngine;

/// <summary>
/// +3 특정한 위치에 icon 화살표를 설정.
/// 옛날에는 다양한 아이콘을 이 액션을 통해서 만들어냄 
/// -> 하지만 GUIRes Tutotial이양된 후에는 Effect 관리 옵션을 덜어냄.(프리팹을 넣었다 뺏다 하지 않도록)
/// </summary>
public class TutorialShowIconWithTargetAction : EventAction
{
	[SerializeField]
	TutorialActionShowIcon IconType;
    
	bool IsExecute;
	
	Transform iconTrans;

    public TutorialShowIconWithTargetAction()
    {
       
    }

	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
	}
	
	protected override void UpdateAction() {
		
		// 이펙트가 진정한 시작은 딜레이 후 부터.
		this.currentAccumTime += Time.deltaTime;
		
		// IsExecute is set here before InitIcon, so the icon is set up once and IsCompletable
		// returns true from then on.
		if (currentAccumTime >= this.delay && !IsExecute) {
			IsExecute = true;
			InitIcon();
		}
		
		if (this.currentAccumTime >= this.delay) {
			this.currentAccumTime = this.delay + 1.0f;
		}
	}
	
	protected override bool IsCompletable() {

		if (!IsExecute) {
			return false;
		}
		
		return true;
	}
	
	protected override void DoComplete() {
	
	}
	
	public override void OnSkipEventScript() {
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	void InitIcon() {
		
		switch (IconType) {
			case TutorialActionShowIcon.arrowUp :  {
				iconTrans = GUIManager.instance.tutorialGUIManager.arrowNormalGui;
				// arrowUp flips the arrow by rotating it -180 degrees about z; arrowDown keeps the
				// unrotated orientation.
				iconTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
				iconTrans.gameObject.SetActive(true);
            } break;
			case TutorialActionShowIcon.arrowDown :  {
				iconTrans = GUIManager.instance.tutorialGUIManager.arrowNormalGui;
				iconTrans.localRotation = Quaternion.identity;
				iconTrans.gameObject.SetActive(true);
			} break;

		}
	
		// Ensures the icon object carries a UIButton, adding one only when it is missing.
		UIButton button = iconTrans.gameObject.GetComponent<UIButton>();
		if (button == null) {
			button = iconTrans.gameObject.AddComponent<UIButton>();
		}
		
	}
	
	/// <summary>
	/// Hides the clicked object and resets its local position to zero and its rotation to identity.
	/// </summary>
	void OnClick(GameObject go) {
		if (go != null) {
			Transform tr = go.transform;
			go.SetActive(false);
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.identity;
		}
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(((byte)IconType).ToString());
	
		return str;
	}
	
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);
		
		IconType = (TutorialActionShowIcon)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		
		return 0;
	}
	
}
