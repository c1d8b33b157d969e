/*
 * Places a copy of the tutorial destination-mark prefab on each named map tile once the action's
 * delay has passed, then removes those copies after a fixed display time. UpdateAction runs the
 * delay timer and spawns the marks a single time. IsCompletable measures how long the marks have
 * been shown, and DoComplete destroys them. The tile names and timings are read from and written
 * to the event script string in the same field order.
 */
using UnityEngine;

/// <summary>
/// +4 위치 이펙트
/// </summary>>
public class TutorialDirectionMarkAction : EventAction
{
	[SerializeField]
	string[] markTileNames;
	
	[SerializeField]
	int markTileCount;
	
	/// <summary>
	/// Seconds the marks stay up after spawning. It is compared against showTimeDelay, which grows
	/// by Time.deltaTime on each IsCompletable call.
	/// </summary>
	[SerializeField]
	float fixShowDleayTime;
	bool IsTimeExecute;

	Transform[] destinationTrans;
	
	float showTimeDelay;

    public TutorialDirectionMarkAction()
    {
       
    }
	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
	}

	void OnShowStartAction() {
        
	}
	protected override void UpdateAction() {

		this.currentAccumTime += Time.deltaTime;
        
		// IsTimeExecute makes the spawn happen only once, however many frames pass after the
		// delay.
		if (currentAccumTime >= this.delay && !IsTimeExecute) {
			
			IsTimeExecute = true;
            
            InitDestTileMark();
		}
		
		// Pinning the timer at delay + 1 keeps it past the delay without letting it grow each
		// frame. For example, with delay 2 a timer of 2.02 becomes 3.0.
		if (this.currentAccumTime >= this.delay) {
			this.currentAccumTime = this.delay + 1.0f;
		}
	}
	
	protected override bool IsCompletable() {

		if (!IsTimeExecute) {
			return false;
		}
		// 몹이 사라지는 시간에 연계되어 있기때문에 딜레이 시간을 줘서 이펙트를 죽여주도록 함.
		
		showTimeDelay += Time.deltaTime;
		// For example, with fixShowDleayTime 1.5 and IsCompletable called once per frame,
		// completion comes about 1.5 s after the marks appear.
		if (showTimeDelay >= fixShowDleayTime) {
			return true;
		}
		
		return false;
	}
	
	protected override void DoComplete() {
        for (int i = destinationTrans.Length - 1; i >= 0; i--)
        {
            GameObject delObj = destinationTrans[i].gameObject;

            UtilFunc.Destroy(delObj);
        }

		destinationTrans = null;
        
	}
	
	public override void OnSkipEventScript() {
		// Marks exist only after the delay has run out. Skipping earlier leaves destinationTrans
		// null, so DoComplete is not called then.
		if (destinationTrans != null) {
			DoComplete();
		}
		
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	void InitDestTileMark() {
		if (destinationTrans == null) {
			destinationTrans = new Transform[markTileNames.Length];
		}
		
		showTimeDelay = 0;

        GameObject goPrefabDestMark = GUIManager.instance.tutorialGUIManager.pfResDirectDestMarkObj;
        
		for (int i = 0; i < markTileNames.Length; i++) {
			GameMapTile moveToTile = GameStage.currentMap.FindTileWithText(markTileNames[i]);
			
            GameObject gameObj = Instantiate(goPrefabDestMark) as GameObject;
			destinationTrans[i] = gameObj.transform;
			
			destinationTrans[i].parent = moveToTile.transform;
			destinationTrans[i].localPosition = Vector3.zero;
			destinationTrans[i].localScale = Vector3.one;
			destinationTrans[i].gameObject.SetActive(true);
		}
	}
    
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(fixShowDleayTime.ToString());
		
		str += GameEventParser.StrdataSpliter(markTileCount.ToString());
		
		for (int i = 0; i < markTileNames.Length; i++) {
			str += GameEventParser.StrdataSpliter(markTileNames[i]);
		}
		
		return str;
	}

	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);
		
		fixShowDleayTime = GameEventParser.GetStrTypeFloat(datas, dataIdx++);
		
		markTileCount = GameEventParser.GetStrTypeInt(datas, dataIdx++);
		
		markTileNames = new string[markTileCount];
		for (int i = 0; i < markTileCount; i++) {
			markTileNames[i] = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		}
		
		return 0;
	}
}
