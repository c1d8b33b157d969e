/*
 * Tutorial step that points at a map tile and waits until the character detail popup is open.
 * After delay seconds, the finger and destination marks are parented to the tile named by
 * targetTileStr. The current TutorialPlayer is then set to tutorial progress and a tile-check
 * handler is subscribed on the game GUI. While the step waits, a short tap shows a hint message on
 * the HUD. The step completes when the detail popup's GameObject is active, after which the marks
 * return under the tutorial GUI.
 */
using UnityEngine;


public class TutorialDetailInfoAction : EventAction
{
	[SerializeField]
	private string targetTileStr = null;

	private bool IsExecute;

	private Transform targetPushbuttonTrans;
	private Transform destinationTrans;
	private GameMapTile selectTile;

	private bool isTouchScreen;
	private float touchTimeControl; //롱터치 타임 체크

	GameObject detailPopUpGo = null;
	TutorialPlayer tutorialplayer = null;
	GameGUI gameGUI = null;

	private string longTouchMsg = string.Empty;

	public TutorialDetailInfoAction() : base()
	{
	}

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;

		// The finger and destination marks are shared tutorial GUI objects, borrowed here and
		// returned in DoComplete or on skip.
		targetPushbuttonTrans = GUIManager.instance.tutorialGUIManager.touchFinger;
		destinationTrans = GUIManager.instance.tutorialGUIManager.destinationMark;
		longTouchMsg = StringTableManager.GetString(BattleString.TutorialDetailBox);
	}

    protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;

		if (currentAccumTime >= delay && !IsExecute)
		{
			IsExecute = true;
			InitMovToTileAction();
		}

		// Clamped just past delay, and together with IsExecute this ensures InitMovToTileAction
		// runs only once.
		if (currentAccumTime >= delay)
			currentAccumTime = delay + 1;
	}

    protected override bool IsCompletable()
    {
		if (!IsExecute)
			return false;
		
		if (gameGUI == null)
			gameGUI = GUIManager.instance.uiGameGUI;
		
		if (gameGUI != null)
		{
			// The first check only caches the popup object, and its active state is examined from
			// the next call on.
			if (detailPopUpGo == null)
			{
				CharacterDetailPopupGUI charDetailBox = GUIManager.instance.GetWindow(WindowType.CharacterDetailPopupGUI) as CharacterDetailPopupGUI ;
				detailPopUpGo = charDetailBox.gameObject;
			}
			else
			{
				if (detailPopUpGo.activeSelf)
					return true;

				// A press starts timing a touch, and the timer runs while isTouchScreen is set.
				if (Input.GetMouseButtonDown(0))
				{
					touchTimeControl = 0;
					isTouchScreen = true;
				}
			}
		}

		if (isTouchScreen)
		{
			touchTimeControl += Time.deltaTime;

			// A release before the long-tap time minus 0.1 seconds counts as a short tap. With a
			// 0.5 s long tap, releasing at 0.3 s shows the hint, while releasing after 0.4 s shows
			// nothing.
			if (Input.GetMouseButtonUp(0) && touchTimeControl < EasyTouch.GetlongTapTime() - 0.1f)
			{
				isTouchScreen = false;
				touchTimeControl = 0;

				if (!string.IsNullOrEmpty(longTouchMsg))
					gameGUI.ShowSystemMessageOnHUD(longTouchMsg);
				else
					gameGUI.ShowSystemMessageOnHUD("===== Long Touch =====");
			}
		}

		return false;
    }

	protected override void DoComplete ()
	{	
		GUIManager.instance.uiGameGUI.RemoveTutorialEvent();

		destinationTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
		targetPushbuttonTrans.parent = GUIManager.instance.tutorialGUIManager.transform;

		GUIManager.instance.tutorialGUIManager.CloseSelectTutorialGui(TutorialGUIRes.FingerMark);
	}

	public override void OnSkipEventScript()
	{
		GameGUI currGameGUI = GUIManager.instance.uiGameGUI;
		if (currGameGUI != null)
			currGameGUI.RemoveTutorialEvent();
		
		if(targetPushbuttonTrans != null)
			targetPushbuttonTrans.parent = GUIManager.instance.tutorialGUIManager.transform;
		
		if(destinationTrans != null)
			destinationTrans.parent = GUIManager.instance.tutorialGUIManager.transform;

		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void InitMovToTileAction()
	{
		Camp playerCamp = GameStage.instance.playerCamp;

		selectTile = GameStage.currentMap.FindTileWithText(targetTileStr);
		Transform destParent = selectTile.transform;

		targetPushbuttonTrans.parent = destParent;
		targetPushbuttonTrans.localScale = Vector3.one;
		// The finger sits at a fixed offset in the tile's local space, and the destination mark
		// sits at the tile's centre with z -10.
		targetPushbuttonTrans.localPosition = new Vector3(45f, -60f, -20f);
		targetPushbuttonTrans.gameObject.SetActive(true);

		destinationTrans.parent = destParent;
		destinationTrans.localScale = Vector3.one;
		destinationTrans.localPosition = new Vector3(0, 0, -10);
		destinationTrans.gameObject.SetActive(true);

		tutorialplayer = GameStage.instance.currentMember as TutorialPlayer;
		tutorialplayer.SetTutorialProgress(true);
		
		GameGUI gui = GUIManager.instance.uiGameGUI;
		// RemoveTutorialEvent runs before the new handler is added here, and again on completion
		// and skip.
		gui.RemoveTutorialEvent();
		gui.OnTutorialDetailInfoEvent += OnInputEqualTileEvent;
	}


	private bool OnInputEqualTileEvent(Character targetCharacter)
	{
		// Returns true only when the character's tile matches the selected tile.
		if (selectTile.IsEqualTile(targetCharacter.assets.tile))
			return true;
		
		return false;
	}

	public override string ExtractionSetupDataToStr()
	{
		string totalStrData = base.ExtractionSetupDataToStr();

		totalStrData += GameEventParser.StrdataSpliter(targetTileStr);

		return totalStrData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);

		// The tile text is read allowing empty values, and FindTileWithText receives it as stored.
		targetTileStr = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		
		return 0;
	}
}
