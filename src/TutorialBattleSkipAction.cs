/*
 * Skips the battle tutorial from an event step once delay seconds have passed. It closes the
 * in-game pause window first if it is open, then calls GameStage.SkipBattleTutorial(false). It
 * adds no fields to the setup string.
 */
using UnityEngine;


//튜토리얼에서 스킵버튼이 등장했을때 핸들링 급하게 처리
public class TutorialBattleSkipAction : EventAction
{
	private bool IsExecute;

	public TutorialBattleSkipAction() : base()
	{
	}

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
	}

	protected override void UpdateAction()
    {
		currentAccumTime += Time.deltaTime;

		if(currentAccumTime >= delay && !IsExecute)
			IsExecute = true;

		// Keeps the counter fixed just past delay after the wait ends.
		if (currentAccumTime >= delay)
			currentAccumTime = delay + 1;
	}

    protected override bool IsCompletable()
    {
		if (IsExecute)	
			return true;

        return false;
    }

    protected override void DoComplete()
    {
		// The pause window is closed only if it exists and is open.
		PauseInGameGUI pauseInGameGUI = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;
		if (pauseInGameGUI != null && pauseInGameGUI.isOpened)
			pauseInGameGUI.CloseWindow();

		GameStage.instance.SkipBattleTutorial(false);
	}

	public override void OnSkipEventScript()
	{
		// This path does not run DoComplete, so skipping the event script does not call
		// SkipBattleTutorial.
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}


	public override string ExtractionSetupDataToStr()
	{
		string totalStrData = base.ExtractionSetupDataToStr();

		return totalStrData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);

		return 0;
	}
}
