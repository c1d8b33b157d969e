/*
 * Ends a battle tutorial as an event step once delay seconds have passed. On completion it hides
 * the tutorial skip button, unlocks the tutorial back button, reinitialises the battle tutorial
 * through TutorialManager and registers the default battle pause handling. It adds no fields to
 * the setup string.
 */
using UnityEngine;


//튜토리얼 전투 이벤트위치에서 이벤트식으로 전투를 종료시킬경우 화면연출전환이 다소 부자연스러워 관리하는 클래스
public class TutorialBattleCompleteAction : EventAction
{
	private bool delayExecute;

	public TutorialBattleCompleteAction() : base()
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

		// Clamping just past delay stops the counter from growing once the wait is over.
		if (currentAccumTime >= delay)
			currentAccumTime = delay + 1;
		
		if(currentAccumTime >= delay && !delayExecute)
			delayExecute = true;
	}

    protected override bool IsCompletable()
    {
		if (!delayExecute)
			return false;

		return true;
	}

	protected override void DoComplete()
	{
		GUIManager.instance.tutorialGUIManager.HideTutorialSkipButton();
		InputController.instance.isTutoBackButtonLock = false;
		TutorialManager.instance.InitBattleTutorial();
		InputController.instance.RegisterDefaultOnBattlePauseEvent();
	}

	public override void OnSkipEventScript()
	{
		// Skipping runs the same cleanup, then marks the action complete and destroys the
		// component.
		DoComplete();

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
