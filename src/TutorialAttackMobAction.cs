/*
 * Tutorial step that waits briefly, then hooks the tutorial player's input so the step completes
 * only when the player taps a given map tile. After a fixed 0.3 second delay, UpdateAction finds
 * the first TutorialPlayer in the player camp and, once it is in HandleInputState, resolves the
 * target tile by its text and subscribes OnInputEqualTileEvent. IsCompletable then waits for that
 * handler to see a matching tile. Completion removes the touch hook. The tag, the tile text and a
 * flag round-trip through the setup string.
 */
using UnityEngine;


public class TutorialAttackMobAction : EventAction
{
	[SerializeField]
	private string targetTag = null;
	[SerializeField]
	private string attackToTargetTile = null;
	[SerializeField]
	private bool IsOneClickEventEnd;

	private bool IsExecute;
	private GameMapTile touchTile;
	private TutorialPlayer tutorialPlayer;

	private bool isCompleted;

	private GameObject targetFingerGo;
	
	private bool isTimeComplete;

	public TutorialAttackMobAction() : base() 
	{
	}

	public override void Setup()
	{
		base.Setup();

		// The delay is fixed here regardless of any parsed value, so the hook is installed 0.3
		// seconds after setup.
		delay = 0.3f;
		currentAccumTime = 0;
		isTimeComplete = false;
		isCompleted = false;
		IsExecute = false;
	}

    private void OnShowStartAction()
    {

    }

	protected override void UpdateAction()
	{
		if (!isTimeComplete)
		{
			currentAccumTime += Time.deltaTime;
			if (currentAccumTime >= delay)
				isTimeComplete = true;

			return;
		}

		// Retried every frame until a TutorialPlayer is ready for input.
		if (!IsExecute)
			InitAttackAction();
	}

	protected override bool IsCompletable()
	{
		if (!IsExecute)
			return false;
		
		if(isCompleted)
			return true;	

		return false;
	}

	protected override void DoComplete()
	{
		if (tutorialPlayer != null)
			tutorialPlayer.RemoveTouchEvent();

		targetFingerGo = null;
		isTimeComplete = false;
		currentAccumTime = 0;
	}

	public override void OnSkipEventScript()
	{
		if(tutorialPlayer != null)
			tutorialPlayer.ResetTutorialInfo();

		// Marks the action complete directly and destroys the component instead of running
		// DoComplete.
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void InitAttackAction()
	{
		if(targetFingerGo != null)
		{
			IsExecute = true;
			return;
		}
				
		Camp playerCamp = GameStage.instance.playerCamp;
		if (playerCamp == null)
			return;

		foreach (Character member in playerCamp)
		{
			tutorialPlayer = member as TutorialPlayer;

			if (tutorialPlayer != null)
			{
				// If the player is not yet waiting for input, IsExecute stays false and the search
				// repeats next frame.
				if (!tutorialPlayer.states.IsEqualState<HandleInputState>())
					return;
				
				touchTile = GameStage.currentMap.FindTileWithText(attackToTargetTile);
				// Existing touch handlers are removed before this handler is added.
				tutorialPlayer.RemoveTouchEvent();
				tutorialPlayer.OnTutorialInputHandlerEvent += OnInputEqualTileEvent;
				IsExecute = true;
				
				break;
			}
		}
	}

	private bool OnInputEqualTileEvent(GameMapTile maptile)
	{
		if (maptile == null)
			return false;
		
		// Taps on any other tile return false and leave the step waiting.
		if(touchTile.IsEqualTile(maptile.name))
		{		
			isCompleted = true;
			return true;
		}

		return false;
	}

	public override string ExtractionSetupDataToStr()
	{
		string totalStrData = base.ExtractionSetupDataToStr();

		totalStrData += GameEventParser.StrdataSpliter(targetTag);
		totalStrData += GameEventParser.StrdataSpliter(attackToTargetTile);
		totalStrData += GameEventParser.StrdataSpliter(IsOneClickEventEnd.ToString());

		return totalStrData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);

		targetTag = GameEventParser.GetStrDataCheck(datas, index++);
		attackToTargetTile = GameEventParser.GetStrDataCheckWithEmpty(datas, index++);
		IsOneClickEventEnd = GameEventParser.GetStrTypeBool(datas, index++, false);

		return 0;
	}
}
