/*
 * A tutorial step that, once its delay has passed, finds the tutorial player in the player camp,
 * hooks that player's tile input handler with a check that answers true only for the tile named by
 * moveToTileStr, and places the arrow and destination markers on that tile. The step completes
 * when a character stands on the tile. It then removes the player's touch event and moves both
 * markers back under the tutorial GUI root. targetTag and moveToTileStr are written to and read
 * from the event script string.
 */
using UnityEngine;

public class TutorialTileTouchAction : EventAction {
	[SerializeField()]
	private string targetTag;
	[SerializeField()]
	private string moveToTileStr;
	
	
	private bool IsExecute = false;
	
	private Transform arrowTrans;
	private Transform destinationTrans;
	
	private GameMapTile moveToTile;
	
	private TutorialPlayer tutorialPlayer;
	
	public override void Setup()
	{
		base.Setup ();
		currentAccumTime = 0;
		
		arrowTrans = GUIManager.instance.tutorialGUIManager.arrowTileGui;
		destinationTrans = GUIManager.instance.tutorialGUIManager.destinationMark;
	}
	
	void OnShowStartAction()
	{
		
	}
	
	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
		// InitMovToTileAction can return early and leave IsExecute false, so it is retried on
		// every frame after the delay until the player is ready.
		if(currentAccumTime >= delay  && !IsExecute)
		{
			InitMovToTileAction();
		}
		
		if(currentAccumTime >= delay)
		{
			// Clamps the timer so it stops growing while staying at or above delay, which keeps
			// the retry above running.
			currentAccumTime = delay + 1;	
		}
	}
	
	protected override bool IsCompletable()
	{
		// moveToTile is null until initialisation finds it, so the step cannot complete before
		// then.
		if(moveToTile != null &&  moveToTile.character != null)
		{
			return true;
		}
		
		return false;
	}
	
	protected override void DoComplete()
	{
		arrowTrans.parent = null;
		
		if(tutorialPlayer != null)
		{
			tutorialPlayer.RemoveTouchEvent();
		}
		
		
		// Both markers were parented to the tile, so they are moved back under the tutorial GUI
		// root.
		Transform uiRoot = GUIManager.instance.tutorialGUIManager.transform;
		destinationTrans.parent = uiRoot;
		arrowTrans.parent = uiRoot;
		
		GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(TutorialGUIRes.ArrowAniSprite);
	}
	
	
	public override void OnSkipEventScript()
	{
		if(tutorialPlayer != null)
			tutorialPlayer.ResetTutorialInfo();
		
		excutionMode = ExcutionMode.Completion;	
		
		UtilFunc.Destroy(this);
	}
	
	void InitMovToTileAction()
	{
		Camp playerCamp = GameStage.instance.playerCamp;
		foreach(Character player in playerCamp)
		{
			tutorialPlayer = player as TutorialPlayer;
			if(tutorialPlayer != null)
			{
				// If the player is not handling input, this returns before the tile lookup and
				// marker placement, and IsExecute stays false.
				if(!tutorialPlayer.states.IsEqualState<HandleInputState>())
				{
					return;
				}
				tutorialPlayer.RemoveTouchEvent();
				tutorialPlayer.OnTutorialInputHandlerEvent +=OnInputEqualTileEvent;
				break;
			}
		}
		
		moveToTile = GameStage.currentMap.FindTileWithText(moveToTileStr);
		
		Transform iconSpoT = moveToTile.transform;
		arrowTrans.parent = iconSpoT;
		arrowTrans.localPosition = new Vector3(0,50,-900);
		arrowTrans.localScale = Vector3.one;
		arrowTrans.gameObject.SetActive(true);
		
		destinationTrans.parent = iconSpoT;
		destinationTrans.localPosition = new Vector3(0,0,-10);
		destinationTrans.localScale = Vector3.one;
		destinationTrans.gameObject.SetActive(true);
		
		IsExecute = true;
	}
	
	bool OnInputEqualTileEvent(GameMapTile maptile)
	{
		if(maptile == null)
		{
			return false;
		}
		
		// Tiles are matched by the touched tile's name.
		if(moveToTile.IsEqualTile(maptile.name))
		{
			return true;
		}
		
		return false;
	}
	
	#region static Parser
	public override string ExtractionSetupDataToStr ()
	{
		string returnVal = base.ExtractionSetupDataToStr ();
		// The field order here must match the read order in SelfSetupData.
		returnVal += GameEventParser.StrdataSpliter(targetTag);
		returnVal += GameEventParser.StrdataSpliter(moveToTileStr);
		return returnVal;
	}
	
	public override int SelfSetupData (params string[] datas)
	{
		int index = base.SelfSetupData (datas);
		targetTag =GameEventParser.GetStrDataCheck(datas, index++);
		moveToTileStr = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		// Returns 0 rather than the advanced index.
		return 0;
	}
	
	#endregion
}
