/*
 * Guides a tutorial player onto one named map tile. After the delay, it hooks the player's
 * tutorial input handler and parks the shared arrow and destination mark under the target tile. It
 * completes once any character stands on that tile. DoComplete then moves both markers back under
 * the tutorial GUI manager and closes the arrow animation GUI.
 */
using UnityEngine;

/// <summary>
/// 특정 위치로 이동시키는.
/// </summary>
public class TutorialMoveToTileAction : EventAction
{	
	[SerializeField]
	string targetTag;
	
	[SerializeField]
	string moveToTileStr;
	
	bool IsExecute;

	Transform arrowTrans;
	Transform destinationTrans;

	GameMapTile moveToTile;

	TutorialPlayer tutorialPlayer;

    public TutorialMoveToTileAction()
    {
   
    }

	public override void Setup() {
		base.Setup();
		this.currentAccumTime = 0;
		arrowTrans = GUIManager.instance.tutorialGUIManager.arrowTileGui; 
		destinationTrans = GUIManager.instance.tutorialGUIManager.destinationMark; 
	}

	void OnShowStartAction() {
	}
	
	protected override void UpdateAction() {	
		
		// 이펙트가 진정한 시작은 딜레이 후 부터.
		this.currentAccumTime += Time.deltaTime;
		
		// InitMovToTileAction can return early without setting IsExecute, so it is retried every
		// frame until the player is in HandleInputState.
		if (currentAccumTime >= this.delay && !IsExecute) {
			InitMovToTileAction();
		}
		
		if (this.currentAccumTime >= this.delay) {
			this.currentAccumTime = this.delay + 1.0f;
		}
	}
	
	protected override bool IsCompletable() {

		// Completion depends on the tile having an occupant, not on which character moved there.
		if (moveToTile != null && moveToTile.character != null) {
			return true;
		}
		
		return false;
	}
	
	protected override void DoComplete() {
		
		arrowTrans.parent = null;
		if (tutorialPlayer != null) {
			tutorialPlayer.RemoveTouchEvent();
		}
		
		Transform mainArchorTrans = GUIManager.instance.tutorialGUIManager.transform;
		// Reparenting to the GUI manager keeps the shared markers from staying attached to the map
		// tile after this action ends.
		destinationTrans.parent = mainArchorTrans;
		arrowTrans.parent = mainArchorTrans;

		GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(TutorialGUIRes.ArrowAniSprite);
	}
	
	public override void OnSkipEventScript() {
		if (tutorialPlayer != null) {
			tutorialPlayer.ResetTutorialInfo();
		}
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	
	
	void InitMovToTileAction() {
		Camp camp = GameStage.instance.playerCamp;
		
		foreach (Character player in camp) {
			tutorialPlayer = player as TutorialPlayer;

			if (tutorialPlayer != null) {
				// Only the first tutorial player in the camp is considered. If none is found,
				// setup continues with tutorialPlayer null.
				if (!tutorialPlayer.states.IsEqualState<HandleInputState>()) {
					return;
				}
				tutorialPlayer.RemoveTouchEvent();
				tutorialPlayer.OnTutorialInputHandlerEvent += OnInputEqualTileEvent;
				break;
			}
		}
		
		moveToTile = GameStage.currentMap.FindTileWithText(moveToTileStr);

		Transform moveToTilePos = moveToTile.transform;
		arrowTrans.parent = moveToTilePos;
		arrowTrans.localPosition = new Vector3(0, 50, -900);
		arrowTrans.localScale = Vector3.one;
		arrowTrans.gameObject.SetActive(true);
		
		destinationTrans.parent = moveToTilePos;
		destinationTrans.localPosition = new Vector3(0, 0, -10);
		destinationTrans.localScale = Vector3.one;
		destinationTrans.gameObject.SetActive(true);

		IsExecute = true;
		
	}
	
	/// <summary>
	/// Input handler that reports true only for the target tile, matched by name through
	/// IsEqualTile. It reports false for a null tile.
	/// </summary>
	bool OnInputEqualTileEvent(GameMapTile maptile) {
		
		if (maptile == null) {
			return false;
		}
		
		if (moveToTile.IsEqualTile(maptile.name)) {
			return true;
		}
		
		return false;
	}
	
	public override string ExtractionSetupDataToStr() {
		string str = base.ExtractionSetupDataToStr();
		
		str += GameEventParser.StrdataSpliter(targetTag);
		str += GameEventParser.StrdataSpliter(moveToTileStr);
		
		return str;
	}
	
	public override int SelfSetupData(params string[] datas) {
		int dataIdx = base.SelfSetupData(datas);	
		
		targetTag = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		
		moveToTileStr = GameEventParser.GetStrDataCheckWithEmpty(datas, dataIdx++);
		
		return 0;
	}
	
}
