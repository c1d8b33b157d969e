/*
 * Waits for delay seconds of frame time, then sets the game camera's event-active state to
 * isScreenLockUnlock. That flag is the only extra value in the string setup data, written and read
 * after the base fields.
 */
using UnityEngine;

public class MoveScreenControllerAction : EventAction
{
	[SerializeField]
	private bool isScreenLockUnlock;

	public override void Setup()
	{
		base.Setup();
		currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		// The check uses >= so that a delay of 0 completes on the first call.
		if (currentAccumTime >= delay)
		{
			return true;
		}
		return false;
	}

	protected override void DoComplete()
	{
		GameCamera.instance.SetCameraGameEventActive(isScreenLockUnlock);
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		ret += GameEventParser.StrdataSpliter(isScreenLockUnlock.ToString());
		return ret;
	}

	public override int SelfSetupData(params string[] datas)
	{
		//부모 까지 다 세팅해준다.
		int curCnt = base.SelfSetupData(datas);

		isScreenLockUnlock = GameEventParser.GetStrTypeBool(datas, curCnt++);

		return 0;
	}
}
